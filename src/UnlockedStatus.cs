/// <summary>
/// Unlock states numbered 0 to 4, with three unlocked variants after Locked.
/// </summary>
public enum UnlockedStatus
{
	None,
	Locked,
	UnlockedRewarded,
	UnlockedNewReward,
	UnlockedSelected
}
