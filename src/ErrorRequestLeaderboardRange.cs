/*
 * Error for a leaderboard range request. Its override only calls the base, so MISSING_NB_RANGE
 * shows the leaderboard title with the base message.
 */
using System.Collections.Generic;

public class ErrorRequestLeaderboardRange : ErrorRequestLeaderboard
{
    public const string MISSING_NB_RANGE = "MISSING_NB_RANGE";

    // CONSTRUCTORS
    public ErrorRequestLeaderboardRange()
        : base()
    {
    }
    public ErrorRequestLeaderboardRange(string _name)
        : base(_name)
    {
    }
    public ErrorRequestLeaderboardRange(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();
    }
}
