/// <summary>
/// Leaderboard periods; ALL is 0, so it is the default value.
/// </summary>
public enum LeaderBoardType
{
	ALL,
	DAILY,
	MONTHLY,
	WEEKLY
}
