/// <summary>
/// Unlocks the next challenge point after a won match, at once, so the match end sent next already
/// holds it. A point that has a record already is left as it is.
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
		if (User.challenges.GetChallenge(challengeId) != null)
		{
			return;
		}

		User.challenges.Unlock(challengeId);
		UnlockedChallenge.Dispatch(Challenge);
	}
}
