/*
 * Error for password entries that differ, shown under the same account request title that
 * ErrorRequestAccount uses.
 */
using System.Collections.Generic;

public class ErrorPasswordMustMatch : Error
{
    public const string MUST_MATCH = "MUST_MATCH";

    // CONSTRUCTORS
    public ErrorPasswordMustMatch()
        : base()
    {
    }
    public ErrorPasswordMustMatch(string _name)
        : base(_name)
    {
    }
    public ErrorPasswordMustMatch(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_title");

        // MUST_MATCH is the only name given a message, and any other name keeps the one
        // base.setInfo set.
        switch (name)
        {
            case MUST_MATCH: message = TextManager.GetText("error_account_password_mismatch"); break;
        }
    }
}
