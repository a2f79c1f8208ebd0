/*
 * Connects the login events of the AuthManager singleton to the app's injected signals, and passes
 * each IAuthService call straight to AuthManager, returning its task objects unchanged. The
 * constructor subscribes three handlers. On a successful login, OnLogin applies the profile's
 * language and unlocks the first challenge of each setting the profile has already reached. It may
 * also mark every tutorial as finished. It then dispatches the logged-in, success and notification
 * signals in that order. ResetTutorials and SetTutorialsFinished work on the same list of
 * DataManagement keys.
 */
using UnityEngine;
using System.Collections.Generic;
using QuadaTix.Framework;

public class AuthService : IAuthService
{
    #region Injections

    [Inject]
    public IUserService UserService { get; set; }

    [Inject]
    public LoggedInSignal LoggedInSignal { get; set; }

    [Inject]
    public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }

    [Inject]
    public LoginFailedSignal LoginFailedSignal { get; set; }

    [Inject]
    public LoggedOutSignal LoggedOutSignal { get; set; }

    [Inject]
    public DoNotificationsSignal DoNotificationsSignal { get; set; }

    #endregion

    /// <summary>
    /// Subscribing in the constructor attaches the handlers before Init or any login call can raise
    /// an event. Each instance adds its own handlers, so two instances would dispatch every signal
    /// twice.
    /// </summary>
    public AuthService()
    {
        SignIn();
    }

    private void OnDestroy()
    {
        SignOut();
    }

    #region Events

    private void SignIn()
    {
        MonoSingleton<AuthManager>.Instance.onAuthLogin += OnLogin;
        MonoSingleton<AuthManager>.Instance.onAuthNoLogin += OnNoLogin;
        MonoSingleton<AuthManager>.Instance.onAuthLogout += OnLogout;
    }

    /// <summary>
    /// Removes exactly the three handlers that SignIn added. Removing a handler that was never
    /// added has no effect on a C# event.
    /// </summary>
    private void SignOut()
    {
        MonoSingleton<AuthManager>.Instance.onAuthLogin -= OnLogin;
        MonoSingleton<AuthManager>.Instance.onAuthNoLogin -= OnNoLogin;
        MonoSingleton<AuthManager>.Instance.onAuthLogout -= OnLogout;
    }

    /// <summary>
    /// On success log in
    /// </summary>
    private void OnLogin()
    {
        //Unlock settings!
        User user = MonoSingleton<UserManager>.Instance.currentUser;
        // The profile's language applies from the login on.
        MonoSingleton<LanguageManager>.Instance.loadLanguage(user.profile.GetLanguage());
        // Entry i of Settings describes setting i + 1, which matches how UnlockSettingCommand
        // reads Settings[settingId - 1].
        var settings = MonoSingleton<Config>.Instance.Settings;

        // Starting at i = 1 means the first entry, setting 1, is never checked here.
        for (int i = 1; i < settings.Count; i++) {
            var settingId = i + 1;
            var entry = settings[i];
            var challengeConfig = entry.FirstChallengePoint.ChallengeConfig;
            var challengeId = challengeConfig.ChallengeID;

            // Unlocks only settings the profile has reached and that are still locked. Example:
            // with HighestSetting 3, i = 2 gives settingId 3, and that setting's first challenge
            // is unlocked if it is still locked; i = 3 gives 4 > 3, which is skipped.
            var unlockSetting = settingId <= user.profile.HighestSetting && !user.challenges.IsUnlocked(challengeId);
            if (unlockSetting){
                Debug.Log("unlock");
                user.challenges.Unlock(challengeId);
            }
        }


        // When in connect & login screen and have already played tutorials, finish them all
        if (Singleton<LayerManager>.Instance.GetAction(Layer.ConnectLogin) == UIAction.Show && !MonoSingleton<UserManager>.Instance.currentUser.challenges.IsDefaultData()) {
            // Runs only while the connect/login layer is shown and the user's challenge data is
            // not the default data.
            SetTutorialsFinished();
        }

        // These run after the unlock loop, so listeners already see the unlocked challenges.
        LoggedInSignal.Dispatch(true);
        LoginSuccessfulSignal.Dispatch();

        DoNotificationsSignal.Dispatch();
    }

    /// <summary>
    /// Reports the login failure twice: LoggedInSignal is dispatched with false, then
    /// LoginFailedSignal.
    /// </summary>
    private void OnNoLogin()
    {
        Print.Log("OnNoLogin", Color.red);
        LoggedInSignal.Dispatch(false);
        LoginFailedSignal.Dispatch();
    }

    /// <summary>
    /// Only dispatches LoggedOutSignal; this handler clears no user or tutorial data.
    /// </summary>
    private void OnLogout()
    {
        Print.Log("OnLogout", Color.red);

        LoggedOutSignal.Dispatch();
    }

    #endregion

    #region Implementation of IAuthService

    public void Init()
    {
        MonoSingleton<AuthManager>.Instance.Init();
    }

    public TaskAccountLogin TryAutoLogin()
    {
        return MonoSingleton<AuthManager>.Instance.tryAutoLogin();
    }

    public TaskAccountLogin LoginFacebook()
    {
        return MonoSingleton<AuthManager>.Instance.LoginFacebook();
    }

    public void AssociateFacebook(long facebookIDBeforeLogin, bool doAssociateRequest)
    {
        MonoSingleton<AuthManager>.Instance.AssociateFacebook(facebookIDBeforeLogin, doAssociateRequest);
    }

    public TaskAccountLogin LoginMail(string email, string password)
    {
        return MonoSingleton<AuthManager>.Instance.LoginMail(email, password);
    }

    /// <summary>
    /// The silent flag defaults to false here and is passed to AuthManager.Register unchanged.
    /// </summary>
    public TaskAccountCreateEmail Register(Dictionary<string, string> data, bool silent = false)
    {
        return MonoSingleton<AuthManager>.Instance.Register(data, silent);
    }

    public TaskPwRecovery RecoveryPw(string email)
    {
        return MonoSingleton<AuthManager>.Instance.RecoverPw(email);
    }

    public void Logout()
    {
        MonoSingleton<AuthManager>.Instance.Logout();
    }

    #endregion

    /// <summary>
    /// Reset and finish tutorials
    /// </summary>
    public void ResetTutorials()
    {
        // Removes the same keys that SetTutorialsFinished writes. A tutorial key added to one list
        // should also be added to the other.
        Singleton<DataManagement>.Instance.Remove(Config.DatakeyAnimCamPos);
        Singleton<DataManagement>.Instance.Remove(Config.DatakeyAnimCamIndex);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorial5050Joker);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialTimeJoker);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialChallenge01);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialStartChallenge02);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialNameInput);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialProfileSelection);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialWonNormal);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialWonPerfect);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialLost);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialNoEnergy);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialClearChallenge);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialPhotoAlbums);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialKnowledgePass);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialCustomizing);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialPhotos);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialPhotoShare);
        Singleton<DataManagement>.Instance.Remove(Config.KeyTutorialLifelines);
    }

    /// <summary>
    /// Set all tutorials to finished
    /// </summary>
    public void SetTutorialsFinished()
    {
        // The two camera keys are set to 0, and every tutorial key is set to 1.
        Singleton<DataManagement>.Instance.Set(Config.DatakeyAnimCamPos, 0);
        Singleton<DataManagement>.Instance.Set(Config.DatakeyAnimCamIndex, 0);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorial5050Joker, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialTimeJoker, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialChallenge01, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialStartChallenge02, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialNameInput, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialProfileSelection, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialWonNormal, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialWonPerfect, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialLost, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialNoEnergy, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialClearChallenge, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialPhotoAlbums, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialKnowledgePass, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialCustomizing, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialPhotos, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialPhotoShare, 1);
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialLifelines, 1);
    }
}
