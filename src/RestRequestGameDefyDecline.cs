/// <summary>
/// No field of the reply is read; its data stays in dataJSON.
/// </summary>
public class RestRequestGameDefyDecline : RestRequestDefault
{
    public RestRequestGameDefyDecline()
        : base (
            GeneralConfig.REST_BASE_URI,
            METHOD.POST,
            GeneralConfig.REST_URI_GAME_DEFY_DECLINE
        )
    {
    }
}
