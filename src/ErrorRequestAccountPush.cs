/*
 * Account error for push requests. It sets the title again to the same account text key the base
 * used and adds no messages.
 */
using System.Collections.Generic;

public class ErrorRequestAccountPush : ErrorRequestAccount
{
    // CONSTRUCTORS
    public ErrorRequestAccountPush()
        : base()
    {
    }
    public ErrorRequestAccountPush(string _name)
        : base(_name)
    {
    }
    public ErrorRequestAccountPush(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_title");
    }
}
