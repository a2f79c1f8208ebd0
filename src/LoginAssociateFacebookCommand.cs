/// <summary>
/// Links Facebook to the logged-in account.
/// </summary>
public class LoginAssociateFacebookCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public IAuthService AuthService { get; set; }

	public override void Execute()
	{
		AuthService.AssociateFacebook();
	}
}
