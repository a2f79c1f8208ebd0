/*
 * Error for giving up a game, with its own title and a message for a game that has already ended.
 */
using System.Collections.Generic;

public class ErrorRequestGameGiveUp : ErrorRequestGame
{
    public const string GAME_ALREADY_FINISHED = "GAME_ALREADY_FINISHED";

    // CONSTRUCTORS
    public ErrorRequestGameGiveUp()
        : base()
    {
    }
    public ErrorRequestGameGiveUp(string _name)
        : base(_name)
    {
    }
    public ErrorRequestGameGiveUp(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_game_giveup_title");

        // Names with no case here keep the message the base calls left.
        switch (name)
        {
            case GAME_ALREADY_FINISHED: message = TextManager.GetText("error_request_game_giveup_already_finished"); break;
        }
    }
}
