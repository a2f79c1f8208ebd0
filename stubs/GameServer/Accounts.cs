// Stand-in for the game's server: the accounts/* endpoints (login, register, update, friends, push).
using System.Text.Json.Nodes;

namespace GameServer;

/// <summary>Account endpoints; every reply but pwrecovery carries "user".</summary>
static class Accounts
{
    public static bool ValidEmail(string email)
    {
        int at = email.IndexOf('@');
        return at > 0 && email.LastIndexOf('.') > at + 1 && !email.EndsWith(".");
    }

    static JsonObject UserReply(State s, Account account) => new JsonObject { ["user"] = s.User(account) };

    /// <summary>Fields email, password, nickname and data[...] (stored into the new record).</summary>
    public static JsonObject CreateEmail(State s, Req r)
    {
        string email = r.Field("email")?.ToLower();
        if (email == null || !ValidEmail(email)) throw new Fail("INVALID_EMAIL");
        string password = r.Need("password", "INVALID_PASSWORD");
        string nickname = r.Need("nickname", "MISSING_NICKNAME");
        if (s.ByEmail(email) != null) throw new Fail("EMAIL_ALREADY_EXIST");
        if (s.ByNickname(nickname) != null) throw new Fail("NICKNAME_ALREADY_EXIST");
        Account account = s.Create(email, password, nickname);
        s.Apply(account, r.Fields("data"), r);
        return s.Session(account);
    }

    public static JsonObject LoginEmail(State s, Req r)
    {
        string email = r.Need("email", "MISSING_EMAIL");
        string password = r.Need("password", "MISSING_PASSWORD");
        Account account = s.ByEmail(email);
        if (account == null || account.Get("password") != password) throw new Fail("INVALID_LOGIN_OR_PASSWORD");
        s.Apply(account, r.Fields("data"), r);
        return Login(s, r, account);
    }

    /// <summary>
    /// Fields fbToken and data[id|first_name|name|email]. The Facebook id finds the account; else a
    /// mail match links it; else a new account is made, which still needs a nickname.
    /// </summary>
    public static JsonObject LoginFacebook(State s, Req r)
    {
        r.Need("fbToken", "MISSING_TOKEN_FB");
        var data = r.Fields("data");
        string facebookId = data.GetValueOrDefault("id") ?? throw new Fail("MISSING_DATA_FB");
        Account account = s.ByFacebook(facebookId);
        if (account == null)
        {
            string email = data.GetValueOrDefault("email")?.ToLower();
            account = s.ByEmail(email);
            if (account != null && account.Get("facebook_id") != "") throw new Fail("ACCOUNT_DOESNT_MATCH");
            account ??= s.Create(email, null, null);
            account.Rec["facebook_id"] = facebookId;
        }
        return Login(s, r, account);
    }

    static JsonObject Login(State s, Req r, Account account)
    {
        if (account.Get("nickname") == "") r.Minor = "NICKNAME_NEEDED";
        return s.Session(account);
    }

    /// <summary>Recovery sends no mail here; the request is only logged.</summary>
    public static JsonObject PwRecovery(State s, Req r)
    {
        string email = r.Need("email", "MISSING_EMAIL");
        if (s.ByEmail(email) == null) throw new Fail("EMAIL_NOT_FOUND");
        Console.WriteLine("Password recovery asked for " + email.ToLower());
        return new JsonObject();
    }

    /// <summary>Fields fbToken, data[facebook_id] and data[profile/unlockedAvatar].</summary>
    public static JsonObject AssociateFacebook(State s, Req r)
    {
        r.Need("fbToken", "MISSING_TOKEN_FB");
        var data = r.Fields("data");
        string facebookId = data.GetValueOrDefault("facebook_id");
        Account owner = s.ByFacebook(facebookId);
        if (facebookId == null || owner != null && owner != r.Me) throw new Fail("UPDATE_ACCOUNT_FAIL");
        data.Remove("facebook_id");
        r.Me.Rec["facebook_id"] = facebookId;
        s.Apply(r.Me, data, r);
        return UserReply(s, r.Me);
    }

    public static JsonObject Update(State s, Req r)
    {
        s.Apply(r.Me, r.Fields("data"), r);
        return UserReply(s, r.Me);
    }

    /// <summary>accounts/refresh: the caller's record, "inapp" included.</summary>
    public static JsonObject Me(State s, Req r) => UserReply(s, r.Me);

    /// <summary>The game's inspector values (src/Resources/Config.json): the pack amounts and the collections.</summary>
    public static readonly JsonNode Config = JsonNode.Parse(typeof(Accounts).Assembly.GetManifestResourceStream("Config.json"))["Config"];

    static int Amount(string key) => State.Int(Config[key]);

    /// <summary>
    /// Fields inappID and the store's receipt (PurchaseToken, OrderId, ProductId): the item joins "inapp" once; an
    /// area unlock raises highestSetting, and Premium holds every area and sets premium. Each refill pack adds its
    /// energy or lifelines (each joker), No-Ads both, once, by Config's pack amounts.
    /// </summary>
    public static JsonObject InApp(State s, Req r)
    {
        string item = r.Need("inappID", "MISSING_PARAMETERS");
        r.Need("PurchaseToken", "MISSING_PARAMETERS");
        var inapp = r.Me.Rec["inapp"].AsArray();
        bool added = !inapp.Any(i => i.ToString() == item);
        if (added) inapp.Add(item);
        int energy = item == "EnergyRefresh" ? Amount("EnergypackAmount") : item == "NoAds" && added ? Amount("NoAdsEnergyAmount") : 0;
        int lifelines = item == "LifelineRefresh" ? Amount("LifelinepackAmount") : item == "NoAds" && added ? Amount("NoAdsLifelineAmount") : 0;
        r.Me.Profile["spEnergy"] = State.Int(r.Me.Profile["spEnergy"]) + energy;
        State.Refill(r.Me, "sp");
        foreach (string joker in Achievements.Jokers) r.Me.Rec["currencies"][joker] = State.Int(r.Me.Rec["currencies"][joker]) + lifelines;
        int setting = item == "UnlockJungle" ? 2 : item is "UnlockGrasslands" or "Season1Pass" or "Premium" ? 3 : 0;
        if (setting > State.Int(r.Me.Profile["highestSetting"])) r.Me.Profile["highestSetting"] = setting;
        if (item == "Premium") r.Me.Profile["premium"] = 1;
        return UserReply(s, r.Me);
    }

    public static JsonObject SearchNickname(State s, Req r)
    {
        Account found = s.ByNickname(r.Need("nickname", "MISSING_NICKNAME")) ?? throw new Fail("USER_NOT_FOUND");
        return new JsonObject { ["user"] = s.User(found, false) };
    }

    /// <summary>Friends added by id plus the accounts whose Facebook id is in fbIDs[0..n].</summary>
    public static JsonObject FriendGet(State s, Req r)
    {
        var facebookIds = r.Fields("fbIDs").Values.ToList();
        var friends = s.Accounts.Where(a => a != r.Me && (r.Me.Friends.Contains(a.Id) || facebookIds.Contains(a.Get("facebook_id"))));
        var reply = UserReply(s, r.Me);
        reply["friends"] = new JsonArray(friends.Select(a => (JsonNode)s.User(a, false)).ToArray());
        return reply;
    }

    public static JsonObject FriendAdd(State s, Req r)
    {
        string friendId = r.Need("friendID", "MISSING_PARAMETERS");
        if (friendId == r.Me.Id) throw new Fail("FRIEND_CANT_ADD_MYSELF");
        if (s.Find(friendId) == null) throw new Fail("USER_NOT_FOUND");
        if (r.Me.Friends.Contains(friendId)) throw new Fail("FRIEND_ALREADY_IN_FRIENDLIST");
        r.Me.Friends.Add(friendId);
        return UserReply(s, r.Me);
    }

    public static JsonObject FriendRemove(State s, Req r)
    {
        if (!r.Me.Friends.Remove(r.Need("friendID", "MISSING_PARAMETERS"))) throw new Fail("USER_NOT_FOUND");
        return UserReply(s, r.Me);
    }

    public static JsonObject Push(State s, Req r)
    {
        r.Me.Rec["push"]["pushid"] = r.Need("pushID", "MISSING_PARAMETERS");
        return UserReply(s, r.Me);
    }

    public static JsonObject PushLogout(State s, Req r)
    {
        r.Me.Rec["push"]["pushid"] = "";
        return UserReply(s, r.Me);
    }
}
