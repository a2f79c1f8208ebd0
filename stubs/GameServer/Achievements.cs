// Stand-in for the game's server: the achievements in the user record, counted from what the client sends.
using System.Text.Json.Nodes;

namespace GameServer;

/// <summary>
/// Challenges won (progression points at least their min) and won perfectly (at least their perfect count), the
/// worlds the stats completeWorldNFinishNormal/Perfect mark done and the game (all of Config's worlds) done, the
/// jokers used, and the avatars, banners (all of Config's) and photos unlocked; one is finished when its value
/// reaches its goal.
/// </summary>
static class Achievements
{
    static readonly int[] Goals = { 1, 5, 10, 25, 50 };
    public static readonly string[] Jokers = { "fiftyfiftyjoker", "increasetimejoker" };

    /// <summary>
    /// The currencies the client sent, to be stored; each joker fewer than stored was used (the game spends them on
    /// use alone), counted in the stat nbJokerUsed.
    /// </summary>
    public static JsonObject Currencies(Account account, JsonObject sent)
    {
        int used = Jokers.Sum(j => Math.Max(0, State.Int(account.Rec["currencies"][j]) - State.Int(sent[j])));
        account.Stats["nbJokerUsed"] = State.Int(account.Stats["nbJokerUsed"]) + used;
        return sent;
    }

    /// <summary>The names in the profile's unlocked{kind} map (a JSON string), those of names alone when given.</summary>
    static int Unlocked(Account account, string kind, JsonNode names = null)
    {
        var map = State.Parse(account.Profile["unlocked" + kind]?.ToString() ?? "") as JsonObject ?? new JsonObject();
        return names == null ? map.Count : names.AsArray().Count(n => map.ContainsKey(n.ToString()));
    }

    public static JsonObject Of(Account account)
    {
        var counters = (account.Rec["challenges"]["progression"] as JsonObject ?? new JsonObject())
            .Select(p => State.Parse(p.Value?.ToString() ?? "") as JsonObject).Where(c => c != null).ToList();
        int Count(string limit) => counters.Count(c => State.Int(c[limit]) > 0 && State.Int(c["points"]) >= State.Int(c[limit]));
        var list = new JsonArray();
        for (int i = 0; i < Goals.Length; i++)
        {
            list.Add(Entry("UserAchievementWinChallenges" + (i + 1), "Win " + Goals[i] + " challenges", Count("min"), Goals[i]));
            list.Add(Entry("UserAchievementWinChallengesPerfect" + (i + 1), "Win " + Goals[i] + " challenges perfectly", Count("perfect"), Goals[i]));
            list.Add(Entry("UserAchievementCollectPhotos" + (i + 1), "Collect " + Goals[i] + " photos", Unlocked(account, "Photo"), Goals[i]));
        }
        for (int w = 1; w <= 3; w++)
        {
            list.Add(Entry("UserAchievementCompleteWorld" + w, "Complete world " + w, State.Int(account.Stats["completeWorld" + w + "FinishNormal"]), 1));
            list.Add(Entry("UserAchievementCompleteWorldPerfect" + w, "Complete world " + w + " perfectly", State.Int(account.Stats["completeWorld" + w + "FinishPerfect"]), 1));
        }
        int worlds = Accounts.Config["Settings"].AsArray().Count;
        int Worlds(string finish) => Enumerable.Range(1, worlds).Sum(w => State.Int(account.Stats["completeWorld" + w + "Finish" + finish]));
        list.Add(Entry("UserAchievementCompleteGame1", "Complete all " + worlds + " worlds", Worlds("Normal"), worlds));
        list.Add(Entry("UserAchievementCompleteGamePerfect1", "Complete all " + worlds + " worlds perfectly", Worlds("Perfect"), worlds));
        list.Add(Entry("UserAchievementUseJoker1", "Use 1 joker", State.Int(account.Stats["nbJokerUsed"]), 1));
        foreach (string kind in new[] { "Avatar", "Banner" })
        {
            var names = Accounts.Config["Profile" + kind + "s"];
            list.Add(Entry("UserAchievementCollect" + kind + "s1", "Collect all " + names.AsArray().Count + " " + kind.ToLower() + "s", Unlocked(account, kind, names), names.AsArray().Count));
        }
        return new JsonObject { ["achievements"] = list };
    }

    static JsonObject Entry(string type, string name, int value, int goal)
    {
        return new JsonObject { ["class"] = type, ["name"] = name, ["description"] = name + ".", ["value"] = Math.Min(value, goal), ["goal"] = goal };
    }
}
