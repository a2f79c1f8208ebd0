/*
 * After a successful login, shows the first comic tutorial only on the user's first login. It is
 * skipped if the name-input tutorial key is already stored or if this is the first game start on
 * the device.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class TutorialComic01Mediator : Mediator
{
	// Properties
	[Inject]
	public TutorialComic01View view { get; set; }

	[Inject]
	public IUserService UserService { get; set; }

	[Inject]
	public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		LoginSuccessfulSignal.AddListener(OnLoginSuccessful);
	}

	public override void OnRemove ()
	{
		LoginSuccessfulSignal.RemoveListener(OnLoginSuccessful);
	}

	private void OnLoginSuccessful ()
	{
		if (!UserService.CurrentUser.IsFirstLogin())
			return;
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialNameInput))
			return;
		if (AcceptPrivacyPolicyMediator.IsFirstGamestartOnThisDevice)
			return;

		view.Show();
	}
}
