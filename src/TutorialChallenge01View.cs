/*
 * Turns a click on the continue button into a dispatch of OnClickContinueSignal for its
 * subscribers.
 */
using strange.extensions.signal.impl;

public class TutorialChallenge01View : BaseView<TutorialChallenge01View>
{
	// Fields
	public Signal OnClickContinueSignal = new Signal();

	// Methods
	public void ClickContinue ()
	{
		OnClickContinueSignal.Dispatch();
	}
}
