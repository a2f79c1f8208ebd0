/// <summary>
/// None is 0, so the first assignment of any other status is never skipped. Unlocked is the same
/// value as Active: an unlocked point shows and clicks as an active one.
/// </summary>
public enum ChallengeStatus {
	None,
	Locked,
	Active,
	Done,
	Invisible,
	Unlocked = Active
}
