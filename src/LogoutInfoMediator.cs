/*
 * Turns the logout info view's accept press into an OpenAccountManagement dispatch, adding the
 * listener on register and removing it on remove.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.impl;

public class LogoutInfoMediator : Mediator
{
	[Inject] public LogoutInfoView view { get; set; }
	[Inject] public OpenAccountManagement OpenAccountManagement { get; set; }

	public override void OnRegister()
	{
		view.PressAcceptSignal.AddListener(PressAccept);
	}

	public override void OnRemove()
	{
		view.PressAcceptSignal.RemoveListener(PressAccept);
	}

	private void PressAccept()
	{
		OpenAccountManagement.Dispatch();
	}
}
