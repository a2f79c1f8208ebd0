/*
 * Relays the base view's show callback as OnShowSignal.
 */
using strange.extensions.signal.impl;

public class TutorialText06View : BaseView<TutorialText06View>
{
    public Signal OnShowSignal = new Signal();

    public override void OnShow()
    {
        OnShowSignal.Dispatch();
    }
}
