/*
 * Error for finishing a game, with its own title and a message for a game that is not yet over.
 */
using System.Collections.Generic;

public class ErrorRequestGameFinish : ErrorRequestGame
{
    public const string GAME_NOT_FINISHED = "GAME_NOT_FINISHED";

    // CONSTRUCTORS
    public ErrorRequestGameFinish()
        : base()
    {
    }
    public ErrorRequestGameFinish(string _name)
        : base(_name)
    {
    }
    public ErrorRequestGameFinish(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_game_finish_title");

        // Other names, including the inherited missing-data ones, keep the base message.
        switch (name)
        {
            case GAME_NOT_FINISHED: message = TextManager.GetText("error_request_game_finish_not_finished"); break;
        }
    }
}
