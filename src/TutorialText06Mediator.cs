/*
 * Shows the TutorialText06 step after login when the profile selection flag is stored and the
 * StartChallenge02 flag is not. When shown, it dispatches
 * TutorialShowHideFirstChallengePointSignal with false, then ShowOceanPathSignal and
 * IntroTutorialEnableCamSignal.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class TutorialText06Mediator : Mediator
{
    [Inject]
    public TutorialText06View view { get; set; }

    [Inject]
    public ShowOceanPathSignal ShowOceanPathSignal { get; set; }

    [Inject]
    public IntroTutorialEnableCamSignal IntroTutorialEnableCamSignal { get; set; }

    [Inject]
    public TutorialShowHideFirstChallengePointSignal TutorialShowHideFirstChallengePointSignal { get; set; }

    [Inject]
    public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }

    public override void OnRegister()
    {
        view.OnShowSignal.AddListener(OnShow);        
        LoginSuccessfulSignal.AddListener(OnLoginSuccessful);
    }

    public override void OnRemove()
    {
        view.OnShowSignal.RemoveListener(OnShow);        
        LoginSuccessfulSignal.RemoveListener(OnLoginSuccessful);
    }

    private void OnLoginSuccessful()
    {
        // Profile selection's accept shows this layer through UIManager, and this check reopens it
        // on later logins until StartChallenge02 is recorded.
        if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialProfileSelection) && 
            !Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialStartChallenge02))
        {
            view.Show();
        }
    }

    private void OnShow()
    {
        TutorialShowHideFirstChallengePointSignal.Dispatch(false);
        ShowOceanPathSignal.Dispatch();
        IntroTutorialEnableCamSignal.Dispatch();
    }
}
