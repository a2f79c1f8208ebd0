/// <summary>
/// Logs out. The tutorials are reset first, so the next account starts with them.
/// </summary>
public class LogoutCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public IAuthService AuthService { get; set; }

	public override void Execute()
	{
		AuthService.ResetTutorials();
		AuthService.Logout();
	}
}
