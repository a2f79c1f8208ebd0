/// <summary>
/// Removes the friend with the given nickname from the friend list.
/// </summary>
public class RemoveFriendCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public UpdateFriendsLayerSignal UpdateFriendsLayerSignal { get; set; }

	[Inject]
	public UpdateFriendArrowsSignal UpdateFriendArrowsSignal { get; set; }

	[Inject]
	public string Nickname { get; set; }

	public override void Execute()
	{
		string nickname = Nickname;
		UserFriendManager friendManager = UserFriendManager.Instance;
		// Takes the first friend whose nickname matches; an unknown nickname returns below without
		// sending any request.
		User friend = friendManager.Friends.Find(x => x.getNickname() == nickname);
		if (friend == null)
		{
			return;
		}

		// The signals are copied to locals so the success callback dispatches these instances.
		UpdateFriendsLayerSignal updateFriendsLayer = UpdateFriendsLayerSignal;
		UpdateFriendArrowsSignal updateFriendArrows = UpdateFriendArrowsSignal;
		var task = new TaskAccountFriendRemove(friend.getId());
		// Only on success is the same User object removed from the list and both views updated; a
		// failed request leaves them as they were.
		task.onTaskSucceeded += sender =>
		{
			friendManager.Friends.Remove(friend);
			updateFriendsLayer.Dispatch();
			updateFriendArrows.Dispatch();
		};
		task.execute();
	}
}
