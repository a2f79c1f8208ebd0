// Stand-in for the game's server: the in-memory state (accounts, sessions, games) and the user record.
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace GameServer;

/// <summary>A failed request; the message is the error code the client reads.</summary>
sealed class Fail : Exception
{
    public Fail(string code) : base(code)
    {
    }
}

/// <summary>The posted form of one request, the caller once authenticated and an optional minor code.</summary>
sealed class Req
{
    public readonly IFormCollection Form;
    public Account Me;
    public string Minor;

    public Req(IFormCollection form)
    {
        Form = form;
    }

    /// <summary>A field's value, null when missing or empty (the client never sends empty values).</summary>
    public string Field(string key)
    {
        string value = Form[key];
        return string.IsNullOrEmpty(value) ? null : value;
    }

    public string Need(string key, string code)
    {
        return Field(key) ?? throw new Fail(code);
    }

    public int NeedInt(string key, string code)
    {
        return int.TryParse(Field(key), out int value) ? value : throw new Fail(code);
    }

    /// <summary>The fields sent as name[key], by key.</summary>
    public Dictionary<string, string> Fields(string name)
    {
        return Form.Keys.Where(k => k.StartsWith(name + "[") && k.EndsWith("]"))
            .ToDictionary(k => k.Substring(name.Length + 1, k.Length - name.Length - 2), k => (string)Form[k]);
    }
}

/// <summary>One account: its user record as the client parses it, plus what only the server keeps.</summary>
sealed class Account
{
    public string Id;
    public string IdentityId;
    public JsonObject Rec;
    public readonly List<string> Friends = new List<string>();
    public readonly List<(DateTime At, int Points)> Scores = new List<(DateTime At, int Points)>();
    public readonly Dictionary<string, DateTime> RefilledAt = new Dictionary<string, DateTime>();

    public JsonObject Profile => Rec["profile"].AsObject();
    public JsonObject Stats => Rec["stats"].AsObject();

    public string Get(string key)
    {
        return Rec[key]?.ToString() ?? "";
    }
}

/// <summary>Everything the stand-in holds; callers hold its lock while they use it.</summary>
sealed class State
{
    const int EnergyMax = 10;
    const int ChallengeIds = 50;
    static readonly string[] StatKeys = { "nbGameWin", "nbGameLose", "nbGameGiveUp", "nbRoundLongestGame", "nbRoundWin", "nbRoundDraw", "nbRoundLose", "nbQuestionsRight", "nbQuestionsWrong" };

    public readonly List<Account> Accounts = new List<Account>();
    public readonly Dictionary<string, string> Tokens = new Dictionary<string, string>();
    public readonly Dictionary<string, MpGame> Games = new Dictionary<string, MpGame>();
    public readonly List<JsonObject> Bank = Questions.Load();
    public readonly Random Rnd = new Random();
    public int LastGameId;
    int lastId;

    public Account Find(string id) => Accounts.Find(a => a.Id == id);

    public Account ByEmail(string email) => string.IsNullOrEmpty(email) ? null : Accounts.Find(a => a.Get("email") == email.ToLower());

    public Account ByNickname(string nickname) => string.IsNullOrEmpty(nickname) ? null : Accounts.Find(a => string.Equals(a.Get("nickname"), nickname, StringComparison.OrdinalIgnoreCase));

    public Account ByFacebook(string facebookId) => string.IsNullOrEmpty(facebookId) ? null : Accounts.Find(a => a.Get("facebook_id") == facebookId);

    public JsonObject Question(int id) => Bank.Find(q => Int(q["id"]) == id);

    /// <summary>A new account with the defaults of a first start: level 1, full energy, nothing unlocked.</summary>
    public Account Create(string email, string password, string nickname)
    {
        var profile = new JsonObject { ["level"] = 1, ["rank"] = 0, ["language"] = "en_EN", ["maxSlot"] = 10, ["premium"] = 0, ["highestSetting"] = 1 };
        foreach (string kind in new[] { "Avatar", "Banner", "Photo" })
        {
            profile["current" + kind] = "";
            profile["unlocked" + kind] = "{}";
        }
        foreach (string p in new[] { "sp", "mp" })
        {
            profile[p + "Energy"] = EnergyMax;
            profile[p + "EnergyTimeLeft"] = 0;
            profile[p + "EnergyMax"] = EnergyMax;
            profile[p + "EnergyConfigIntervalTime"] = 300;
            profile[p + "EnergyConfigIncreaseAmount"] = 1;
        }
        var costs = new JsonObject();
        for (int id = 1; id <= ChallengeIds; id++) costs["SP_ENERGY_COST_" + id] = 1;
        profile["spEnergyConfigCost"] = costs;
        profile["spEnergyMultiplayerCost"] = 1;
        profile["spEnergyMultiplayerFriendCost"] = 1;
        var stats = new JsonObject { ["categories"] = new JsonObject() };
        foreach (string key in StatKeys) stats[key] = 0;
        var account = new Account
        {
            Id = "u" + ++lastId,
            IdentityId = "eu-west-1:" + Guid.NewGuid(),
            Rec = new JsonObject
            {
                ["id"] = "u" + lastId, ["nickname"] = nickname ?? "", ["email"] = email ?? "", ["password"] = password ?? "", ["facebook_id"] = "",
                ["devices"] = new JsonArray(), ["inapp"] = new JsonArray(),
                ["achievements"] = new JsonObject { ["achievements"] = new JsonArray() },
                ["currencies"] = new JsonObject { ["fiftyfiftyjoker"] = 0, ["increasetimejoker"] = 0 },
                ["challenges"] = new JsonObject { ["progression"] = new JsonObject() },
                ["profile"] = profile, ["stats"] = stats, ["push"] = new JsonObject { ["pushid"] = "" },
            },
        };
        Accounts.Add(account);
        return account;
    }

    public Account Authenticate(Req r)
    {
        string token = r.Need("accessToken", "MISSING_TOKEN");
        string cognitoId = r.Need("cognitoID", "MISSING_COGNITO_ID");
        Account account = Tokens.TryGetValue(token, out string id) ? Find(id) : null;
        if (account == null || account.IdentityId != cognitoId) throw new Fail("INVALID_TOKEN");
        Refill(account, "sp");
        return account;
    }

    /// <summary>The login reply: a new access token, the Cognito identity and the user.</summary>
    public JsonObject Session(Account account)
    {
        string token = Token();
        Tokens[token] = account.Id;
        return new JsonObject
        {
            ["AccessToken"] = token,
            ["cognito"] = new JsonObject { ["IdentityId"] = account.IdentityId, ["Token"] = Token() },
            ["appSettings"] = new JsonObject { ["version"] = "1.0" },
            ["user"] = User(account),
        };
    }

    /// <summary>The user record with its leaderboard places; others see it without mail and password.</summary>
    public JsonObject User(Account account, bool own = true)
    {
        Refill(account, "sp");
        var user = account.Rec.DeepClone().AsObject();
        user["achievements"] = Achievements.Of(account);
        foreach (string type in Leaderboards.Types)
        {
            string key = "leaderboard-" + type.ToLower();
            user["profile"][key] = Leaderboards.Ranked(this, type).IndexOf(account) + 1;
            user["profile"][key + "-count"] = Accounts.Count;
        }
        if (!own)
        {
            user.Remove("email");
            user.Remove("password");
        }
        return user;
    }

    /// <summary>
    /// Applies data[...] fields: currencies, challenges (JSON), nickname, email, password, addRanks
    /// and profile/* or stats/* values. A nickname another account holds is skipped with the minor
    /// code NICKNAME_ALREADY_EXIST.
    /// </summary>
    public void Apply(Account account, Dictionary<string, string> data, Req r)
    {
        if (data.TryGetValue("email", out string email))
        {
            if (!GameServer.Accounts.ValidEmail(email)) throw new Fail("INVALID_EMAIL");
            if (ByEmail(email) is Account owner && owner != account) throw new Fail("EMAIL_ALREADY_EXIST");
            data["email"] = email.ToLower();
        }
        foreach (var (key, value) in data)
        {
            int slash = key.IndexOf('/');
            if (key == "currencies" || key == "challenges")
            {
                if (Parse(value) is JsonObject json) account.Rec[key] = key == "currencies" ? Achievements.Currencies(account, json) : json;
            }
            else if (key == "nickname" && ByNickname(value) is Account other && other != account) r.Minor = "NICKNAME_ALREADY_EXIST";
            else if (key == "nickname" || key == "email" || key == "password") account.Rec[key] = value;
            else if (key == "addRanks" && int.TryParse(value, out int ranks))
            {
                account.Profile["rank"] = Int(account.Profile["rank"]) + ranks;
                account.Scores.Add((DateTime.UtcNow, ranks));
            }
            else if (slash > 0 && (key.StartsWith("profile/") || key.StartsWith("stats/")))
            {
                string sub = key.Substring(slash + 1);
                bool text = sub.StartsWith("current") || sub.StartsWith("unlocked") || sub == "language";
                account.Rec[key.Substring(0, slash)][sub] = !text && long.TryParse(value, out long number) ? JsonValue.Create(number) : JsonValue.Create(value);
                if (sub == "spEnergy") Refill(account, "sp");
            }
        }
    }

    /// <summary>
    /// Refills by the time passed since the last call as the game does (each interval that ends below the maximum
    /// adds the increase and starts the next one), then starts the refill countdown when energy is below its maximum
    /// and none runs.
    /// </summary>
    public static void Refill(Account account, string kind)
    {
        JsonObject profile = account.Profile;
        DateTime at = account.RefilledAt.GetValueOrDefault(kind, DateTime.UtcNow);
        int seconds = (int)(DateTime.UtcNow - at).TotalSeconds, left = Int(profile[kind + "EnergyTimeLeft"]);
        account.RefilledAt[kind] = at.AddSeconds(seconds);
        for (; left > 0 && seconds >= left && Int(profile[kind + "Energy"]) < Int(profile[kind + "EnergyMax"]); left = Int(profile[kind + "EnergyConfigIntervalTime"]))
        {
            seconds -= left;
            profile[kind + "Energy"] = Int(profile[kind + "Energy"]) + Int(profile[kind + "EnergyConfigIncreaseAmount"]);
        }
        profile[kind + "EnergyTimeLeft"] = left > 0 ? left - seconds : 0;
        if (Int(profile[kind + "Energy"]) >= Int(profile[kind + "EnergyMax"])) profile[kind + "EnergyTimeLeft"] = 0;
        else if (Int(profile[kind + "EnergyTimeLeft"]) <= 0) profile[kind + "EnergyTimeLeft"] = Int(profile[kind + "EnergyConfigIntervalTime"]);
    }

    public static int Int(JsonNode node) => int.TryParse(node?.ToString(), out int value) ? value : 0;

    public static JsonNode Parse(string json)
    {
        try
        {
            return JsonNode.Parse(json);
        }
        catch (System.Text.Json.JsonException)
        {
            return null;
        }
    }

    public static string Token() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLower();

    public void AddStat(Account account, string key, int amount)
    {
        account.Stats[key] = Int(account.Stats[key]) + amount;
    }
}
