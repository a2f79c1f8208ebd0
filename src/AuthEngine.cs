/*
 * Defines a base authentication engine and two variants, one for Facebook and one for email and
 * password, that share one lifecycle. init marks initialization as in progress and finishes
 * through onInitComplete, which raises onActive. connectService stores a callback and reports
 * through executeCallbackServiceConnected, which starts the friend engine's fetch only when the
 * error name is "none". login builds a TaskAccountLogin, wires it back to this engine and executes
 * it, and getUser reads the user from that task's request. The Facebook engine reads its state
 * from the Facebook SDK and retries its profile query, while the mail engine finishes init and
 * connection at once and stores credentials through DataManagement.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using QuadaTix.Framework;
using UnityEngine;

//See AuthManager.cs for details
public class AuthEngine
{
    /// <summary>
    /// Each subclass sets this to its NAME constant in its constructor.
    /// </summary>
    public string serviceName;
    /// <summary>
    /// Subclass init creates this. executeCallbackServiceConnected calls its init on a "none"
    /// result, so it must be set before a successful connection is reported.
    /// </summary>
    public AuthFriendEngine friendEngine;

    /// <summary>
    /// isInitializing blocks a second init until onInitComplete clears it, and initCompleted backs
    /// the base isInitialized.
    /// </summary>
    protected bool isInitializing;
    protected bool initCompleted;
    /// <summary>
    /// Only the base isLoggedIn reads this, and the Facebook engine overrides that check with the
    /// SDK session state.
    /// </summary>
    protected bool loginCompleted;
    /// <summary>
    /// The base getCognitoToken returns this value, which stays empty until something assigns it.
    /// </summary>
    protected string accessToken = string.Empty;
    
    /// <summary>
    /// The Facebook engine replaces data.data with the Graph "me" response, and UserFriendManager
    /// reads "first_name" from it.
    /// </summary>
    public DataObject data = new DataObject();
    /// <summary>
    /// Holds the most recent login task and is replaced by each login; getUser and the mail
    /// engine's saveLogin read from it.
    /// </summary>
    public TaskAccountLogin taskLogin;

    /// <summary>
    /// Stored by connectService and invoked when the connection attempt resolves, which for
    /// Facebook happens later in an SDK callback.
    /// </summary>
    protected Action<Error> callbackServiceConnected;

    public AuthEngine()
    {
    }

    /// <summary>
    /// Returns false while an earlier init is still running, so overrides can stop. Otherwise it
    /// marks init as in progress and resets initCompleted. Overrides must call this first and
    /// finish through onInitComplete.
    /// </summary>
    public virtual bool init()
    {
        if (isInitializing)
            return false;
        
        isInitializing = true;
        initCompleted = false;

        return true;
    }

    /// <summary>
    /// Clears the in-progress flag before raising onActive, so handlers find the base isInitialized
    /// already true and a new init would be accepted.
    /// </summary>
    protected virtual void onInitComplete()
    {
        isInitializing = false;
        initCompleted = true;
        
        if (onActive != null)
            onActive(this);
    }

    /// <summary>
    /// Clears the previous task's event handlers so old subscribers do not fire again; subclasses
    /// then create and run their own task.
    /// </summary>
    public virtual void login(DataObject args)
    {
        if (taskLogin != null)
            taskLogin.resetEvents();
    }

    public virtual void logout()
    {
        // Storing "NONE" under the service key records that no auth service is selected. Overrides
        // call this before their own sign-out.
        Singleton<DataManagement>.Instance.Set(AuthManager.KeyAuthService, "NONE");
    }

    /// <summary>
    /// The callback is stored before the check so the NOT_INITIALISED error reaches it. The method
    /// returns false in that case so overrides stop, and true otherwise so they carry on
    /// connecting.
    /// </summary>
    public virtual  bool connectService(Action<Error> callback)
    {
        callbackServiceConnected = callback;
        
        if (!isInitialized())
        {
            callbackServiceConnected(new ErrorAuth("NOT_INITIALISED"));
            return false;
        }

        return true;
    }

    /// <summary>
    /// An error named "none" means success, and only then is the friend engine started, after the
    /// caller's callback has run.
    /// </summary>
    protected void executeCallbackServiceConnected(Error error)
    {
        if (callbackServiceConnected != null)
            callbackServiceConnected(error);
        
        if(error.name == "none")
            friendEngine.init();
    }

    public virtual  void saveLogin()
    {
    }

    public virtual void saveLogin(string email, string password)
    {
    }

    /// <summary>
    /// The base returns an empty DataObject, and the mail engine adds the stored email and password
    /// to it.
    /// </summary>
    public virtual DataObject getAutoLoginArgs()
    {
        return new DataObject();
    }
    public virtual void onAppResume()
    {
    }

    public virtual bool isInitialized()
    {
        return initCompleted;
    }

    public virtual bool isLoggedIn()
    {
        return loginCompleted;
    }

    public virtual string getCognitoProvider()
    {
        return string.Empty;
    }
    
    /// <summary>
    /// The default token comes from CognitoManager, not from accessToken; getCognitoToken returns
    /// accessToken instead.
    /// </summary>
    public virtual string getToken()
    {
        return MonoSingleton<CognitoManager>.Instance.AccessToken;
    }

    public virtual string getCognitoToken()
    {
        return accessToken;
    }

    /// <summary>
    /// Raised from onInitComplete with the engine that has just finished initializing.
    /// </summary>
    public event Action<AuthEngine> onActive;

    /// <summary>
    /// Falls back to a new empty User when there is no task, no request or no request user, so this
    /// method does not return null.
    /// </summary>
    public User getUser()
    {
        if (taskLogin == null) return new User();
        if (taskLogin.request == null) return new User();
        if (taskLogin.request.user == null) return new User();
        
        return taskLogin.request.user;
    }

    public virtual void InviteFriends()
    {
    }
}

public class AuthFB : AuthEngine
{
    public const string NAME = "AUTH_FB";

    /// <summary>
    /// Counts Graph "me" requests within one connectService attempt. connectService resets it and
    /// each request adds one, so the limit in callbackFBInfos allows 3 requests: counts 1 and 2
    /// retry on error, and at 3 the attempt fails with "ERROR".
    /// </summary>
    private int nbReTryGetPrimaryInfo = 0;

    public AuthFB()
    {
        serviceName = AuthFB.NAME;
    }

    /// <summary>
    /// If the SDK is not initialized, FB.Init calls onInitComplete when it finishes. If it is
    /// already initialized, only ActivateApp runs here.
    /// </summary>
    public override bool init()
    {
        if (!base.init())
            return false;

        // Each accepted init creates a fresh AuthFriendFB.
        friendEngine = new AuthFriendFB();
        
        
        if (!Facebook.Unity.FB.IsInitialized)
            Facebook.Unity.FB.Init(onInitComplete,onHideUnity);
        else
            Facebook.Unity.FB.ActivateApp();
        
        return true;
    }
    
    /// <summary>
    /// A failed SDK init is only logged. base.onInitComplete still runs, so onActive fires either
    /// way, while isInitialized, which reads the SDK flag, stays false after a failure.
    /// </summary>
    protected override void onInitComplete() 
    {
        if (Facebook.Unity.FB.IsInitialized)
            Facebook.Unity.FB.ActivateApp();
        else
            Debug.Log("Failed to Initialize the Facebook SDK");
        
        base.onInitComplete();
    }
    
    /// <summary>
    /// Passed to FB.Init. A timeScale of 0 freezes time-scaled gameplay while the SDK covers the
    /// game, and 1 restores normal speed.
    /// </summary>
    private void onHideUnity(bool isGameShown) 
    {
        if (!isGameShown) {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        } else {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// The task comes from UserManager.LoginFacebook with its success handlers already attached.
    /// base.login runs first, so it clears the previous task's events and not these.
    /// </summary>
    public override void login(DataObject args)
    {
        base.login(args);        

        taskLogin = MonoSingleton<UserManager>.Instance.LoginFacebook();
        // service and args are set before execute so they are in place when the task starts.
        taskLogin.service = this;
        taskLogin.args = args;
        taskLogin.execute();
    }

    public override void logout()
    {
        base.logout();

        Facebook.Unity.FB.LogOut();
    }

    /// <summary>
    /// Resets the retry count first. If base fails, NOT_INITIALISED has already been reported. An
    /// existing session skips the login dialog and goes straight to the profile fetch. Otherwise
    /// the SDK asks for public_profile and user_friends and answers in callbackFBLogin.
    /// </summary>
    public override bool connectService(Action<Error> callback)
    {
        nbReTryGetPrimaryInfo = 0;
        
        if (!base.connectService(callback))
            return false;

        if (isLoggedIn())
        {
            // Passing null works because callbackFBLogin checks isLoggedIn before it looks at the
            // result.
            callbackFBLogin(null);
            return true;
        }

        var perms = new List<string>(){"public_profile","user_friends"};
        Facebook.Unity.FB.LogInWithReadPermissions(perms, callbackFBLogin);
        
        return true;
    }

    /// <summary>
    /// Decides from the SDK session, not from the result. If logged in, it fetches the profile; a
    /// result with an error reports "ERROR"; anything else, including null, reports "CANCEL".
    /// </summary>
    private void callbackFBLogin (Facebook.Unity.ILoginResult result) 
    {
        if (isLoggedIn())
            getFBPrimaryInfo();
        else if(result != null && !string.IsNullOrEmpty(result.Error))
            executeCallbackServiceConnected(new ErrorFB("ERROR"));
        else
            executeCallbackServiceConnected(new ErrorFB("CANCEL"));
    }
    
    /// <summary>
    /// Repeats the init check because callbackFBInfos re-enters this method on retries. The counter
    /// is raised before each request.
    /// </summary>
    private void getFBPrimaryInfo()
    {
        if (!isInitialized())
        {
            executeCallbackServiceConnected(new ErrorFB("NOT_INITIALISED"));
            return;
        }
        
        nbReTryGetPrimaryInfo++;

        // Requests the current user's id and basic profile fields from the Graph API;
        // callbackFBInfos receives the answer.
        FB.API("me?fields=id,age_range,email,name,first_name,last_name,gender,languages", HttpMethod.GET, callbackFBInfos, null);
    }

    /// <summary>
    /// On error it retries until three requests have been made, then reports "ERROR". On success
    /// the parsed dictionary replaces data.data, and the current user's Facebook id is set from
    /// "id" when a user exists. The caller is then notified with "none", which also starts the
    /// friend fetch, and the user's own picture load begins.
    /// </summary>
    private void callbackFBInfos(Facebook.Unity.IGraphResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Getting Fb/Me Profile-Infos failed hard");
            Debug.Log(result.Error);
            if (nbReTryGetPrimaryInfo < 3)
                getFBPrimaryInfo();
            else
                executeCallbackServiceConnected(new ErrorFB("ERROR"));
        }
        else
        {
            var resultDic = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
            data.data = resultDic;
            if (UserManager.Instance.currentUser != null)  UserManager.Instance.currentUser.SetFacebookId(data.data["id"].ToString());
            executeCallbackServiceConnected(new ErrorFB("none"));

            // Turns the parsed "id" into the long key UserFriendManager uses, for example "12345"
            // becomes 12345.
            var fbUserId = System.Convert.ToInt64(data.data["id"]);
            UserFriendManager.Instance.LoadPicture(fbUserId);
        }
    }
    
    /// <summary>
    /// On resume, a ready SDK only logs the app activation. Otherwise init is tried again, and
    /// base.init rejects it while an earlier init is still marked in progress.
    /// </summary>
    public override void onAppResume()
    {
        if(Facebook.Unity.FB.IsInitialized)
            Facebook.Unity.FB.ActivateApp();
        else
            init();
    }
    
    /// <summary>
    /// Facebook login keeps no credentials, so saving clears any stored email and password instead.
    /// </summary>
    public override void saveLogin()
    {
        Singleton<DataManagement>.Instance.Remove(Config.KeyLoginEmail);
        Singleton<DataManagement>.Instance.Remove(Config.KeyLoginPassword);
    }

    /// <summary>
    /// Both this and isLoggedIn read SDK state, so this engine does not use initCompleted or
    /// loginCompleted.
    /// </summary>
    public override bool isInitialized()
    {
        return Facebook.Unity.FB.IsInitialized;
    }

    public override bool isLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    public override string getCognitoProvider()
    {
        return GeneralConfig.COGNITO_PROVIDER_FACEBOOK;
    }
    
    public override string getCognitoToken()
    {
        return Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;
    }
    
    /// <summary>
    /// Sends an app request with the product name as its message. The remaining arguments are null
    /// or empty, and AppRequestCallback ignores the result.
    /// </summary>
    public override void InviteFriends()
    {
        var appName = Application.productName;
        FB.AppRequest(appName,null,null,null,null,string.Empty,string.Empty,AppRequestCallback);
    }

    void AppRequestCallback(Facebook.Unity.IAppRequestResult result) 
    { 
    }
}

public class AuthMail : AuthEngine
{
    public const string NAME = "AUTH_MAIL";

    public AuthMail()
    {
        serviceName = AuthMail.NAME;
    }

    /// <summary>
    /// There is no SDK to wait for, so init finishes at once through onInitComplete, and onActive
    /// fires before init returns.
    /// </summary>
    public override bool init()
    {
        if (!base.init())
            return false;

        friendEngine = new AuthFriendFB();
        
        
        onInitComplete();
        
        return true;
    }

    /// <summary>
    /// Builds a fresh TaskAccountLoginMail. On success, CheckUsingFbAndInit passes the logged-in
    /// user's Facebook id to AuthManager.
    /// </summary>
    public override void login(DataObject args)
    {
        base.login(args);

        taskLogin = new TaskAccountLoginMail();
        taskLogin.service = this;
        taskLogin.args = args;
        taskLogin.onTaskSucceeded += (Task sender) =>
        {
            CheckUsingFbAndInit();
        };
        taskLogin.execute();
    }

    /// <summary>
    /// Reads the user from the task that has just succeeded, so taskLogin.request.user must be
    /// filled by then.
    /// </summary>
    private void CheckUsingFbAndInit()
    {
        AuthManager.Instance.AssociateFacebook(taskLogin.request.user.GetFacebookId(), false);
    }

    /// <summary>
    /// Once initialized, the connection succeeds at once with "none", which also starts the friend
    /// engine's fetch.
    /// </summary>
    public override bool connectService(Action<Error> callback)
    {
        if (!base.connectService(callback))
            return false;
        
        executeCallbackServiceConnected(new Error("none"));
        return true;
    }

    /// <summary>
    /// Passing null for both makes the two-argument overload take the values from the last login
    /// task's args.
    /// </summary>
    public override void saveLogin()
    {
        saveLogin(null, null);
    }
    
    /// <summary>
    /// A null argument is replaced by the matching "email" or "password" entry of the last login's
    /// args. Both values are then written to DataManagement, where getAutoLoginArgs reads them
    /// back.
    /// </summary>
    public override void saveLogin(string email = null, string pw = null)
    {
        if (email == null)
            email = taskLogin.args.getString("email");
        if (pw == null)
            pw = taskLogin.args.getString("password");

        Singleton<DataManagement>.Instance.Set(Config.KeyLoginEmail, email);
        Singleton<DataManagement>.Instance.Set(Config.KeyLoginPassword, pw);
    }

    /// <summary>
    /// Rebuilds login args from the stored credentials under the same "email" and "password" keys
    /// that saveLogin reads from the login args.
    /// </summary>
    public override DataObject getAutoLoginArgs()
    {
        var r = base.getAutoLoginArgs();
        r.data.Add("email", Singleton<DataManagement>.Instance.Get(Config.KeyLoginEmail).Value);
        r.data.Add("password", Singleton<DataManagement>.Instance.Get(Config.KeyLoginPassword).Value);
        return r;
    }

    /// <summary>
    /// Clearing the stored credentials means getAutoLoginArgs no longer finds them.
    /// </summary>
    public override void logout()
    {
        base.logout();

        Singleton<DataManagement>.Instance.Remove(Config.KeyLoginEmail);
        Singleton<DataManagement>.Instance.Remove(Config.KeyLoginPassword);
    }
}
