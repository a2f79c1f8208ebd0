/*
 * Error for adding a friend, with messages for trying to add oneself and for someone already on
 * the list.
 */
using System.Collections.Generic;

public class ErrorRequestAccountFriendAdd : ErrorRequestAccountFriend
{
    public const string FRIEND_CANT_ADD_MYSELF = "FRIEND_CANT_ADD_MYSELF";
    public const string FRIEND_ALREADY_IN_FRIENDLIST = "FRIEND_ALREADY_IN_FRIENDLIST";

    // CONSTRUCTORS
    public ErrorRequestAccountFriendAdd()
        : base()
    {
    }
    public ErrorRequestAccountFriendAdd(string _name)
        : base(_name)
    {
    }
    public ErrorRequestAccountFriendAdd(string _name, Dictionary<string, object> _data)
        : base(_name, _data)
    {
    }

    // OVERRIDE
    protected override void setInfo()
    {
        // No title is set here, so the friend title from ErrorRequestAccountFriend applies, and
        // account names handled by ErrorRequestAccount still get their text.
        base.setInfo();

        switch (name)
        {
            case FRIEND_CANT_ADD_MYSELF: message = TextManager.GetText("error_request_account_friend_add_cant_myself"); break;
            case FRIEND_ALREADY_IN_FRIENDLIST: message = TextManager.GetText("error_request_account_friend_add_exist"); break;
        }
    }
}
