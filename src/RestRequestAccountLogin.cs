/*
 * Shared base for login requests, with each subclass supplying the URI and method. parseData
 * stores the response's AccessToken and "cognito" identity in CognitoManager and its "appSettings"
 * in SettingsManager before the account parsing reads "user". Those singletons are updated
 * whenever a login response is parsed.
 */
using System.Collections.Generic;
using UnityEngine;
using QuadaTix.Framework;

public class RestRequestAccountLogin : RestRequestAccount
{
    public RestRequestAccountLogin(string _baseUri, METHOD _method, string _uri):base(_baseUri, _method, _uri)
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
