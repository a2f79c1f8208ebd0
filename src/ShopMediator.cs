/*
 * Closing the shop dispatches UserUpdatedResourcesSignal; the close listener is added in
 * OnRegister and removed in OnRemove, so a removed mediator no longer reacts.
 */
using strange.extensions.mediation.impl;

public class ShopMediator : Mediator
{
	// Properties
	[Inject]
	public ShopView view { get; set; }

	[Inject]
	public UserUpdatedResourcesSignal UserUpdatedResourcesSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnClickClose.AddListener(OnClickClose);
	}

	public override void OnRemove ()
	{
		view.OnClickClose.RemoveListener(OnClickClose);
	}

	private void OnClickClose ()
	{
		UserUpdatedResourcesSignal.Dispatch();
	}
}
