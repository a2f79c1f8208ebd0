/*
 * Error for creating an email account, covering an invalid email or password, an email already
 * taken and a failed first-game registration, under its own title in place of the account one.
 */
using System.Collections.Generic;

public class ErrorRequestAccountCreateEmail : ErrorRequestAccount
{
    public const string INVALID_EMAIL = "INVALID_EMAIL";
    public const string INVALID_PASSWORD = "INVALID_PASSWORD";
    public const string EMAIL_ALREADY_EXIST = "EMAIL_ALREADY_EXIST";
    public const string FAILED_FIRST_GAMESTART_REGISTER_ACCOUNT = "FAILED_FIRST_GAMESTART_REGISTER_ACCOUNT";

    // CONSTRUCTORS
    public ErrorRequestAccountCreateEmail()
        : base()
    {
    }
    public ErrorRequestAccountCreateEmail(string _name)
        : base(_name)
    {
    }
    public ErrorRequestAccountCreateEmail(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_create_email_title");

        // MISSING_COGNITO_ID, MISSING_USER and NICKNAME_NEEDED have no case here, so they keep the
        // text the base switch gave them.
        switch (name)
        {
            // PROFILE
            case INVALID_EMAIL: message = TextManager.GetText("error_request_account_create_email_email"); break;
            case INVALID_PASSWORD: message = TextManager.GetText("error_request_account_create_email_password"); break;
            case EMAIL_ALREADY_EXIST: message = TextManager.GetText("error_request_account_create_email_exist"); break;
            // Maps the inherited NICKNAME_ALREADY_EXIST to the same text key the base switch used,
            // so the message stays the same after the base call.
            case NICKNAME_ALREADY_EXIST: message = TextManager.GetText("error_request_account_nickname_exist"); break;
            case FAILED_FIRST_GAMESTART_REGISTER_ACCOUNT: message = TextManager.GetText("error_register_failed_firstgamestart"); break;
        }
    }
}
