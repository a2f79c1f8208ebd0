/*
 * Error for the Spgame end request. It derives from the account error, so it shows the account
 * title and account messages.
 */
using System.Collections.Generic;

public class ErrorRequestSpgameEnd : ErrorRequestAccount
{
	// CONSTRUCTORS 
	public ErrorRequestSpgameEnd()
        : base()
    {
    }
	public ErrorRequestSpgameEnd(string _name)
        : base(_name)
    {
    }
	public ErrorRequestSpgameEnd(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }
}
