/*
 * Keeps friend lists per auth service. The base engine's init just calls getFriends. The Facebook
 * variant fetches /me/friends from the Graph API, stores each entry as AuthFriendData, starts each
 * friend's picture load, and asks for a friend update when Cognito credentials are present.
 */
using UnityEngine;
using System.Collections.Generic;
using QuadaTix.Framework;
using Facebook.Unity;
using Facebook.MiniJSON;

public class AuthFriendEngine
{
    public List<AuthFriendData> friends = new List<AuthFriendData>();

    public AuthFriendEngine()
    {
    }

    public virtual void init()
    {
        getFriends();
    }
    
    public virtual void getFriends()
    {
        if (InitManager.StaticDebug)
            Debug.Log("AuthFriendEngine getFriends");
    }
    
    /// <summary>
    /// Searches the list in order by third-party id; an unknown id gives a new empty AuthFriendData
    /// rather than null.
    /// </summary>
    public AuthFriendData getFriend(long id)
    {
        for (var i = 0; i < friends.Count; i++)
        {
            if (friends[i].getThirdPartyId() == id)
                return friends[i];
        }
        return new AuthFriendData();
    }

}

public class AuthFriendFB : AuthFriendEngine
{
    public AuthFriendFB()
    {
    }
    
    public override void getFriends()
    {
        base.getFriends();
    
        FB.API("/me/friends", HttpMethod.GET, callbackGetFriends);
    }
    
    /// <summary>
    /// A failed request is ignored and the earlier list stays as it was. Otherwise the target list
    /// is cleared and refilled, so repeated fetches do not duplicate entries.
    /// </summary>
    private void callbackGetFriends(IGraphResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
            return;

        var dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
        var data = DictionaryUtils.getList(dict, "data");

        // Before the first login's engine is set, this service's own list keeps them.
        var friendEngine = AuthManager.Instance.engine != null ? AuthManager.Instance.engine.friendEngine : this;
        friendEngine.friends.Clear();

        foreach (object item in data)
        {
            var friend = DataObject.create<AuthFriendData>(item as Dictionary<string, object>);
            friendEngine.friends.Add(friend);

            var fbUserId = friend.getThirdPartyId();
            UserFriendManager.Instance.LoadPicture(fbUserId);
        }

        // The update request is sent only when a Cognito identity exists with both an id and a
        // token.
        if(CognitoManager.Instance.CognitoId != null && !string.IsNullOrEmpty(CognitoManager.Instance.CognitoId.getIdentityID()) && !string.IsNullOrEmpty(CognitoManager.Instance.CognitoId.getToken()))
            UserFriendManager.Instance.DoUpdateRequest();
    }
    
}

public class AuthFriendMail : AuthFriendEngine
{
    public AuthFriendMail()
    {
    }
}
