/// <summary>
/// NICKNAME_ALREADY_EXIST is minor: the update succeeds and the caller reads it from minorError.
/// </summary>
public class RestRequestAccountUpdate : RestRequestAccount
{
    public RestRequestAccountUpdate()
        : base (
            GeneralConfig.REST_BASE_URI,
            METHOD.POST,
            GeneralConfig.REST_URI_ACCOUNT_UPDATE
        )
    {
        this.minorErrors.Add("NICKNAME_ALREADY_EXIST");
    }
}
