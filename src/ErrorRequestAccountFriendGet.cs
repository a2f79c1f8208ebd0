/*
 * Error for fetching friends. It adds no names or overrides, so the friend title and the account
 * messages apply unchanged.
 */
using System.Collections.Generic;

public class ErrorRequestAccountFriendGet : ErrorRequestAccountFriend
{
	// CONSTRUCTORS 
	public ErrorRequestAccountFriendGet()
        : base()
    {
    }
	public ErrorRequestAccountFriendGet(string _name)
        : base(_name)
    {
    }
	public ErrorRequestAccountFriendGet(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }
}
