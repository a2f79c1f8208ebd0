// Stand-in for the game's server: the achievements in the user record, counted from what the client sends.
using System.Text.Json.Nodes;

namespace GameServer;

/// <summary>
/// Challenges won (progression points at least their min) and won perfectly (at least their perfect count), and
/// the worlds the stats completeWorldNFinishNormal/Perfect mark done; one is finished when its value reaches its goal.
/// </summary>
static class Achievements
{
    static readonly int[] Goals = { 1, 5, 10, 25, 50 };
    public static readonly string[] Jokers = { "fiftyfiftyjoker", "increasetimejoker" };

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
        }
        for (int w = 1; w <= 3; w++)
        {
            list.Add(Entry("UserAchievementCompleteWorld" + w, "Complete world " + w, State.Int(account.Stats["completeWorld" + w + "FinishNormal"]), 1));
            list.Add(Entry("UserAchievementCompleteWorldPerfect" + w, "Complete world " + w + " perfectly", State.Int(account.Stats["completeWorld" + w + "FinishPerfect"]), 1));
        }
        return new JsonObject { ["achievements"] = list };
    }

    static JsonObject Entry(string type, string name, int value, int goal)
    {
        return new JsonObject { ["class"] = type, ["name"] = name, ["description"] = name + ".", ["value"] = Math.Min(value, goal), ["goal"] = goal };
    }
}
