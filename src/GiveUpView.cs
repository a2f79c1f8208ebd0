/*
 * A plain view whose public methods just raise the confirm and cancel signals for its mediator.
 */
using strange.extensions.signal.impl;

public class GiveUpView : BaseView<GiveUpView>
{
    public Signal ClickConfirmSignal = new Signal();
    public Signal ClickCancelSignal = new Signal();

    public void ClickConfirm()
    {
        ClickConfirmSignal.Dispatch();
    }

    public void ClickCancel()
    {
        ClickCancelSignal.Dispatch();
    }
}
