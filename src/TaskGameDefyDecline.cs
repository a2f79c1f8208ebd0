/*
 * Posts the given gameID as a secured defy-decline request, with setupRequest run after the field
 * is added and before execute.
 */
using UnityEngine;

public class TaskGameDefyDecline : TaskSecure<RestRequestGameDefyDecline, ErrorRequestGameDefyDecline>
{
	public string gameID;


	public TaskGameDefyDecline(string _gameID)
	{
		gameID = _gameID;
	}


	protected override void doTask()
	{
		base.doTask();

		request.addField("gameID", gameID);
		setupRequest();
		request.execute();
	}
}
