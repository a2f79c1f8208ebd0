/// <summary>
/// Sends one give-up request for a game id; its reply holds the updated game and user.
/// </summary>
public class TaskGameGiveUp : TaskSecure<RestRequestGameGiveUp, ErrorRequestGameGiveUp>
{
	private string gameId;

	public TaskGameGiveUp(string _gameId)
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
