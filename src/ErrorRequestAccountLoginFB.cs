/*
 * Error for FB login, where all three of its names share one failure message under the FB login
 * title.
 */
using System.Collections.Generic;

public class ErrorRequestAccountLoginFB : ErrorRequestAccount
{
    public const string MISSING_TOKEN_FB = "MISSING_TOKEN_FB";
    public const string MISSING_DATA_FB = "MISSING_DATA_FB";
    public const string ACCOUNT_DOESNT_MATCH = "ACCOUNT_DOESNT_MATCH";

    // CONSTRUCTORS
    public ErrorRequestAccountLoginFB()
        : base()
    {
    }
    public ErrorRequestAccountLoginFB(string _name)
        : base(_name)
    {
    }
    public ErrorRequestAccountLoginFB(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_login_fb_title");

        switch (name)
        {
            // These cases fall through to one assignment, so a missing token, missing data or a
            // mismatched account all show the same text.
            case MISSING_TOKEN_FB: 
			case MISSING_DATA_FB: 
			case ACCOUNT_DOESNT_MATCH: message = TextManager.GetText("error_request_account_login_fb_fail"); break;
        }
    }
}
