/// <summary>
/// Account request posted to the push URI on the plain base URI.
/// </summary>
public class RestRequestAccountPush : RestRequestAccount
{
    public RestRequestAccountPush()
        : base (	
            GeneralConfig.REST_BASE_URI,
            METHOD.POST,
            GeneralConfig.REST_URI_ACCOUNT_PUSH
        )
    {		
    }
}
