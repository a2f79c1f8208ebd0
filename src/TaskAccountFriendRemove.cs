/// <summary>
/// Sends one friend-remove request for a friend id; RemoveFriendCommand changes its local list only
/// when this succeeds.
/// </summary>
public class TaskAccountFriendRemove : TaskSecure<RestRequestAccountFriendRemove, ErrorRequestAccountFriendRemove>
{
	private string friendId;

	public TaskAccountFriendRemove(string _friendId)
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
