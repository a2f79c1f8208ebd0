/*
 * Chooses and drives the login service. Init adds an AuthFB and an AuthMail, restores the engine
 * whose name was saved under KeyAuthService, then initialises each service, and raises
 * onAllServicesActives once all of them have reported active. Logins, registration and auto-login
 * all end in handlers that make the service the current engine, save it, set UserManager's current
 * user and raise onAuthLogin; failures are only logged. The engine field is the shared state that
 * auto-login, logout, GetUser and IsConnected read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuadaTix.Framework;
using UnityEngine;
using Facebook.Unity;

public class AuthManager : MonoSingleton<AuthManager>
{
    public static string KeyAuthService = "AUTH_SERVICE";

    public event Action onAllServicesActives;
    public event Action onAuthNoLogin;
    public event Action onAuthLogin;
    public event Action onAuthLogout;

    public int RegisterTriedCounter;

    public AuthEngine engine;

    private List<AuthEngine> services = new List<AuthEngine>();
    private readonly List<string> activatedServices = new List<string>();

    /// <summary>
    /// Set by AssociateFacebook and read after the Facebook connection completes.
    /// </summary>
    private bool _doAssociateRequest;
    private long _fbIdBeforeFbLogin;

    public void Init()
    {
        // Services are added before getSavedService runs, because it looks the saved name up in
        // this list.
        services.Add(new AuthFB());
        services.Add(new AuthMail());

        getSavedService();

        foreach (AuthEngine service in services)
        {
            service.onActive += onServiceActive;
            service.init();
        }
    }

    private void onServiceActive(AuthEngine service)
    {
        // A service that reports twice counts once. With two services, the first report makes the
        // count 1 and returns; the second makes it 2 and triggers the event.
        if (activatedServices.Contains(service.serviceName))
        {
            return;
        }

        activatedServices.Add(service.serviceName);

        if (activatedServices.Count != services.Count)
        {
            return;
        }

        TriggerServicesActive();
    }

    public void TriggerServicesActive()
    {
        StartCoroutine(servicesAllActive());
    }

    private IEnumerator servicesAllActive()
    {
        // Yielding 0 makes Unity resume the coroutine on the next frame, so listeners run one
        // frame after the last report instead of inside its callback.
        yield return 0;
        if (onAllServicesActives != null)
        {
            onAllServicesActives();
        }
    }

    /// <summary>
    /// Returns null and raises onAuthNoLogin when auto-login is disabled. With no restored engine,
    /// autoLogin reports REQUEST_FAILED, which also raises onAuthNoLogin. Success arrives as an
    /// error named "none" and raises nothing here.
    /// </summary>
    public TaskAccountLogin tryAutoLogin()
    {
        if (GeneralConfig.DISABLE_AUTO_LOGIN)
        {
            if (onAuthNoLogin != null)
            {
                onAuthNoLogin();
            }

            return null;
        }

        return autoLogin(error =>
            {
                if (error.name == "none")
                {
                    return;
                }

                if (onAuthNoLogin != null)
                {
                    onAuthNoLogin();
                }
            });
    }

    private void getSavedService()
    {
        // engine stays null when auto-login is disabled, when nothing is saved, when the saved
        // value is "NONE", or when no service has that name.
        engine = null;

        if (GeneralConfig.DISABLE_AUTO_LOGIN)
        {
            return;
        }

        if (DataManagement.Instance.CheckItem(KeyAuthService))
        {
            string serviceName = DataManagement.Instance.Get(KeyAuthService).Value;
            if (serviceName == "NONE")
            {
                return;
            }
            engine = this.getService(serviceName);
        }
    }

    public AuthFB getServiceFB()
    {
        return getService("AUTH_FB") as AuthFB;
    }

    public AuthMail getServiceMail()
    {
        return getService("AUTH_MAIL") as AuthMail;
    }

    private AuthEngine getService(string name)
    {
        foreach (AuthEngine engine in services)
        {
            if (engine.serviceName == name)
            {
                return engine;
            }
        }

        return null;
    }

    /// <summary>
    /// Saves the service name so the next Init restores it. save=false skips saveLogin(); Register
    /// then calls the email and password overload itself.
    /// </summary>
    private void setEngine(AuthEngine service, bool save = true)
    {
        engine = service;
        DataManagement.Instance.Set(KeyAuthService, engine.serviceName);
        if (save)
        {
            engine.saveLogin();
        }
    }

    public bool IsFbLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    public Dictionary<string, string> GetConnexionDefaultUpdateData()
    {
        return new Dictionary<string, string>();
    }

    public TaskAccountLogin LoginFacebook()
    {
        var dictArgs = new Dictionary<string, object>();
        dictArgs.Add("data", GetConnexionDefaultUpdateData());
        var loginArgs = new DataObject(dictArgs);

        return login(getServiceFB(), loginArgs);
    }

    public TaskAccountLogin LoginMail(string email, string password)
    {
        var dictArgs = new Dictionary<string, object>()
        {
            {"email", email.ToLower()},
            {"password", password},
            {"data", GetConnexionDefaultUpdateData()}
        };

        var loginArgs = new DataObject(dictArgs);

        return login(getServiceMail(), loginArgs);
    }

    /// <summary>
    /// Starts the login, then hooks service.taskLogin. On success the service becomes the saved
    /// engine; unless refreshToken is true, it also sets the current user and raises onAuthLogin,
    /// so a token refresh re-saves without announcing a login.
    /// </summary>
    private TaskAccountLogin login(AuthEngine service, DataObject args, bool refreshToken = false)
    {
        service.login(args);
        service.taskLogin.onTaskSucceeded += sender =>
        {
            MonoBehaviour.print("service succeeded");
            setEngine(service);
            if (!refreshToken && onAuthLogin != null)
            {
                UserManager.Instance.setCurrentUser(this.engine.taskLogin.request.user);
                onAuthLogin();
            }
        };

        service.taskLogin.onTaskFailed += (sender, error) => Debug.Log(error.getMessage());
        return service.taskLogin;
    }

    /// <summary>
    /// Executes at once. On success the mail service becomes engine, the credentials in data are
    /// saved, and the creation task is stored as engine.taskLogin so that GetUser and this handler
    /// read the new user from it. data needs "email" and "password" keys, or the success handler
    /// throws KeyNotFoundException.
    /// </summary>
    public TaskAccountCreateEmail Register(Dictionary<string, string> data, bool silent = false)
    {
        TaskAccountCreateEmail task = new TaskAccountCreateEmail(data);
        task.onTaskSucceeded += sender =>
            {
                Print.Log("Register Successful", Color.green);
                setEngine(getServiceMail(), false);
                this.engine.saveLogin(data["email"], data["password"]);
                engine.taskLogin = task;
                engine.taskLogin.request = task.request;
                if (onAuthLogin != null)
                {
                    UserManager.Instance.setCurrentUser(this.engine.taskLogin.request.user);
                    onAuthLogin();
                }
            };
        
        task.onTaskFailed += (sender, error) => Debug.Log(error.getMessage());
        if (silent)
            task.Silent = true;
        task.execute();
        return task;
    }
    

    /// <summary>
    /// Replaces UserManager's current user with a default User before the request runs, and sends
    /// that user's starting state as data[...] fields. Email and nickname are lower-cased; the
    /// password is not.
    /// </summary>
    public TaskAccountCreateEmail RegisterUser(string email, string password, string nickname, bool silent)
    {
        var data = new Dictionary<string, string>() {
            {"email", email.ToLower()},
            {"password", password},
            {"nickname", nickname.ToLower()},
        };

        var user = new User();
        UserManager.Instance.currentUser = user;
        user.SetDefaultValues();
        user.profile.Init(user);

        data.Add("data[profile/currentBanner]", user.profile.Banner.Get());
        data.Add("data[profile/level]", user.profile.GetLevel().ToString());
        data.Add("data[challenges]", user.challenges.ToJson());
        data.Add("data[currencies]", user.currency.ToJson());
        data.Add("data[profile/unlockedBanner]", user.profile.Banner.GetUnlockedJson());
        data.Add("data[profile/unlockedPhoto]", user.profile.Photo.GetUnlockedJson());
        data.Add("data[profile/highestSetting]", user.profile.HighestSetting.ToString());
        data.Add("data[profile/language]", LanguageManager.Instance.getCurrentDataLanguage().getLanguageCode());
        data.Add("data[profile/maxSlot]", Config.Instance.DefaultMaxSlots.ToString());

        return Register(data, silent);
    }

    public TaskPwRecovery RecoverPw(string email)
    {
        var task = new TaskPwRecovery(email);
        task.execute();
        return task;
    }

    /// <summary>
    /// Silent registration with generated values: if GetRandom returned 42, the nickname would be
    /// user42 and the password 42. Config.KeyIsRegistered is stored as false first.
    /// </summary>
    public void RegisterRandom()
    {
        RegisterTriedCounter++;
        string email = GetRandom() + "@nologin.com";
        string password = "" + GetRandom();
        string nickname = "user" + GetRandom();

        DataManagement.Instance.Set(Config.KeyIsRegistered, false);

        RegisterUser(email, password, nickname, true);
    }

    private int GetRandom()
    {
        return RandomGenerator.Instance.GenerateRandomSeed();
    }

    public void refreshToken(Action<Error> callback)
    {
        autoLogin(callback, true);
    }

    /// <summary>
    /// With no engine, reports REQUEST_FAILED through callback and returns null. Otherwise logs in
    /// with the engine's auto-login arguments plus the empty "data" entry, mapping success to
    /// Error("none") and passing failures through.
    /// </summary>
    private TaskAccountLogin autoLogin(Action<Error> callback, bool refreshToken = false)
    {
        if (engine == null)
        {
            callback(new Error("REQUEST_FAILED"));
            return null;
        }

        var args = engine.getAutoLoginArgs();
        args.data.Add("data", GetConnexionDefaultUpdateData());
        TaskAccountLogin task = login(engine, args, refreshToken);
        task.onTaskSucceeded += sender => callback(new Error("none"));
        task.onTaskFailed += (sender, error) => callback(error);
        return task;
    }

    /// <summary>
    /// Needs a non-null engine. The engine and its saved name are left as they are; RequestManager
    /// clears its current game on onAuthLogout.
    /// </summary>
    public void Logout()
    {
        this.engine.logout();
        if (onAuthLogout != null)
        {
            onAuthLogout();
        }
    }

    /// <summary>
    /// Never returns null. It gives an empty User when there is no engine, else UserManager's
    /// current user, else the engine task's user when engine.getUser() exists, else an empty User.
    /// </summary>
    public User GetUser()
    {
        if (engine == null)
        {
            return new User();
        }

        if (UserManager.Instance.currentUser != null)
        {
            return UserManager.Instance.currentUser;
        }

        if (engine.getUser().exist())
            return engine.taskLogin.request.user;

        return new User();
    }

    public bool IsConnected()
    {
        if (engine != null && engine.getUser().exist())
            return true;
        return false;
    }

    /// <summary>
    /// Unity passes false on resume; only resume is forwarded to every service.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            return;
        }

        foreach (AuthEngine service in services)
        {
            service.onAppResume();
        }
    }

    /// <summary>
    /// An ID of 0 aborts; the default -1 keeps the ID stored by an earlier call; any other value is
    /// stored. For example, after AssociateFacebook(5), a call with -1 still holds 5, so no
    /// association request is sent.
    /// </summary>
    public void AssociateFacebook(long facebookIDBeforeLogin = -1L, bool doAssociateRequest = true)
    {
        if (facebookIDBeforeLogin == 0L)
        {
            return;
        }

        if (facebookIDBeforeLogin != -1L)
        {
            _fbIdBeforeFbLogin = facebookIDBeforeLogin;
        }

        _doAssociateRequest = doAssociateRequest;

        var service = getServiceFB();
        service.init();
        service.connectService(FbLoginCallback);
    }

    private void FbLoginCallback(Error error)
    {
        if (error.name == "none")
        {
            if (_doAssociateRequest)
            {
                FbLoginForAssociateSuccessful();
            }
        }
        else
        {
            ServerInfoView.Instance.showError(error, new List<ServerInfoBehaviour> {new ServerInfoBehaviourOk()});
        }
    }

    private void FbLoginForAssociateSuccessful()
    {
        // Sends only while the stored pre-login ID is 0, its default.
        if (_fbIdBeforeFbLogin != 0)
        {
            return;
        }
        
        var dataParams = new Dictionary<string, string> ();

        User user = GetUser();
        // Unlocks the facebook avatar and sends the new unlock list, the user's Facebook ID and
        // the current SDK access token.
        user.profile.Avatar.AddUnlocked("facebook", true);
        dataParams.Add("data[profile/unlockedAvatar]", user.profile.Avatar.GetUnlockedJson());
        dataParams.Add("data[facebook_id]", user.GetFacebookIdAsString());

        var accessToken = AccessToken.CurrentAccessToken.TokenString;

        var request = new TaskAccountsLoginAssociateFB(accessToken, dataParams);
        request.execute();
    }

    public void InviteFriends()
    {
        AuthFB service = getServiceFB();
        service.InviteFriends();
    }
}
