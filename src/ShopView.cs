/*
 * Shop screen; ClickClose dispatches OnClickClose, which ShopMediator listens to.
 */
using strange.extensions.signal.impl;

public class ShopView : BaseView<ShopView>
{
	// Fields
	public Signal OnClickClose = new Signal();

	// Methods
	public void ClickClose ()
	{
		OnClickClose.Dispatch();
	}
}
