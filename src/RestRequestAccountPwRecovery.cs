/// <summary>
/// Password-recovery request on the secure base URI; it derives from RestRequestDefault, so no user
/// is parsed.
/// </summary>
public class RestRequestAccountPwRecovery : RestRequestDefault
{
    public RestRequestAccountPwRecovery():base(
        GeneralConfig.REST_BASE_URI_SECURE,
        METHOD.POST,
        GeneralConfig.REST_URI_ACCOUNT_PW_RECOVERY)
    {
    }
}
