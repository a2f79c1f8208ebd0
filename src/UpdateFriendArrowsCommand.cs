/// <summary>
/// Places one arrow per friend, at the challenge point the friend plays next.
/// </summary>
public class UpdateFriendArrowsCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public RemoveAllFriendArrowsSignal RemoveAllFriendArrowsSignal { get; set; }

	[Inject]
	public AddFriendArrowSignal AddFriendArrowSignal { get; set; }

	public override void Execute()
	{
		RemoveAllFriendArrowsSignal.Dispatch();
		foreach (User friend in UserFriendManager.Instance.Friends)
		{
			AddFriendArrowSignal.Dispatch(friend.challenges.GetNextChallengePointChallengeId(), friend);
		}
	}
}
