/*
 * Error for fetching a game. It declares MISSING_PARAMETERS but maps no message to it, and only
 * replaces the title.
 */
using System.Collections.Generic;

public class ErrorRequestGameGet : ErrorRequestGame
{
    public const string MISSING_PARAMETERS = "MISSING_PARAMETERS";

    // CONSTRUCTORS
    public ErrorRequestGameGet()
        : base()
    {
    }
    public ErrorRequestGameGet(string _name)
        : base(_name)
    {
    }
    public ErrorRequestGameGet(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_game_get_title");
    }
}
