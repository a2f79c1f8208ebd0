using System.Collections.Generic;
using QuadaTix.Framework;

/// <summary>
/// Registers a mail account. An empty nickname is refused locally; a created account marks the
/// device as registered (the guest account of RegisterRandom clears the mark).
/// </summary>
public class RegisterCommand : global::strange.extensions.command.impl.Command
{
	/// <summary>
	/// [email, password, nickname] from ConnectRegisterView.
	/// </summary>
	[Inject]
	public string[] Data { get; set; }

	[Inject]
	public bool Silent { get; set; }

	public override void Execute()
	{
		if (string.IsNullOrEmpty(Data[2]))
		{
			MonoSingleton<ServerInfoView>.Instance.showError(new ErrorNicknameEmpty(ErrorNicknameEmpty.EMPTY), new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
			return;
		}

		MonoSingleton<AuthManager>.Instance.RegisterUser(Data[0], Data[1], Data[2], Silent).onTaskSucceeded += sender => Singleton<DataManagement>.Instance.Set(Config.KeyIsRegistered, true);
	}
}
