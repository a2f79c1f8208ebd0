/// <summary>
/// Single-player outcomes numbered 0 to 3, with wins split by whether there is a reward.
/// </summary>
public enum SpGameResultStatus   {
	None,
    Lost,
    WinWithReward,
    WinWithoutReward
}
