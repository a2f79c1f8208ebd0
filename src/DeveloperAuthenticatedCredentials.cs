/*
 * Cognito credentials whose identity refresh reads the identity id and token already held in
 * CognitoManager.CognitoId instead of asking a remote provider. The state is built in a coroutine
 * on the Unity main thread while the SDK's calling thread waits for it.
 */
using System;
using System.Collections;
using System.Threading;
using QuadaTix.Framework;
using UnityEngine;


public class DeveloperAuthenticatedCredentials : Amazon.CognitoIdentity.CognitoAWSCredentials
{
    public DeveloperAuthenticatedCredentials()
        : base(GeneralConfig.COGNITO_IDENTITY_POOL_ID, GeneralConfig.COGNITO_ENDPOINT)
    {
    }

    protected override IdentityState RefreshIdentity()
    {
        IdentityState state = null;
        using ManualResetEvent waitLock = new ManualResetEvent(false);
        MainThreadDispatcher.ExecuteCoroutineOnMainThread(ContactProvider((s) => { state = s; waitLock.Set(); }));

        // Blocks the calling thread until the main-thread coroutine has stored the state and set
        // the event.
        waitLock.WaitOne();

        return state;
    }
    
    private IEnumerator ContactProvider(Action<IdentityState> callback)
    {
        string identityId = MonoSingleton <CognitoManager>.Instance.CognitoId.getIdentityID();
        string token = MonoSingleton<CognitoManager>.Instance.CognitoId.getToken();

        IdentityState state = new IdentityState(identityId, GeneralConfig.COGNITO_PROVIDER_QUIZENGINE, token, false);

        callback(state);

        yield return 0;
    }
}
