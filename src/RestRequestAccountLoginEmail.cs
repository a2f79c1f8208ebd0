/// <summary>
/// Email login on the secure base URI, with NICKNAME_NEEDED added to the request's minorErrors.
/// </summary>
public class RestRequestAccountLoginEmail : RestRequestAccountLogin {
    public RestRequestAccountLoginEmail()
        :base(
            GeneralConfig.REST_BASE_URI_SECURE,
            METHOD.POST,
            GeneralConfig.REST_URI_ACCOUNT_LOGIN_EMAIL)
    {
        this.minorErrors.Add("NICKNAME_NEEDED");
    }
}
