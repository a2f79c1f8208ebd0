/*
 * Dispatches ShowResourceBarLayerSignal each time the challenge tutorial view is shown; there is
 * no hide handling.
 */
using strange.extensions.mediation.impl;

public class TutorialStartChallenge03Mediator : Mediator
{
    [Inject]
    public TutorialStartChallenge03View view { get; set; }

    [Inject]
    public ShowResourceBarLayerSignal ShowResourceBarLayerSignal { get; set; }

    public override void OnRegister()
    {
        view.OnShowSignal.AddListener(OnShow);
    }

    public override void OnRemove()
    {
        view.OnShowSignal.RemoveListener(OnShow);
    }
    

    private void OnShow()
    {
        ShowResourceBarLayerSignal.Dispatch();
    }
}
