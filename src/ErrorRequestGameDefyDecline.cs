/*
 * Error for declining a defy. It only replaces the game title with the decline title and adds no
 * messages.
 */
using System.Collections.Generic;

public class ErrorRequestGameDefyDecline : ErrorRequestGame
{
    // CONSTRUCTORS
    public ErrorRequestGameDefyDecline()
        : base()
    {
    }
    public ErrorRequestGameDefyDecline(string _name)
        : base(_name)
    {
    }
    public ErrorRequestGameDefyDecline(string _name, Dictionary<string, object> _data)
    : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_game_defy_decline_title");
    }
}
