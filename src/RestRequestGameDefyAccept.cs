using System.Collections.Generic;

/// <summary>
/// The reply holds "game", read before the base reads "user".
/// </summary>
public class RestRequestGameDefyAccept : RestRequestAccount
{
    public MultiplayerGame game;

    public RestRequestGameDefyAccept()
        : base (
            GeneralConfig.REST_BASE_URI,
            METHOD.POST,
            GeneralConfig.REST_URI_GAME_DEFY_ACCEPT
        )
    {
    }

    protected override void parseData()
    {
        game = DataObject.create<MultiplayerGame>((dataJSON as Dictionary<string, object>).getDictionary("game"));
        base.parseData();
    }
}
