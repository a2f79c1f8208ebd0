/*
 * Drives the settings screen by turning view button signals into calls. Game-service buttons go to
 * AchievementLibrary, logout to UIManager or LogoutSignal, purchase restore to InAppManager, and
 * push buttons to ServerPush. The services and push toggles are refreshed when the settings open,
 * when the services engine reports ready, and after login or a ReloadPushStatusSignal. The
 * onEngineReady subscription follows Unity's Start and OnDestroy, while signal listeners follow
 * OnRegister and OnRemove.
 */
using System;
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class SettingsMediator : Mediator
{
    [Inject] public SettingsView view { get; set; }

    [Inject] public ICurrentUserModel User { get; set; }

    [Inject] public LogoutSignal LogoutSignal { get; set; }

    [Inject] public LoggedOutSignal LoggedOutSignal { get; set; }
    
    [Inject] public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }
    
    [Inject] public OpenSettingsSignal OpenSettingsSignal { get; set; }

    [Inject] public ReloadPushStatusSignal ReloadPushStatusSignal { get; set; }
    
    [Inject] public OpenAccountManagement OpenAccountManagement { get; set; }

    private void Start()
    {
        AchievementLibrary.Instance.onEngineReady += OnServicesLoginSuccessful;
    }

    private void OnDestroy()
    {
        // Any exception raised while unsubscribing is swallowed, so destruction carries on.
        try
        {
            AchievementLibrary.Instance.onEngineReady -= OnServicesLoginSuccessful;
        }
        catch (Exception)
        {
        }
    }

    private void OnServicesLoginSuccessful()
    {
        view.SetServicesLoggedIn(true);
    }
    
    public override void OnRegister()
    {
        view.LogoutClickSignal.AddListener(OnLogoutClicked);
        view.OnClickShowLeaderboard.AddListener(OnClickShowLeaderboard);
        view.OnClickShowAchievements.AddListener(OnClickShowAchievements);
        view.OnClickServicesLogin.AddListener(OnClickServicesLogin);
        view.OnClickServicesLogout.AddListener(OnClickServicesLogout);
        view.OnClickRestorePurchases.AddListener(OnClickRestorePurchases);
        view.OnClickAccountManagement.AddListener(ClickAccountManagement);
        view.OnClickPushLogout.AddListener(OnPushLogout);
        view.OnClickPushLogin.AddListener(OnPushLogin);

        LoggedOutSignal.AddListener(OnLoggedOut);
        OpenSettingsSignal.AddListener(OnOpenSettings);
        LoginSuccessfulSignal.AddListener(OnLoggedIn);
        ReloadPushStatusSignal.AddListener(ReloadPushStatus);
    }

    public override void OnRemove()
    {
        view.LogoutClickSignal.RemoveListener(OnLogoutClicked);
        view.OnClickShowLeaderboard.RemoveListener(OnClickShowLeaderboard);
        view.OnClickShowAchievements.RemoveListener(OnClickShowAchievements);
        view.OnClickServicesLogin.RemoveListener(OnClickServicesLogin);
        view.OnClickServicesLogout.RemoveListener(OnClickServicesLogout);
        view.OnClickRestorePurchases.RemoveListener(OnClickRestorePurchases);
        view.OnClickAccountManagement.RemoveListener(ClickAccountManagement);
        view.OnClickPushLogout.RemoveListener(OnPushLogout);
        view.OnClickPushLogin.RemoveListener(OnPushLogin);
        
        LoggedOutSignal.RemoveListener(OnLoggedOut);
        OpenSettingsSignal.RemoveListener(OnOpenSettings);
        LoginSuccessfulSignal.RemoveListener(OnLoggedIn);
        ReloadPushStatusSignal.RemoveListener(ReloadPushStatus);
    }
    
    private void ClickAccountManagement()
    {
        OpenAccountManagement.Dispatch();
    }
    
    /// <summary>
    /// An unregistered account is not logged out directly; the LogoutInfo layer is shown instead.
    /// LogoutSignal is dispatched only when the stored KeyIsRegistered flag is true.
    /// </summary>
    private void OnLogoutClicked()
    {
        print("is registered: " + Singleton<DataManagement>.Instance.Get(Config.KeyIsRegistered).Bool);
        if (Singleton<DataManagement>.Instance.Get(Config.KeyIsRegistered).Bool == false)
        {
            MonoSingleton<UIManager>.Instance.Switch(Layer.LogoutInfo, UIAction.Show, 0);
        }
        else
        {
            LogoutSignal.Dispatch();
        }
    }

    private void OnClickShowLeaderboard()
    {
        AchievementLibrary.Instance.ShowLeaderboardUi();
    }

    private void OnClickShowAchievements()
    {
        AchievementLibrary.Instance.ShowAchievementUi();
    }

    private void OnLoggedOut()
    {
        view.Hide();
    }

    private void OnOpenSettings()
    {
        bool serviceLoggedIn = AchievementLibrary.Instance.Engine.isSignedIn();
        view.SetServicesLoggedIn(serviceLoggedIn);
    }

    /// <summary>
    /// Sign-in is skipped when already signed in. The view is not changed here;
    /// OnServicesLoginSuccessful sets it when onEngineReady fires.
    /// </summary>
    private void OnClickServicesLogin()
    {
        if (AchievementLibrary.Instance.Engine.isSignedIn())
        {
            return;
        }

        AchievementLibrary.Instance.SignIn();
    }

    /// <summary>
    /// The view switches to logged-out before the check, so it shows logged-out even when no
    /// session was open. signOut runs only for an active session.
    /// </summary>
    private void OnClickServicesLogout()
    {
        view.SetServicesLoggedIn(false);
        if (!AchievementLibrary.Instance.Engine.isSignedIn())
        {
            return;
        }
        
        AchievementLibrary.Instance.Engine.signOut();
    }

    private void OnClickRestorePurchases()
    {
        MonoSingleton<InAppManager>.Instance.restore();
    }

    private void OnPushLogout()
    {
        MonoSingleton<ServerPush>.Instance.SignOut();
        view.SetPushActive(false);
    }

    /// <summary>
    /// The toggle is set to on right after the push id send is attempted, without waiting for its
    /// result. ReloadPushStatus later derives it from the stored id.
    /// </summary>
    private void OnPushLogin()
    {
        MonoSingleton<ServerPush>.Instance.TrySendPushId();
        view.SetPushActive(true);
    }

    private void OnLoggedIn()
    {
        ReloadPushStatus();
    }

    /// <summary>
    /// Push counts as active when the current user's push id is neither null nor empty. This
    /// requires UserManager to have a current user.
    /// </summary>
    private void ReloadPushStatus()
    {
        string pushId = MonoSingleton<UserManager>.Instance.currentUser.push.getPushId();
        bool isRegisteredForPush = !string.IsNullOrEmpty(pushId);
        view.SetPushActive(isRegisteredForPush);
    }
}
