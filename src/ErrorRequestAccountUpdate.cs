/*
 * Error for account update requests. With no override, it shows the account title and account
 * messages unchanged.
 */
using System.Collections.Generic;

public class ErrorRequestAccountUpdate : ErrorRequestAccount
{
	// CONSTRUCTORS 
	public ErrorRequestAccountUpdate()
        : base()
    {
    }
	public ErrorRequestAccountUpdate(string _name)
        : base(_name)
    {
    }
	public ErrorRequestAccountUpdate(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }
}
