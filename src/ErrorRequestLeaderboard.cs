/*
 * Base error for leaderboard requests. It sets the leaderboard title, and its
 * MISSING_LEADERBOARD_TYPE name gets no message of its own.
 */
using System.Collections.Generic;

public class ErrorRequestLeaderboard : ErrorRequest
{
    public const string MISSING_LEADERBOARD_TYPE = "MISSING_LEADERBOARD_TYPE";

    // CONSTRUCTORS
    public ErrorRequestLeaderboard()
        : base()
    {
    }
    public ErrorRequestLeaderboard(string _name)
        : base(_name)
    {
    }
    public ErrorRequestLeaderboard(string _name, Dictionary<string, object> _data)
    : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_leaderboard_title");
    }
}
