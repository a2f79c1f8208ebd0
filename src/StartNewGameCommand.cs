using System.Collections.Generic;
using QuadaTix.Framework;

/// <summary>
/// Starts playing with a guest account. Each call is one register try; once the tries allowed at
/// first start are used up, the register error is shown instead.
/// </summary>
public class StartNewGameCommand : global::strange.extensions.command.impl.Command
{
	public override void Execute()
	{
		AuthManager authManager = MonoSingleton<AuthManager>.Instance;
		if (authManager.RegisterTriedCounter < MonoSingleton<Config>.Instance.FirstGamestartRegisterTries)
		{
			authManager.RegisterRandom();
			return;
		}

		MonoSingleton<ServerInfoView>.Instance.showError(new ErrorRequestAccountCreateEmail(ErrorRequestAccountCreateEmail.FAILED_FIRST_GAMESTART_REGISTER_ACCOUNT), new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
	}
}
