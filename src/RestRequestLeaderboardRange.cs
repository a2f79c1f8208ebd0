/// <summary>
/// Entries around the user on a leaderboard.
/// </summary>
public class RestRequestLeaderboardRange : RestRequestLeaderboard
{
    public RestRequestLeaderboardRange() : base(GeneralConfig.REST_URI_LEADERBOARD_RANGE)
    {
    }
}
