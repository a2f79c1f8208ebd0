/*
 * Checks the nickname typed into the name-input tutorial and sends it through the user service. On
 * success it stores the name-input key and moves on to the next layer. Logging out clears the
 * input field.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class TutorialNameInputMediator : Mediator
{
	// Properties
	[Inject]
	public TutorialNameInputView view { get; set; }

	[Inject]
	public ICurrentUserModel User { get; set; }

	[Inject]
	public IUserService UserService { get; set; }

	[Inject]
	public LoggedOutSignal LoggedOutSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnClickNameSendSignal.AddListener(OnClickNameSend);
		LoggedOutSignal.AddListener(OnLoggedOut);
	}

	public override void OnRemove ()
	{
		view.OnClickNameSendSignal.RemoveListener(OnClickNameSend);
		LoggedOutSignal.RemoveListener(OnLoggedOut);
	}

	private void OnLoggedOut ()
	{
		view.SetNickNameInput(string.Empty);
	}

	private void OnClickNameSend ()
	{
		string nickname = view.NameTextInput.text;
		// A whitespace-only name such as "   " shows the invalid text. The length check below uses
		// the untrimmed string.
		if (nickname.Trim().Length == 0)
		{
			view.ShowTextInvalid(true);
			return;
		}
		if (nickname.Length > MonoSingleton<Config>.Instance.NicknameMaxChars)
		{
			view.ShowTextTooLong(true);
			return;
		}

		User.Nickname = nickname;
		// The button is re-enabled both by the success callback and by the 3-second timer, so it
		// comes back even if the task never succeeds.
		view.EnableDisableSendBtn(false);
		TaskAccountUpdate task = UserService.UpdateUser(UpdateType.Nickname, true);
		task.onTaskSucceeded += (Task sender) =>
		{
			// Any minor error other than "none" counts as failure: the error text shows and the
			// key is not stored.
			if (sender.minorError.name != "none")
			{
				view.ShowErrorMessage(true);
			}
			else
			{
				Singleton<DataManagement>.Instance.Set(Config.KeyTutorialNameInput, 1);
				view.ShowNextLayer();
			}
			view.EnableDisableSendBtn(true);
		};
		Singleton<Timer>.Instance.Add(3f, () => view.EnableDisableSendBtn(true));
	}
}
