/// <summary>
/// Kinds of progress a challenge counts.
/// </summary>
public enum ChallengeProgressiveType {
	XP
}
