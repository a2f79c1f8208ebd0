/// <summary>
/// Sends one finish request for the game id given at construction, as the gameID field.
/// </summary>
public class TaskGameFinish : TaskSecure<RestRequestGameFinish, ErrorRequestGameFinish>
{
	private string gameId;

	public TaskGameFinish(string _gameId)
	{
		gameId = _gameId;
	}

	protected override void doTask()
	{
		base.doTask();

		request.addField("gameID", gameId);
		setupRequest();
		request.execute();
	}
}
