/*
 * Intermediate error for friend requests. It only swaps the account title for the friend title and
 * leaves messages to the base and to subclasses.
 */
using System.Collections.Generic;

public class ErrorRequestAccountFriend : ErrorRequestAccount
{
	// CONSTRUCTORS 
	public ErrorRequestAccountFriend()
        : base()
    {
    }
	public ErrorRequestAccountFriend(string _name)
        : base(_name)
    {
    }
	public ErrorRequestAccountFriend(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_friend_title");
    }
}
