using QuadaTix.Framework;

/// <summary>
/// Logs in with Facebook (the login task runs the SDK login first); a successful login marks the
/// device as registered, so logout is allowed.
/// </summary>
public class LoginFacebookCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public IAuthService AuthService { get; set; }

	public override void Execute()
	{
		AuthService.LoginFacebook().onTaskSucceeded += sender => Singleton<DataManagement>.Instance.Set(Config.KeyIsRegistered, true);
	}
}
