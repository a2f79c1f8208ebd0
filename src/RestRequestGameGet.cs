/*
 * Reads a reply's game lists: parseData appends each entry of "games" and of "defies" to the
 * matching list, then calls the base parse. The lists start empty and are only appended to.
 */
using System.Collections.Generic;

/// <summary>
/// The reply holds the lists "games" and "defies", each entry a multiplayer game.
/// </summary>
public class RestRequestGameGet : RestRequestDefault
{
    public List<Game> games = new List<Game>();
    public List<Game> defies = new List<Game>();

    public RestRequestGameGet()
        : base (
            GeneralConfig.REST_BASE_URI,
            METHOD.POST,
            GeneralConfig.REST_URI_GAME_GET
        )
    {
    }

    protected override void parseData()
    {
        Dictionary<string, object> jobj = dataJSON as Dictionary<string, object>;
        // Each entry is parsed as a MultiplayerGame, though both lists are typed as Game.
        foreach (object obj in jobj.getList("games"))
            games.Add(DataObject.create<MultiplayerGame>(obj as Dictionary<string, object>));
        foreach (object obj in jobj.getList("defies"))
            defies.Add(DataObject.create<MultiplayerGame>(obj as Dictionary<string, object>));
        base.parseData();
    }
}
