/*
 * Account error for in-app requests. Its override only calls the base, so the account title and
 * messages apply as they are.
 */
using System.Collections.Generic;

public class ErrorRequestAccountInApp : ErrorRequestAccount
{
	// CONSTRUCTORS 
	public ErrorRequestAccountInApp()
        : base()
    {
    }
	public ErrorRequestAccountInApp(string _name)
        : base(_name)
    {
    }
	public ErrorRequestAccountInApp(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();
    }
}
