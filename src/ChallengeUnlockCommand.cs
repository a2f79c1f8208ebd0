/// <summary>
/// Unlocks the next challenge point after a won match, at once, so the match end sent next already
/// holds it. A point that has a record already is left as it is, and so is the first point of a
/// setting still locked: unlocking the setting opens it.
/// </summary>
public class ChallengeUnlockCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public ICurrentUserModel User { get; set; }

	[Inject]
	public UnlockedChallengeSignal UnlockedChallenge { get; set; }

	[Inject]
	public ChallengeConfig Challenge { get; set; }

	public override void Execute()
	{
		int challengeId = Challenge.ChallengeID;
		if (User.challenges.GetChallenge(challengeId) != null
			|| Config.Instance.Settings.FindIndex(s => s.FirstChallengePoint.ChallengeConfig.ChallengeID == challengeId) >= User.profile.HighestSetting)
		{
			return;
		}

		User.challenges.Unlock(challengeId);
		UnlockedChallenge.Dispatch(Challenge);
	}
}
