/*
 * Error for a top leaderboard request. The override only calls the base, so MISSING_NB_TOP keeps
 * the leaderboard title and the base message.
 */
using System.Collections.Generic;

public class ErrorRequestLeaderboardTop : ErrorRequestLeaderboard
{
    public const string MISSING_NB_TOP = "MISSING_NB_TOP";

    // CONSTRUCTORS
    public ErrorRequestLeaderboardTop()
        : base()
    {
    }
    public ErrorRequestLeaderboardTop(string _name)
        : base(_name)
    {
    }
    public ErrorRequestLeaderboardTop(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();
    }
}
