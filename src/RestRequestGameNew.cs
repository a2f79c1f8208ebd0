using System.Collections.Generic;

/// <summary>
/// The reply holds "game", read before the base reads "user".
/// </summary>
public class RestRequestGameNew : RestRequestAccount
{
    public MultiplayerGame game;

    public RestRequestGameNew()
        : base (
            GeneralConfig.REST_BASE_URI,
            METHOD.POST,
            GeneralConfig.REST_URI_GAME_NEW
        )
    {
    }

    protected override void parseData()
    {
        game = DataObject.create<MultiplayerGame>((dataJSON as Dictionary<string, object>).getDictionary("game"));
        base.parseData();
    }
}
