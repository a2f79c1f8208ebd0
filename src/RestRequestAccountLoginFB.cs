/// <summary>
/// Facebook login on the secure base URI, adding NICKNAME_NEEDED and NICKNAME_ALREADY_EXIST to the
/// request's minorErrors.
/// </summary>
public class RestRequestAccountLoginFB : RestRequestAccountLogin {
    public RestRequestAccountLoginFB()
        :base(
            GeneralConfig.REST_BASE_URI_SECURE,
            METHOD.POST,
            GeneralConfig.REST_URI_ACCOUNT_LOGIN_FB)
    {
        this.minorErrors.Add("NICKNAME_NEEDED");
        this.minorErrors.Add("NICKNAME_ALREADY_EXIST");
    }
}
