/// <summary>
/// Fetches the accounts of the player's Facebook friends as the friend list.
/// </summary>
public class UpdateFriendsCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public UpdateFriendsLayerSignal UpdateFriendsLayerSignal { get; set; }

	public override void Execute()
	{
		UserFriendManager friendManager = UserFriendManager.Instance;
		UpdateFriendsLayerSignal updateFriendsLayer = UpdateFriendsLayerSignal;
		var task = new TaskAccountFriendGet(friendManager.GetFriendsId());
		task.onTaskSucceeded += sender =>
		{
			friendManager.Friends = task.request.friends;
			updateFriendsLayer.Dispatch();
		};
		task.execute();
	}
}
