/*
 * Error for password recovery that also reports success. The inherited NONE name is given a
 * success message, while failures get their own texts under the recovery title.
 */
using System.Collections.Generic;

public class ErrorRequestAccountPwRecovery : ErrorRequestAccount
{
    public const string MISSING_EMAIL = "MISSING_EMAIL";
    public const string EMAIL_NOT_FOUND = "EMAIL_NOT_FOUND";
    public const string EMAIL_SEND_FAILED = "EMAIL_SEND_FAILED";

    // CONSTRUCTORS
    public ErrorRequestAccountPwRecovery()
	: base()
    {
    }
    public ErrorRequestAccountPwRecovery(string _name)
	: base(_name)
    {
    }
    public ErrorRequestAccountPwRecovery(string _name, Dictionary<string, object> _data)
	: base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_pwrecovery_title");

        switch (name)
        {
            // Reuses the email-login text for a missing email.
            case MISSING_EMAIL: message = TextManager.GetText("error_request_account_login_email_email"); break;
            case EMAIL_NOT_FOUND: message = TextManager.GetText("error_request_account_pwrecovery_email_not_found"); break;
            case EMAIL_SEND_FAILED: message = TextManager.GetText("error_request_account_pwrecovery_email_send_failed"); break;
            // NONE comes from a base class; mapping it here means a result with no error still
            // carries a message to show.
            case NONE: message = TextManager.GetText("error_request_account_pwrecovery_successful"); break;
        }
    }
}
