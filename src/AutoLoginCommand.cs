using QuadaTix.Framework;

/// <summary>
/// Starts the sign-in services and, once all of them are active, tries the saved login. Without one,
/// the no-login path shows the intro.
/// </summary>
public class AutoLoginCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public IAuthService AuthService { get; set; }

	public override void Execute()
	{
		IAuthService authService = AuthService;
		// Hooked before Init, which can report the services active.
		MonoSingleton<AuthManager>.Instance.onAllServicesActives += () => authService.TryAutoLogin();
		AuthService.Init();
	}
}
