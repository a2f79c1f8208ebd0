/// <summary>
/// No field of the reply is read; its data stays in dataJSON.
/// </summary>
public class RestRequestGameFinish : RestRequestDefault
{
    public RestRequestGameFinish()
        : base (
            GeneralConfig.REST_BASE_URI,
            METHOD.POST,
            GeneralConfig.REST_URI_GAME_FINISH
        )
    {
    }
}
