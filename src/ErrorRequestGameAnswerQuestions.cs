/*
 * Error for submitting answers during play. It inherits the messages and the return to the main
 * menu from ErrorRequestGamePlay, then puts its own title over the empty one.
 */
using System.Collections.Generic;

public class ErrorRequestGameAnswerQuestions : ErrorRequestGamePlay
{
	public const string MISSING_ANSWERS = "MISSING_ANSWERS";
	public const string GAME_EXPIRED = "GAME_EXPIRED";

	// CONSTRUCTORS
	public ErrorRequestGameAnswerQuestions()
        : base()
    {
    }
	public ErrorRequestGameAnswerQuestions(string _name)
        : base(_name)
    {
    }
	public ErrorRequestGameAnswerQuestions(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_game_play_answer_title");

        // Only GAME_EXPIRED gets its own text, and MISSING_ANSWERS keeps whatever message the base
        // calls left.
        switch(name)
        {
            case GAME_EXPIRED: message = TextManager.GetText("error_request_game_play_answer_expire"); break;
        }
    }
}
