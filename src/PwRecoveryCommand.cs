using System.Collections.Generic;
using QuadaTix.Framework;

/// <summary>
/// Asks the server to mail a new password. Success shows the recovery popup named "none", which
/// holds the success text; failures show through the task.
/// </summary>
public class PwRecoveryCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public IAuthService AuthService { get; set; }

	[Inject]
	public string Email { get; set; }

	public override void Execute()
	{
		AuthService.RecoveryPw(Email).onTaskSucceeded += sender => MonoSingleton<ServerInfoView>.Instance.showError(sender.minorError, new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
	}
}
