/// <summary>
/// Sends one friend-add request with the given id in its friendID field, added before setupRequest
/// and execute.
/// </summary>
public class TaskAccountFriendAdd : TaskSecure<RestRequestAccountFriendAdd, ErrorRequestAccountFriendAdd>
{
	private string friendId;

	public TaskAccountFriendAdd(string _friendId)
	{
		friendId = _friendId;
	}

	protected override void doTask()
	{
		base.doTask();

		request.addField("friendID", friendId);
		setupRequest();
		request.execute();
	}
}
