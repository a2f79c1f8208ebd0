/// <summary>
/// Account request posted to the friend-remove URI on the plain base URI; parses the returned user.
/// </summary>
public class RestRequestAccountFriendRemove : RestRequestAccount
{
    public RestRequestAccountFriendRemove()
        : base (	
            GeneralConfig.REST_BASE_URI,
            METHOD.POST,
            GeneralConfig.REST_URI_ACCOUNT_FRIEND_REMOVE
        )
    {		
    }
}
