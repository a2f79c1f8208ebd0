/*
 * Error for linking an account to FB. It puts its own title over the account one and adds messages
 * for a failed account update and a missing FB token.
 */
using System.Collections.Generic;

public class ErrorRequestAccountAssociateFB : ErrorRequestAccount
{
    public const string UPDATE_ACCOUNT_FAIL = "UPDATE_ACCOUNT_FAIL";
    /// <summary>
    /// The same name is also defined on ErrorRequestAccountLoginFB, and each class maps it to its
    /// own text.
    /// </summary>
    public const string MISSING_TOKEN_FB = "MISSING_TOKEN_FB";

    // CONSTRUCTORS
    public ErrorRequestAccountAssociateFB()
        : base()
    {
    }
    public ErrorRequestAccountAssociateFB(string _name)
        : base(_name)
    {
    }
    public ErrorRequestAccountAssociateFB(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_login_associate_fb");

        switch (name)
        {
            case UPDATE_ACCOUNT_FAIL: message = TextManager.GetText("error_request_account_login_associate_fb_account_fail"); break;
            case MISSING_TOKEN_FB: message = TextManager.GetText("error_request_account_login_associate_fb_missing_token_fn"); break;
        }
    }
}
