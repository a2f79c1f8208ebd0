using QuadaTix.Framework;

/// <summary>
/// Logs in by mail; a successful login marks the device as registered, so logout is allowed.
/// </summary>
public class LoginMailCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public IAuthService AuthService { get; set; }

	/// <summary>
	/// [email, password] from ConnectLoginView.
	/// </summary>
	[Inject]
	public string[] Data { get; set; }

	public override void Execute()
	{
		AuthService.LoginMail(Data[0], Data[1]).onTaskSucceeded += sender => Singleton<DataManagement>.Instance.Set(Config.KeyIsRegistered, true);
	}
}
