/*
 * Base error for account requests, setting the account title and mapping the Cognito and nickname
 * failure names to text. Several subclasses call this first and then replace the title with their
 * own.
 */
using System.Collections.Generic;

public class ErrorRequestAccount : ErrorRequest
{
	public const string MISSING_COGNITO_ID = "MISSING_COGNITO_ID";
	public const string MISSING_USER = "MISSING_USER";
	public const string NICKNAME_NEEDED = "NICKNAME_NEEDED";
	public const string NICKNAME_ALREADY_EXIST = "NICKNAME_ALREADY_EXIST";

	// CONSTRUCTORS
	public ErrorRequestAccount()
        : base()
    {
    }
	public ErrorRequestAccount(string _name)
        : base(_name)
    {
    }
	public ErrorRequestAccount(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_title");

        // Subclasses inherit these names, and their own switches run after this one, so they can
        // overwrite the message chosen here.
        switch (name)
        {
            // COGNITO
            case MISSING_COGNITO_ID: message = TextManager.GetText("error_request_account_missing_cognito"); break;
            // MISSING_USER reuses the missing-Cognito text, so both names show the same message.
            case MISSING_USER: message = TextManager.GetText("error_request_account_missing_cognito"); break;

            // PROFILE
            case NICKNAME_NEEDED: message = TextManager.GetText("error_request_account_nickname_needed"); break;
            case NICKNAME_ALREADY_EXIST: message = TextManager.GetText("error_request_account_nickname_exist"); break;
        }
    }
}
