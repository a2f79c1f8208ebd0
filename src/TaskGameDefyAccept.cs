/*
 * Posts the given gameID as a secured defy-accept request and wires the result handlers before
 * executing it.
 */
using UnityEngine;


public class TaskGameDefyAccept:TaskSecure<RestRequestGameDefyAccept, ErrorRequestGameDefyAccept>
{
	private string gameID;

	public TaskGameDefyAccept(string _gameID)
	{
		this.gameID = _gameID;
	}

	protected override void doTask()
	{
		base.doTask();

		request.addField("gameID", this.gameID);

		setupRequest();
		request.execute();
	}
}
