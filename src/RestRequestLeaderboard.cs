using System.Collections.Generic;

/// <summary>
/// Base for leaderboard requests: each entry of the reply's "rankings" becomes a LeaderboardRanking.
/// </summary>
public class RestRequestLeaderboard : RestRequestDefault
{
    public List<LeaderboardRanking> rankings = new List<LeaderboardRanking>();

    public RestRequestLeaderboard(string _uri)
        : base(GeneralConfig.REST_BASE_URI, METHOD.POST, _uri)
    {
    }

    protected override void parseData()
    {
        foreach (object obj in (dataJSON as Dictionary<string, object>).getList("rankings"))
            rankings.Add(DataObject.create<LeaderboardRanking>(obj as Dictionary<string, object>));
        base.parseData();
    }
}
