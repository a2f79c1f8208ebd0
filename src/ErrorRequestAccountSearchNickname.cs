/// <summary>
/// Error for searching a user by nickname, with its own title and messages for an unknown user and
/// a missing nickname. Other names keep the account text.
/// </summary>
public class ErrorRequestAccountSearchNickname : ErrorRequestAccount
{
    public const string USER_NOT_FOUND = "USER_NOT_FOUND";
    public const string MISSING_NICKNAME = "MISSING_NICKNAME";

    // CONSTRUCTORS
    public ErrorRequestAccountSearchNickname()
        : base()
    { }

    public ErrorRequestAccountSearchNickname(string _name)
        : base(_name)
    { }

    public ErrorRequestAccountSearchNickname(string _name, System.Collections.Generic.Dictionary<string, object> _data)
        : base(_name, _data)
    { }


    // OVERRIDE
    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_search_nickname_title");

        // Names with no case here, such as NICKNAME_NEEDED, keep the message the account base set.
        switch (name)
        {
            case USER_NOT_FOUND: message = TextManager.GetText("error_request_account_search_nickname_not_found"); break;
            case MISSING_NICKNAME: message = TextManager.GetText("error_request_account_search_nickname_nickname"); break;
        }
    }
}
