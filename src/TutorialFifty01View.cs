/*
 * Relays the close button's click to listeners as OnCloseSiganl.
 */
using strange.extensions.signal.impl;

public class TutorialFifty01View : BaseView<TutorialFifty01View>
{
	// Fields
	public Signal OnCloseSiganl = new Signal();

	// Methods
	public void ClickClose ()
	{
		OnCloseSiganl.Dispatch();
	}
}
