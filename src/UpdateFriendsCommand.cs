/// <summary>
/// Fetches the accounts of the player's Facebook friends as the friend list, and shows them in the layer and on the map.
/// </summary>
public class UpdateFriendsCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public UpdateFriendsLayerSignal UpdateFriendsLayerSignal { get; set; }

	[Inject]
	public UpdateFriendArrowsSignal UpdateFriendArrowsSignal { get; set; }

	public override void Execute()
	{
		UserFriendManager friendManager = UserFriendManager.Instance;
		UpdateFriendsLayerSignal updateFriendsLayer = UpdateFriendsLayerSignal;
		UpdateFriendArrowsSignal updateFriendArrows = UpdateFriendArrowsSignal;
		var task = new TaskAccountFriendGet(friendManager.GetFriendsId());
		task.onTaskSucceeded += sender =>
		{
			friendManager.Friends = task.request.friends;
			updateFriendsLayer.Dispatch();
			updateFriendArrows.Dispatch();
		};
		task.execute();
	}
}
