using System.Collections.Generic;
using QuadaTix.Framework;

/// <summary>
/// Adds a friend by nickname: the nickname is searched for its account id, which is then added. A
/// nickname already in the list is refused locally.
/// </summary>
public class AddFriendCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public UpdateFriendsLayerSignal UpdateFriendsLayerSignal { get; set; }

	[Inject]
	public UpdateFriendArrowsSignal UpdateFriendArrowsSignal { get; set; }

	[Inject]
	public string Nickname { get; set; }

	public override void Execute()
	{
		UserFriendManager friendManager = UserFriendManager.Instance;
		if (friendManager.IsNicknameInFriendList(Nickname))
		{
			MonoSingleton<ServerInfoView>.Instance.showError(new ErrorRequestAccountFriendAdd(ErrorRequestAccountFriendAdd.FRIEND_ALREADY_IN_FRIENDLIST), new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
			return;
		}

		UpdateFriendsLayerSignal updateFriendsLayer = UpdateFriendsLayerSignal;
		UpdateFriendArrowsSignal updateFriendArrows = UpdateFriendArrowsSignal;
		TaskAccountSearchNickname search = MonoSingleton<UserManager>.Instance.searchWithNickname(Nickname);
		search.onTaskSucceeded += sender =>
		{
			User friend = search.request.user;
			var task = new TaskAccountFriendAdd(friend.getId());
			task.onTaskSucceeded += t =>
			{
				friendManager.Friends.Add(friend);
				updateFriendsLayer.Dispatch();
				updateFriendArrows.Dispatch();
			};
			task.execute();
		};
	}
}
