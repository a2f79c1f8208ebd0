using System;
using System.Collections.Generic;
using QuadaTix.Framework;

/// <summary>
/// Registers this device for push: its push id goes into the user's device list and to the server.
/// No push service runs here, so the push id is a device id made once and kept.
/// </summary>
public class ServerPush : MonoSingleton<ServerPush>
{
	private const string KeyPushId = "PUSH_ID";

	public void TrySendPushId()
	{
		string pushId = GetPushId();
		WithUser(user => user.addDevice(pushId, error =>
		{
			if (Succeeded(error)) MonoSingleton<RequestManager>.Instance.DoPushLoginRequest(pushId);
		}));
	}

	public void SignOut()
	{
		WithUser(user => user.removeDevice(GetPushId(), error =>
		{
			if (Succeeded(error)) MonoSingleton<RequestManager>.Instance.DoPushLogoutRequest();
		}));
	}

	private string GetPushId()
	{
		if (!Singleton<DataManagement>.Instance.CheckItem(KeyPushId))
		{
			Singleton<DataManagement>.Instance.Set(KeyPushId, Guid.NewGuid().ToString());
		}
		return Singleton<DataManagement>.Instance.Get(KeyPushId).Value;
	}

	/// <summary>
	/// The device list lives in DynamoDB, which needs the user's Cognito login first.
	/// </summary>
	private void WithUser(Action<User> action)
	{
		CognitoManager cognito = MonoSingleton<CognitoManager>.Instance;
		cognito.connexion(GeneralConfig.COGNITO_PROVIDER_QUIZENGINE, cognito.CognitoId.getToken(), error =>
		{
			if (Succeeded(error)) action(MonoSingleton<UserManager>.Instance.currentUser);
		});
	}

	private bool Succeeded(Error error)
	{
		if (error.name == Error.NONE) return true;
		MonoSingleton<ServerInfoView>.Instance.showError(new ErrorSNS(ErrorSNS.ERROR), new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
		return false;
	}
}
