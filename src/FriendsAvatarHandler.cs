/*
 * Caches Facebook names and profile pictures by Facebook id and signals the UI as they arrive.
 * LoadPicture adds an id to the cache at most once and marks whether it is a friend or the current
 * user. For friends it fetches the name first, then UserImage downloads the picture on
 * CoroutineManager. GetAvatar and GetName read the cache, and GetAvatar starts a load for unknown
 * ids that are not friends. Friendship is judged from the Friends list of Users and the auth
 * engine's friend list.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;

public class FacebookInfo
{
    /// <summary>
    /// Stays null until the picture download finishes, which is how IsLoadingFriendFbPicComplete
    /// detects pending loads.
    /// </summary>
    public Sprite Sprite;
    public string Name;
    public bool IsFriendOrMe;
}

public class UserFriendManager : MonoSingletonView<UserFriendManager>
{
    /// <summary>
    /// Start creates this list and FacebookInfos, so both are null before Start runs.
    /// </summary>
    public List<User> Friends;
    /// <summary>
    /// Keyed by Facebook id. An entry is added before any download starts, so a present key also
    /// means a load has begun.
    /// </summary>
    private Dictionary<long, FacebookInfo> FacebookInfos;

    [Inject] public UpdateFriendSignal UpdateFriendSignal { get; set; }
    [Inject] public UpdatedFbAvatarSignal UpdatedFbAvatarSignal { get; set; }
    [Inject] public UpdateFriendsLayerSignal UpdateFriendsLayerSignal { get; set; }
    [Inject] public UpdateFriendArrowsSignal UpdateFriendArrowsSignal { get; set; }
    [Inject] public UpdateNonFriendAvatarSignal UpdateNonFriendAvatarSignal { get; set; }

    [Inject] public IUserService UserService { get; set; }

    protected override void Start()
    {
        base.Start();
        Friends = new List<User>();
        FacebookInfos = new Dictionary<long, FacebookInfo>();
    }

    public bool IsNicknameInFriendList(string nickname)
    {
        for (int i = 0; i < Friends.Count; i++)
        {
            if (Friends[i].getNickname() == nickname)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads the active engine's friend list, so AuthManager.Instance.engine must be set.
    /// </summary>
    public List<long> GetFriendsId()
    {
        var friends = new List<long>();
        var authFriends = AuthManager.Instance.engine.friendEngine.friends;
        for (var index = 0; index < authFriends.Count; index++)
        {
            var user = authFriends[index];
            friends.Add(user.getThirdPartyId());
        }
        return friends;
    }

    /// <summary>
    /// Dispatches only when an engine exists and its friend list is not empty.
    /// </summary>
    public void DoUpdateRequest()
    {
        if (AuthManager.Instance.engine != null && AuthManager.Instance.engine.friendEngine.friends.Count != 0)
            UpdateFriendSignal.Dispatch();
    }

    public void LoadPicture(long fbUserId)
    {
        // An id already in the cache is never loaded again, even if its first download has not
        // finished.
        if (FacebookInfos.ContainsKey(fbUserId))
            return;

        if (InitManager.StaticDebug)
            Debug.Log("loading fb picture for id: " + fbUserId);

        FacebookInfos.Add(fbUserId, new FacebookInfo());

        var isFriend = IsFriend(fbUserId);
        // With no current user, isMe stays true, so the entry counts as friend-or-me and its
        // picture joins the completion check.
        var isMe = true;
        if (UserManager.Instance.currentUser != null)
            isMe = UserManager.Instance.currentUser.GetFacebookId() == fbUserId;
        FacebookInfos[fbUserId].IsFriendOrMe = isFriend || isMe;

        if (isFriend)
        {
            // For friends the name is fetched first, and the picture download starts only from
            // this callback. On error the raw result is printed and parsing still goes on, which
            // leaves Name null if no "name" field is found.
            FB.API("" + fbUserId + "?fields=name", HttpMethod.GET, result =>
            {
                if (!string.IsNullOrEmpty(result.Error))
                    print(result.RawResult);

                var resultObject = Json.Deserialize(result.RawResult) as System.Collections.IDictionary;
                string name = resultObject != null && resultObject["name"] != null ? resultObject["name"].ToString() : null;

                FacebookInfos[fbUserId].Name = name;
                CoroutineManager.Instance.AddCoroutine(UserImage(fbUserId));
            });
        }
        else
        {
            CoroutineManager.Instance.AddCoroutine(UserImage(fbUserId));
        }
    }

    /// <summary>
    /// Checks the Friends list of Users first, then the auth engine's friend list. With no active
    /// engine it uses the Facebook service engine from AuthManager.
    /// </summary>
    public bool IsFriend(long fbUserId)
    {
        var friend = Friends.Find(x => x.GetFacebookId () == fbUserId);
        var isInMyFriendlist = friend != null;

        if (isInMyFriendlist)
            return true;

        var engine = AuthManager.Instance.engine ?? AuthManager.Instance.getServiceFB();
        if (engine != null)
        {
            var authFriend = engine.friendEngine.friends.Find(x => x.getThirdPartyId() == fbUserId);
            return authFriend != null;
        }

        return false;
    }

    /*
    *  downloading user pictures with the facebook id
    */
    IEnumerator UserImage(long fbUserId)
    {
        int widthHeight = 256;
        // Requests a 256 by 256 square picture for this id from the Graph URI.
        var url = new WWW(GeneralConfig.FACEBOOK_GRAPH_URI + fbUserId + "/picture?type=square&height=" + widthHeight + "&width=" + widthHeight);
        var texture = new Texture2D(widthHeight, widthHeight, TextureFormat.DXT5, false);
        // Waits for the WWW download to finish; the texture is filled after that.
        yield return url;

        url.LoadImageIntoTexture(texture);

        var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one * .5f);
        sprite.name = "facebook_" + fbUserId;
        FacebookInfos[fbUserId].Sprite = sprite;

        var currentUser = UserManager.Instance.currentUser;
        if (currentUser != null && fbUserId == currentUser.GetFacebookId())
            UpdatedFbAvatarSignal.Dispatch();

        // Runs after every download, so these signals fire whenever a finished download leaves no
        // friend-or-me entry without a sprite. This includes downloads of non-friend pictures.
        if (IsLoadingFriendFbPicComplete())
        {
            print("All facebook pics loaded!");
            UpdateFriendsLayerSignal.Dispatch();
            UpdateFriendArrowsSignal.Dispatch();
        }

        if(!FacebookInfos[fbUserId].IsFriendOrMe)
            UpdateNonFriendAvatarSignal.Dispatch();

        if (InitManager.StaticDebug)
            Debug.Log("Successful fb picture downloaded for id: " + fbUserId + " (" + FacebookInfos[fbUserId].Name + ")");
    }

    /// <summary>
    /// Returns true when no friend-or-me entry lacks a sprite. Other entries are ignored, and an
    /// empty cache also counts as complete.
    /// </summary>
    private bool IsLoadingFriendFbPicComplete()
    {
        foreach (KeyValuePair<long, FacebookInfo> info in FacebookInfos)
        {
            if (info.Value.IsFriendOrMe && info.Value.Sprite == null)
                return false;
        }
        return true;
    }

    /*
    * Get the user sprite using the facebook id
    */
    public Sprite GetAvatar(long fbUserId)
    {
        // An id of 0 is treated as having no Facebook id.
        if (fbUserId == 0)
            return null;

        if (!FacebookInfos.ContainsKey(fbUserId))
        {
            // Unknown friends are not loaded here; the friend-list fetch calls LoadPicture for
            // each of them.
            if (!IsFriend(fbUserId))
                LoadPicture(fbUserId);
            return null;
        }

        var sprite = FacebookInfos[fbUserId].Sprite;
        if (sprite == null)
        {
            Debug.LogError("Sprite not complete loaded");
            return null;
        }

        // Renames the cached sprite on every call, replacing the "facebook_<id>" name it got at
        // download.
        sprite.name = "facebook";
        return sprite;
    }

    public string GetName(long fbUserId)
    {
        return !FacebookInfos.ContainsKey(fbUserId) ? null : FacebookInfos[fbUserId].Name;
    }

    /// <summary>
    /// Resets the current user to default values and sets the avatar to "facebook". It takes the
    /// nickname from the auth engine's "first_name" and then pushes the user through UserService.
    /// </summary>
    public void SetDefaultDataForFb()
    {
        UserService.CurrentUser.SetDefaultValues();
        UserService.CurrentUser.profile.Avatar.Get();
        UserService.CurrentUser.profile.Avatar.Set("facebook", string.Empty);
        var nickname = AuthManager.Instance.engine.data.getString("first_name");
        UserService.CurrentUser.setNickname(nickname);

        UserService.UpdateUser();
    }
}
