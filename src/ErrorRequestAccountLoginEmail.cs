/*
 * Error for email login, shown under its own title, with messages for a missing email, a missing
 * password and a rejected login or password.
 */
using System.Collections.Generic;

public class ErrorRequestAccountLoginEmail : ErrorRequestAccount 
{
	public const string MISSING_EMAIL = "MISSING_EMAIL";
	public const string MISSING_PASSWORD = "MISSING_PASSWORD";
	/// <summary>
	/// One name covers both a wrong login and a wrong password, so the message does not say which
	/// one failed.
	/// </summary>
	public const string INVALID_LOGIN_OR_PASSWORD = "INVALID_LOGIN_OR_PASSWORD";

    // CONSTRUCTORS
    public ErrorRequestAccountLoginEmail()
        : base()
    {
    }
    public ErrorRequestAccountLoginEmail(string _name)
        : base(_name)
    {
    }
    public ErrorRequestAccountLoginEmail(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_login_email_title");

        // The MISSING_EMAIL text key is also used by ErrorRequestAccountPwRecovery for its own
        // MISSING_EMAIL; names not listed keep the account text.
        switch (name)
        {
            case MISSING_EMAIL: message = TextManager.GetText("error_request_account_login_email_email"); break;
            case MISSING_PASSWORD: message = TextManager.GetText("error_request_account_login_email_password"); break;
            case INVALID_LOGIN_OR_PASSWORD: message = TextManager.GetText("error_request_account_login_email_invalid_input"); break;
        }
    }
}
