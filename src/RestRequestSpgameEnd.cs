/// <summary>
/// No field of the reply is read; its data stays in dataJSON.
/// </summary>
public class RestRequestSpgameEnd : RestRequestDefault
{
    public RestRequestSpgameEnd()
        : base (
            GeneralConfig.REST_BASE_URI,
            METHOD.POST,
            GeneralConfig.REST_URI_SPGAME_END
        )
    {
    }
}
