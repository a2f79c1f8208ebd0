/// <summary>
/// Facebook association request posted to the secure base URI; only the returned user is parsed.
/// </summary>
public class RestRequestAccountLoginAssociateFB : RestRequestAccount
{
    public RestRequestAccountLoginAssociateFB():base(
            GeneralConfig.REST_BASE_URI_SECURE,
            METHOD.POST,
            GeneralConfig.REST_URI_ACCOUNT_ACCOCIATE_FB)
    {
    }
}
