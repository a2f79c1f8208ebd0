/*
 * Connects the give-up dialog to the app. The Show signal opens the dialog, and each button turns
 * into a ConfirmGiveUpSignal or CancelGiveUpSignal dispatch followed by hiding the view.
 */
using strange.extensions.mediation.impl;

public class GiveUpMediator : Mediator
{
    [Inject] public GiveUpView view { get; set; }
    [Inject] public OpenGiveUpLayerSignal OpenGiveUpLayerSignal { get; set; }
    [Inject] public ConfirmGiveUpSignal ConfirmGiveUpSignal { get; set; }
    [Inject] public CancelGiveUpSignal CancelGiveUpSignal { get; set; }
    [Inject] public ICurrentUserModel User { get; set; }

    public override void OnRegister()
    {
        view.ClickConfirmSignal.AddListener(OnClickConfirm);
        view.ClickCancelSignal.AddListener(ClickCancel);
        OpenGiveUpLayerSignal.AddListener(OnShow);
    }

    public override void OnRemove()
    {
        view.ClickConfirmSignal.RemoveListener(OnClickConfirm);
        view.ClickCancelSignal.RemoveListener(ClickCancel);
        OpenGiveUpLayerSignal.RemoveListener(OnShow);
    }

    private void OnShow()
    {
        view.Show();
    }

    private void OnClickConfirm()
    {
        // The signal is dispatched before the dialog hides, for both confirm and cancel.
        ConfirmGiveUpSignal.Dispatch();
        view.Hide();
    }

    private void ClickCancel()
    {
        CancelGiveUpSignal.Dispatch();
        view.Hide();
    }
}
