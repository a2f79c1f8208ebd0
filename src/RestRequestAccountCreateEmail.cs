/*
 * Account-creation request posted to the secure base URI. parseData copies the response's
 * AccessToken and "cognito" identity into CognitoManager and its "appSettings" into
 * SettingsManager, then runs the account parsing that reads "user", the same steps
 * RestRequestAccountLogin takes.
 */
using System.Collections.Generic;

public class RestRequestAccountCreateEmail : RestRequestAccount
{
    public RestRequestAccountCreateEmail():base(
            GeneralConfig.REST_BASE_URI_SECURE,
            METHOD.POST,
            GeneralConfig.REST_URI_ACCOUNT_CREATE_EMAIL)
    {
    }
    
    protected override void parseData()
    {
        Dictionary<string, object> jobj = dataJSON as Dictionary<string, object>;
        string accessToken = jobj.getString("AccessToken");
        QuadaTix.Framework.MonoSingleton<CognitoManager>.Instance.AccessToken = accessToken;
        var json = jobj.getDictionary("cognito");
        var cognitoIdentity = CognitoIdentity.create(json);
        QuadaTix.Framework.MonoSingleton<CognitoManager>.Instance.CognitoId = cognitoIdentity;
        
        var appSettingsJson = jobj.getDictionary("appSettings");
        var appSettings = DataObject.create<AppSettings>(appSettingsJson);
        QuadaTix.Framework.MonoSingleton<SettingsManager>.Instance.SetAppSettings(appSettings);
        
        base.parseData();
    }
}
