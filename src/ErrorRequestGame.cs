/*
 * Base error for game requests that declares shared missing-data names and sets the game title.
 * Subclasses such as ErrorRequestGameNew call it first and then set their own title.
 */
using System.Collections.Generic;

public class ErrorRequestGame : ErrorRequest
{
	public const string MISSING_COGNITO_ID = "MISSING_COGNITO_ID";
	public const string MISSING_GAME_ID = "MISSING_GAME_ID";
	public const string MISSING_USER = "MISSING_USER";
	public const string MISSING_GAME = "MISSING_GAME";
	
	// CONSTRUCTORS
	public ErrorRequestGame()
        : base()
    {
    }
	public ErrorRequestGame(string _name)
        : base(_name)
    {
    }
	public ErrorRequestGame(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        // None of the four names gets a message here, so they keep whatever message base.setInfo
        // left.
        title = TextManager.GetText("error_request_game_title");
    }
}
