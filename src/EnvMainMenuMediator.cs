/*
 * Ties the main-menu environment and its camera to login, the intro tutorial and gameplay status
 * changes. A successful login shows the view and reads the camera savegame. Returning users get
 * the camera at once, while first-login users get tutorial music and wait for
 * IntroTutorialEnableCamSignal. Unlocking a challenge arms a one-shot flag that the next
 * Singleplayer to WorldMap transition uses to start a delayed forward camera move. Moving between
 * WorldMap and Submenus turns the camera off and back on.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections;
using QuadaTix.Framework;

public class EnvMainMenuMediator : Mediator
{
    /// <summary>
    /// Set by UnlockChallenge and cleared again when the Singleplayer to WorldMap transition uses
    /// it, so each unlock yields at most one forward camera move.
    /// </summary>
    private bool _allowedToMoveCameraForward = false;

    [Inject] public EnvMainMenuView view { get; set; }
    [Inject] public IUserService UserService { get; set; }

    [Inject] public LoggedInSignal LoggedInSignal { get; set; }
    [Inject] public LoggedOutSignal LoggedOutSignal { get; set; }

    [Inject] public CloseSingleplayerGameSignal CloseSingleplayerGameSignal { get; set; }

    [Inject] public UnlockedChallengeSignal UnlockedChallenge { get; set; }

    [Inject] public IntroTutorialEnableCamSignal IntroTutorialEnableCamSignal { get; set; }

    public override void OnRegister()
    {
        LoggedInSignal.AddListener(OnLoggedIn);
        LoggedOutSignal.AddListener(OnLoggedOut);

        CloseSingleplayerGameSignal.AddListener(CloseSpGame);
        UnlockedChallenge.AddListener(UnlockChallenge);

        IntroTutorialEnableCamSignal.AddListener(ActivateCam);

        // The static Events instance keeps this delegate, so OnRemove must unsubscribe it or the
        // handler would still fire after the mediator is removed.
        Events.Instance.OnGameplayStatusChange += OnGameplayStatusChange;
    }

    public override void OnRemove()
    {
        LoggedInSignal.RemoveListener(OnLoggedIn);
        LoggedOutSignal.RemoveListener(OnLoggedOut);

        CloseSingleplayerGameSignal.RemoveListener(CloseSpGame);
        UnlockedChallenge.RemoveListener(UnlockChallenge);

        IntroTutorialEnableCamSignal.RemoveListener(ActivateCam);

        Events.Instance.OnGameplayStatusChange -= OnGameplayStatusChange;
    }

    private void OnLoggedIn(bool status)
    {
        if (status) {
            // First-login users get the tutorial music and the BgSound flag, and they skip the
            // immediate camera activation below; their camera waits for
            // IntroTutorialEnableCamSignal.
            bool isFirstLoginUser = UserService.CurrentUser.IsFirstLogin();
            if(isFirstLoginUser) {
                MonoSingleton<BgSound>.Instance.PlayTutorialMucke();
                BgSound.IsInIntroTutorial = true;
            }
            
            view.Show();
            AnimationCam.Instance.ReadSavegame();

            if (!isFirstLoginUser)
            {
                ActivateCam();
            }
        } else {
            // A false status only hides the view and leaves the camera's enabled state unchanged.
            view.Hide();
        }
    }

    private void ActivateCam()
    {
        // Enables the camera configuration and then sets the active camera's Animator speed to 0,
        // which freezes its animation on the current frame.
        CamConfig.SetEnable(true);
        CamConfig.GetActive().GetComponent<Animator>().speed = 0;
    }

    private void OnLoggedOut()
    {
        view.Hide();
        CamConfig.SetEnable(false);
    }

    private void CloseSpGame() {
    }

    private void UnlockChallenge(ChallengeConfig obj)
    {
        _allowedToMoveCameraForward = true;
    }

    private void OnGameplayStatusChange(GameplayStatus oldGameplayStatus, GameplayStatus newGameplayStatus)
    {
        // Only true when the game went from Singleplayer to WorldMap and a challenge was unlocked
        // beforehand. The flag is cleared before the coroutine starts, so a later transition
        // without a new unlock does not move the camera again.
        if (CheckSingleplayer2MainMenu(oldGameplayStatus, newGameplayStatus))
        {
            _allowedToMoveCameraForward = false;
            StartCoroutine(Movecam());
        }

        // Leaving the world map for submenus disables the camera, and the reverse transition below
        // enables it again.
        if (oldGameplayStatus == GameplayStatus.WorldMap && newGameplayStatus == GameplayStatus.Submenus)
        {
            CamConfig.SetEnable(false);
        }

        if (oldGameplayStatus == GameplayStatus.Submenus && newGameplayStatus == GameplayStatus.WorldMap)
        {
            CamConfig.SetEnable(true);
        }
    }

    private bool CheckSingleplayer2MainMenu(GameplayStatus oldGameplayStatus, GameplayStatus newGameplayStatus)
    {
        bool checkGameplayStatus = oldGameplayStatus == GameplayStatus.Singleplayer && newGameplayStatus == GameplayStatus.WorldMap;
        bool check = checkGameplayStatus && _allowedToMoveCameraForward;
        return check;
    }

    IEnumerator Movecam()
    {
        // Waits two seconds before touching the camera. ResetStop runs before
        // MoveCameraForwardUntilStop, then the camera moves forward at 0.01 per step.
        yield return new WaitForSeconds(2f);

        const float SOPEED = 1f / 100f;
        CamConfig.GetActive().GetComponent<AnimationCam>().ResetStop();
        CamConfig.GetActive().GetComponent<AnimationCam>().MoveCameraForwardUntilStop(SOPEED);
        yield return 0;
    }
}
