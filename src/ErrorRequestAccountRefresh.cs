/*
 * Error for account refresh requests. It adds nothing, so the title and messages come from
 * ErrorRequestAccount.
 */
using System.Collections.Generic;

public class ErrorRequestAccountRefresh : ErrorRequestAccount
{
	// CONSTRUCTORS
	public ErrorRequestAccountRefresh()
        : base()
    {
    }
	public ErrorRequestAccountRefresh(string _name)
        : base(_name)
    {
    }
	public ErrorRequestAccountRefresh(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }
}
