/*
 * Creates leaderboard tasks for a type such as LEADERBOARD_ALL or LEADERBOARD_WEEKLY with a count;
 * neither method executes the task it returns.
 */
using QuadaTix.Framework;

public class LeaderboardManager : MonoSingleton<LeaderboardManager>
{
    public static string LEADERBOARD_ALL = "ALL";
    public static string LEADERBOARD_WEEKLY = "WEEKLY";

    public TaskLeaderboardTop top(string leaderboardType, int nbTop)
    {
        return new TaskLeaderboardTop(leaderboardType, nbTop);
    }

    public TaskLeaderboardRange range(string leaderboardType, int nbRange)
    {
        return new TaskLeaderboardRange(leaderboardType, nbRange);
    }
}
