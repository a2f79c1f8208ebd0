// Stand-in for the game's server: the question bank (questions.json) and questions/get.
using System.Text.Json.Nodes;

namespace GameServer;

/// <summary>Questions by category (the world id) and topic, in the fields the client's Question reads.</summary>
static class Questions
{
    static readonly string[] Names = { "Robin", "Alex", "Sam", "Kim", "Jo" };

    public static List<JsonObject> Load()
    {
        using var stream = typeof(Questions).Assembly.GetManifestResourceStream("questions.json");
        return JsonNode.Parse(stream).AsArray().Select(q => q.AsObject()).ToList();
    }

    public static JsonArray List(State s, IEnumerable<int> ids)
    {
        return new JsonArray(ids.Select(id => (JsonNode)new JsonObject { ["data"] = s.Question(id).DeepClone() }).ToArray());
    }

    /// <summary>
    /// Fields category, topics (JSON array), count, languageId, challengeId, difficulty, freegame.
    /// Picks count random questions of the category on the given topics, with a made-up opponent.
    /// </summary>
    public static JsonObject Get(State s, Req r)
    {
        int category = r.NeedInt("category", "MISSING_IDS");
        var topics = (State.Parse(r.Need("topics", "MISSING_IDS")) as JsonArray ?? throw new Fail("MISSING_IDS")).Select(State.Int).ToList();
        int count = r.NeedInt("count", "MISSING_IDS");
        int challengeId = r.NeedInt("challengeId", "MISSING_IDS");
        if (r.Me.Profile["spEnergyConfigCost"]["SP_ENERGY_COST_" + challengeId] == null) throw new Fail("MISSING_SP_ENERGY_CONFIG");
        var pool = s.Bank.Where(q => State.Int(q["category_id"]) == category).ToList();
        if (pool.Count == 0) throw new Fail("NO_QUESTIONS_AVAILABLE");
        var picked = pool.Where(q => topics.Contains(State.Int(q["topic_id"]))).OrderBy(q => s.Rnd.Next()).Take(count).ToList();
        if (picked.Count < count) throw new Fail("NOT_ENOUGH_QUESTIONS_AVAILABLE");
        var others = s.Accounts.Where(a => a != r.Me && a.Get("nickname") != "").ToList();
        Account rival = others.Count > 0 ? others[s.Rnd.Next(others.Count)] : null;
        string image = rival?.Profile["currentAvatar"]?.ToString() ?? "";
        return new JsonObject
        {
            ["questions"] = List(s, picked.Select(q => State.Int(q["id"]))),
            ["user"] = s.User(r.Me),
            ["opponent"] = new JsonObject { ["name"] = rival?.Get("nickname") ?? Names[s.Rnd.Next(Names.Length)], ["image"] = image == "facebook" ? "" : image },
        };
    }
}
