/*
 * Posts to the friend-list URI on the plain base URI and parses the response's "friends" array
 * into User objects, then reads "user" through the account base.
 */
using System.Collections.Generic;

public class RestRequestAccountFriendGet : RestRequestAccount
{
    public List<User> friends = new List<User>();
    
    public RestRequestAccountFriendGet()
        : base (	
            GeneralConfig.REST_BASE_URI,
            METHOD.POST,
            GeneralConfig.REST_URI_ACCOUNT_FRIEND_GET
        )
    {		
    }
    
    protected override void parseData()
    {
        Dictionary<string, object> jobj = dataJSON as Dictionary<string, object>;
        System.Collections.Generic.List<object> jarray = jobj.getList("friends");
        // Entries are appended to friends in response order.
        foreach (object obj in jarray) {
            Dictionary<string, object> json = obj as Dictionary<string, object>;
            friends.Add(DataObject.create<User>(json));
        }
        base.parseData();
    }
}
