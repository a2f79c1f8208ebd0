/// <summary>
/// Top entries of a leaderboard.
/// </summary>
public class RestRequestLeaderboardTop : RestRequestLeaderboard
{
    public RestRequestLeaderboardTop() : base(GeneralConfig.REST_URI_LEADERBOARD_TOP)
    {
    }
}
