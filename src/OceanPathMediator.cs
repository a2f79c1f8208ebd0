/*
 * Controls the ocean path view and the tutorial's first challenge point. ShowOceanPathSignal shows
 * the view. After login, first-login users who have no stored tutorial profile selection get the
 * view hidden. A tutorial signal locks or unlocks the starting challenge point.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class OceanPathMediator : Mediator {
    [Inject] public OceanPathView view { get; set; }
    [Inject] public IUserService UserService { get; set; }

    [Inject] public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }
    [Inject] public ShowOceanPathSignal ShowOceanPathSignal { get; set; }
    [Inject] public TutorialShowHideFirstChallengePointSignal TutorialShowHideFirstChallengePointSignal { get; set; }

    public override void OnRegister() {
        LoginSuccessfulSignal.AddListener(OnLoginSuccessful);
        ShowOceanPathSignal.AddListener(OnShowOceanPath);
        TutorialShowHideFirstChallengePointSignal.AddListener(ShowHideFirstChallengePoint);
    }

    public override void OnRemove() {
        LoginSuccessfulSignal.RemoveListener(OnLoginSuccessful);
        ShowOceanPathSignal.RemoveListener(OnShowOceanPath);
        TutorialShowHideFirstChallengePointSignal.RemoveListener(ShowHideFirstChallengePoint);
    }

    private void ShowHideFirstChallengePoint(bool status) {
        // True makes the start point Unlocked, false makes it Locked.
        var preferedChallengeStatus = status ? ChallengeStatus.Unlocked : ChallengeStatus.Locked;
        Config.Instance.StartChallengePoint.Status = preferedChallengeStatus; // hides StartChallengePoint in tutorial
    }

    private void OnShowOceanPath() {
        view.Show();
    }

    private void OnLoginSuccessful() {
        // Returns early for returning users and for users with a stored tutorial profile selection
        // entry; only first-login users without that entry get the view hidden.
        if (!UserService.CurrentUser.IsFirstLogin() || Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialProfileSelection)) { return; }
        view.Hide();
    }
}
