/*
 * Starts a new game through a secured request, naming an opponent if one is given.
 */
using UnityEngine;

public class TaskGameNewGame : TaskSecure<RestRequestGameNew, ErrorRequestGameNew>
{
    private string opponentID;


    public TaskGameNewGame(string _opponentID)
    {
        opponentID = _opponentID;
    }


    protected override void doTask()
    {
        base.doTask();

		// When opponentID is empty, the field is left out of the request.
		if (this.opponentID != string.Empty)
		{
			request.addField ("opponentID", this.opponentID);
		}
        setupRequest();
        request.execute();
    }
}
