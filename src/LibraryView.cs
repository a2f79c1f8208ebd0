/*
 * Passes the base view's OnShow and OnHide callbacks on as parameterless signals for other code to
 * hear.
 */
using strange.extensions.signal.impl;

public class LibraryView : BaseView<LibraryView>
{
	public Signal OnShowSignal = new Signal();
	public Signal OnHideSignal = new Signal();

	public override void OnShow()
	{
		OnShowSignal.Dispatch();
	}

	public override void OnHide()
	{
		OnHideSignal.Dispatch();
	}
}
