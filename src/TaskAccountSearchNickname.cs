/// <summary>
/// Sends one search request with the given nickname in its nickname field, then wires and executes
/// it.
/// </summary>
public class TaskAccountSearchNickname : TaskSecure<RestRequestAccountSearchNickname, ErrorRequestAccountSearchNickname>
{
	private string nickname;

	public TaskAccountSearchNickname(string _nickname)
	{
		nickname = _nickname;
	}

	protected override void doTask()
	{
		base.doTask();

		request.addField("nickname", nickname);
		setupRequest();
		request.execute();
	}
}
