/*
 * Exposes a public accept handler that dispatches PressAcceptSignal for its mediator.
 */
using strange.extensions.signal.impl;
using UnityEngine.UI;
using QuadaTix.Framework;

public class LogoutInfoView : BaseView<LogoutInfoView>
{
	public Signal PressAcceptSignal = new Signal();
	
	public void PressAccept()
	{
		PressAcceptSignal.Dispatch();
	}
}
