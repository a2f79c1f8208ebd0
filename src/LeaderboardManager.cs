using QuadaTix.Framework;

public class LeaderboardManager : MonoSingleton<LeaderboardManager>
{
    public static string LEADERBOARD_ALL = "ALL";
    public static string LEADERBOARD_WEEKLY = "WEEKLY";

    /// <summary>
    /// Tasks are returned without being executed; the caller runs them.
    /// </summary>
    public TaskLeaderboardTop top(string leaderboardType, int nbTop)
    {
        TaskLeaderboardTop task = new TaskLeaderboardTop(leaderboardType, nbTop);
        return task;
    }

    public TaskLeaderboardRange range(string leaderboardType, int nbRange)
    {
        TaskLeaderboardRange task = new TaskLeaderboardRange(leaderboardType, nbRange);
        return task;
    }
}
