/*
 * Error for removing a friend. With no override of its own, it shows the friend title and the
 * inherited account messages.
 */
using System.Collections.Generic;

public class ErrorRequestAccountFriendRemove : ErrorRequestAccountFriend
{
	// CONSTRUCTORS 
	public ErrorRequestAccountFriendRemove()
        : base()
    {
    }
	public ErrorRequestAccountFriendRemove(string _name)
        : base(_name)
    {
    }
	public ErrorRequestAccountFriendRemove(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }
}
