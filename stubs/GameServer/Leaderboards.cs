// Stand-in for the game's server: leaderboard/top and leaderboard/range.
using System.Text.Json.Nodes;

namespace GameServer;

/// <summary>
/// Ranks accounts by the points they gained (accounts/update addRanks, spgame/end challenge
/// points) in all time, today, this week or this month; ties keep the order of creation.
/// </summary>
static class Leaderboards
{
    public static readonly string[] Types = { "ALL", "DAILY", "MONTHLY", "WEEKLY" };

    static DateTime Since(string type)
    {
        DateTime today = DateTime.UtcNow.Date;
        return type switch
        {
            "DAILY" => today,
            "WEEKLY" => today.AddDays(-(((int)today.DayOfWeek + 6) % 7)),
            "MONTHLY" => today.AddDays(1 - today.Day),
            _ => DateTime.MinValue,
        };
    }

    static int Score(Account account, string type)
    {
        DateTime since = Since(type);
        return account.Scores.Where(e => e.At >= since).Sum(e => e.Points);
    }

    public static List<Account> Ranked(State s, string type) => s.Accounts.OrderByDescending(a => Score(a, type)).ToList();

    /// <summary>Fields leaderboardType and nbTop.</summary>
    public static JsonObject Top(State s, Req r)
    {
        string type = Type(r);
        return Rankings(s, type, Ranked(s, type), 0, r.NeedInt("nbTop", "MISSING_NB_TOP"));
    }

    /// <summary>Fields leaderboardType and nbRange: that many places around the caller.</summary>
    public static JsonObject Range(State s, Req r)
    {
        string type = Type(r);
        int count = r.NeedInt("nbRange", "MISSING_NB_RANGE");
        var ranked = Ranked(s, type);
        int start = Math.Clamp(ranked.IndexOf(r.Me) - count / 2, 0, Math.Max(0, ranked.Count - count));
        return Rankings(s, type, ranked, start, count);
    }

    static string Type(Req r)
    {
        string type = r.Need("leaderboardType", "MISSING_LEADERBOARD_TYPE");
        return Types.Contains(type) ? type : throw new Fail("MISSING_LEADERBOARD_TYPE");
    }

    static JsonObject Rankings(State s, string type, List<Account> ranked, int start, int count)
    {
        var list = ranked.Skip(start).Take(count).Select((a, i) => (JsonNode)new JsonObject { ["ranking"] = start + i + 1, ["score"] = Score(a, type), ["user"] = s.User(a, false) });
        return new JsonObject { ["rankings"] = new JsonArray(list.ToArray()) };
    }
}
