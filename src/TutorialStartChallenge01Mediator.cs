/*
 * When the view shows, dispatches TutorialShowHideFirstChallengePointSignal with true, the
 * counterpart of the false sent when TutorialText06 shows. The hide callback does nothing.
 */
using strange.extensions.mediation.impl;

public class TutorialStartChallenge01Mediator : Mediator
{
    [Inject]
    public TutorialStartChallenge01View view { get; set; }

    [Inject]
    public TutorialShowHideFirstChallengePointSignal TutorialShowHideFirstChallengePointSignal { get; set; }

    public override void OnRegister()
    {
        view.OnShowSignal.AddListener(OnShow);
        view.OnHideSignal.AddListener(OnHide);
    }

    public override void OnRemove()
    {
        view.OnShowSignal.RemoveListener(OnShow);
        view.OnHideSignal.RemoveListener(OnHide);
    }

    private void OnShow()
    {
        TutorialShowHideFirstChallengePointSignal.Dispatch(true);
    }

    private void OnHide()
    {
    }
}
