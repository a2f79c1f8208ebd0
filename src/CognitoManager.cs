/*
 * Signs the player in to a Cognito identity pool and keeps the resulting credentials. connexion
 * builds a new credentials object for the given provider, clears it, attaches the login token and
 * resolves the identity id asynchronously, storing the id in CognitoId both from the
 * identity-changed event and from the final result. getCredentials returns the object built by the
 * last connexion call, so connexion must have run first.
 */
using System;
using QuadaTix.Framework;

// SINGLETON MANAGER
public class CognitoManager : MonoSingleton<CognitoManager>
{
	/// <summary>
	/// Replaced on every connexion call and null until the first one.
	/// </summary>
	private Amazon.CognitoIdentity.CognitoAWSCredentials credentials;

    // VARIABLES
    public string AccessToken;
    public CognitoIdentity CognitoId;

	public Amazon.Runtime.AWSCredentials getCredentials(){
		UnityEngine.Debug.Log("POOL ID : "+this.credentials.IdentityPoolId);
		return this.credentials;
	}

    public void connexion(string authProvider, string accessToken, Action<ErrorCognito> callback)
    {
        if (authProvider == GeneralConfig.COGNITO_PROVIDER_QUIZENGINE)
        {
            this.credentials = new DeveloperAuthenticatedCredentials();
        }
        else 
        {
            this.credentials = new Amazon.CognitoIdentity.CognitoAWSCredentials(GeneralConfig.COGNITO_IDENTITY_POOL_ID, GeneralConfig.COGNITO_ENDPOINT);
        }

        this.credentials.Clear();

		this.credentials.IdentityChangedEvent += (object sender, Amazon.CognitoIdentity.CognitoAWSCredentials.IdentityChangedArgs e) => {
			this.CognitoId.setString("IdentityId", e.NewIdentityId);
		};

		// The login is added before the lookup starts, so the identity resolved is the login's.
		this.credentials.AddLogin(authProvider, accessToken);

		// The callback gets an ErrorCognito named "COGNITO_ERROR" on failure, with no id stored by
		// this callback, and one named "none" on success; a null callback is skipped.
		this.credentials.GetIdentityIdAsync((Amazon.CognitoIdentity.AmazonCognitoIdentityResult<string> result) => {
			if(result.Exception != null)
			{
				if (callback != null)
                {
                    callback(new ErrorCognito("COGNITO_ERROR"));
                }
				return;
			}

			this.CognitoId.setString("IdentityId" , result.Response);

            if (callback != null)
            {
                callback(new ErrorCognito("none"));
            }
		}, null);
    }
}
