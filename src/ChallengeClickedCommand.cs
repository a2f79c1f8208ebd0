using QuadaTix.Framework;

/// <summary>
/// Opens the opponent search for a clicked challenge point and enters single player. The point may
/// be the next one to play without a record yet; it gets one, since the match result reads it, and
/// the server stores it, so a reply that replaces the user still holds it.
/// </summary>
public class ChallengeClickedCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public ICurrentUserModel User { get; set; }

	[Inject]
	public IUserService UserService { get; set; }

	[Inject]
	public OpenSearchOpponentSignal OpenSearchOpponentSignal { get; set; }

	[Inject]
	public ChallengeConfig Challenge { get; set; }

	public override void Execute()
	{
		if (User.challenges.GetChallenge(Challenge.ChallengeID) == null)
		{
			User.challenges.Unlock(Challenge.ChallengeID);
			UserService.UpdateUser(UpdateType.Challenges);
		}
		Singleton<Events>.Instance.GameplayStatus = GameplayStatus.Singleplayer;
		OpenSearchOpponentSignal.Dispatch(Challenge);
	}
}
