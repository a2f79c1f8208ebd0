/*
 * Drives the game's account flow through its views and signals and checks the outcome in three
 * places: the server-info popup text, the values DataManagement keeps and the account record the
 * server returns through Ask. Each test first waits, in the constructor, for the Intro layer. It
 * then clicks or dispatches, waits with Until for a visible result, and asserts. Accounts, mails
 * and Facebook ids are made fresh in each test, so no two tests touch the same server record. A
 * test that needs failed requests points REST_SERVER_URI at port 1 on the local machine.
 */
using System;
using System.Collections.Generic;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Accounts: guest start, register, mail login, auto-login, recovery, Facebook, logout, account management, token refresh, the first login's tutorial.</summary>
public class AccountTests : GameTest
{
	/// <summary>
	/// The assert makes a test fail at once if the game never reaches the intro, instead of failing
	/// later with a less telling check.
	/// </summary>
	public AccountTests(ServerFixture server) : base(server) { Assert.True(Until(() => Shown(Layer.Intro))); }

	static DataManagement Saved => Singleton<DataManagement>.Instance;

	/// <summary>
	/// Null while the ServerInfo layer is hidden, so Until(() =&gt; Popup != null) waits for any
	/// server message; the tests then compare its text with a TextManager key.
	/// </summary>
	static string Popup => Shown(Layer.ServerInfo) ? MonoSingleton<ServerInfoView>.Instance.Message.text : null;

	static string NewMail() => Guid.NewGuid().ToString("N").Substring(0, 10) + "@mail.test";

	/// <summary>An account made on another device.</summary>
	string NewAccount()
	{
		string mail = NewMail();
		// The password "secret" is the default of Stored, and the nickname "n" plus the mail's
		// first 10 characters is what the nickname test reuses as a taken name.
		Ask("accounts/create/email", ("email", mail), ("password", "secret"), ("nickname", "n" + mail.Substring(0, 10)));
		return mail;
	}

	void Register(string mail, string password, string nickname)
	{
		// Only fills the fields and clicks; it does not wait, so each caller waits with Until for
		// the popup or the user.
		var view = View<ConnectRegisterView>();
		view.EmailInputField.text = mail;
		view.PasswordInputField.text = password;
		view.NicknameInputField.text = nickname;
		view.ClickRegister();
	}

	void Login(string mail, string password)
	{
		var view = View<ConnectLoginView>();
		view.EmailInputField.text = mail;
		view.PasswordInputField.text = password;
		view.ClickMailLogin();
	}

	/// <summary>The account's record as the server holds it, or null when the login fails.</summary>
	Dictionary<string, object> Stored(string mail, string password = "secret") => ((Dictionary<string, object>)Ask("accounts/login/email", ("email", mail), ("password", password))["data"]).GetValueOrDefault("user") as Dictionary<string, object>;

	[Fact]
	public void NewGameRegistersAGuest()
	{
		bool loggedIn = false, succeeded = false;
		Get<LoggedInSignal>().AddListener(status => loggedIn = status);
		Get<LoginSuccessfulSignal>().AddListener(() => succeeded = true);
		View<ConnectHomeView>().ClickNewGame();
		Assert.True(Until(() => succeeded));
		Assert.True(loggedIn);
		// A guest gets a generated mail ending in "@nologin.com", and the password saved under
		// KeyLoginPassword is the one that logs it in on the server.
		Assert.EndsWith("@nologin.com", CurrentUser.getEmail());
		Assert.NotNull(Stored(CurrentUser.getEmail(), Saved.Get(Config.KeyLoginPassword).Value));
		Assert.False(Saved.Get(Config.KeyIsRegistered).Bool);
		Assert.False(Shown(Layer.ConnectHome));
	}

	[Fact]
	public void RegisterWithMail()
	{
		string mail = NewMail();
		Register(mail, "secret", "");
		Assert.True(Until(() => Popup != null));
		Assert.Equal(TextManager.GetText("error_account_nickname_empty"), Popup);
		// Lets a simulated second pass, so a request the game sent despite the error would have
		// reached the server before the check that no account exists.
		Frames.Run(1f);
		Assert.Null(Stored(mail));

		Register(mail, "secret", "Nick" + mail.Substring(0, 6));
		Assert.True(Until(() => CurrentUser != null && CurrentUser.exist()));
		Assert.NotNull(Stored(mail));
		Assert.Equal(mail, Saved.Get(Config.KeyLoginEmail).Value);
		Assert.True(Saved.Get(Config.KeyIsRegistered).Bool);
	}

	[Fact]
	public void RegisterWithATakenMailShowsTheServerError()
	{
		string mail = NewAccount();
		// The mail already belongs to an account made with "secret", so this registration must be
		// refused even with a different password.
		Register(mail, "other", "Nick" + mail.Substring(0, 6));
		Assert.True(Until(() => Popup != null));
		Assert.Equal(TextManager.GetText("error_request_account_create_email_exist"), Popup);
		Assert.False(CurrentUser.exist());
	}

	[Fact]
	public void LoginWithMail()
	{
		string mail = NewAccount();
		Login(mail, "wrong");
		Assert.True(Until(() => Popup != null));
		Assert.Equal(TextManager.GetText("error_request_account_login_email_invalid_input"), Popup);
		Assert.Null(CurrentUser);

		// The mail's hex digits are lowercase, so ToUpper changes it; the login still succeeds and
		// CurrentUser reports the lowercase mail, so mails are matched without regard to case.
		Login(mail.ToUpper(), "secret");
		Assert.True(Until(() => CurrentUser != null));
		Assert.Equal(mail, CurrentUser.getEmail());
		Assert.Equal(AuthMail.NAME, Saved.Get(AuthManager.KeyAuthService).Value);
	}

	[Fact]
	public void NewGameGivesUpAfterTheAllowedTries()
	{
		GeneralConfig.REST_SERVER_URI = "http://127.0.0.1:1/";
		// Every try fails against the closed port, yet the first FirstGamestartRegisterTries
		// clicks show no popup; with 3 tries, clicks one to three stay silent and the fourth shows
		// the error.
		for (int i = 0; i < MonoSingleton<Config>.Instance.FirstGamestartRegisterTries; i++)
		{
			View<ConnectHomeView>().ClickNewGame();
			Frames.Run(1f);
			Assert.Null(Popup);
		}
		View<ConnectHomeView>().ClickNewGame();
		// Checked right after the click, with no Until, so the error is shown without a further
		// request.
		Assert.Equal(TextManager.GetText("error_register_failed_firstgamestart"), Popup);
	}

	[Fact]
	public void NextStartLogsInWithTheSavedLogin()
	{
		string mail = NewAccount();
		Login(mail, "secret");
		Assert.True(Until(() => CurrentUser != null));
		Restart();
		Assert.True(Until(() => CurrentUser != null));
		Assert.Equal(mail, CurrentUser.getEmail());
		Assert.False(Shown(Layer.Intro));
	}

	[Fact]
	public void DisabledAutoLoginShowsTheIntro()
	{
		Login(NewAccount(), "secret");
		Assert.True(Until(() => CurrentUser != null));
		// The action runs as part of the restart, so auto-login is already off when the game
		// starts again.
		Restart(() => GeneralConfig.DISABLE_AUTO_LOGIN = true);
		Assert.True(Until(() => Shown(Layer.ConnectHome)));
		// Two simulated seconds give a login that would still start the time to finish, so the
		// Null check cannot pass too early.
		Frames.Run(2f);
		Assert.Null(CurrentUser);
		Assert.True(Shown(Layer.Intro));
	}

	[Fact]
	public void PrivacyPolicyIsAcceptedAtTheFirstLoginOnly()
	{
		View<ConnectHomeView>().ClickNewGame();
		Assert.True(Until(() => Shown(Layer.AcceptPrivacyPolicy)));
		Frames.Run(1f);
		// Still unset after a second on the policy screen, so only the accept button stores it.
		Assert.False(Saved.CheckItem(Config.KeyHasAcceptedPrivacyPolicy));
		View<AcceptPrivacyPolicyView>().AcceptButton.onClick.Invoke();
		Assert.True(Saved.CheckItem(Config.KeyHasAcceptedPrivacyPolicy));
		Restart();
		Assert.True(Until(() => CurrentUser != null));
		Frames.Run(2f);
		// After the restart the user logs in again from the saved login, and the policy screen
		// stays away because acceptance was saved on this device.
		Assert.False(Shown(Layer.AcceptPrivacyPolicy));
		Assert.False(AcceptPrivacyPolicyMediator.IsFirstGamestartOnThisDevice);
	}

	[Theory]
	[InlineData(true, "error_request_account_pwrecovery_successful")]
	[InlineData(false, "error_request_account_pwrecovery_email_not_found")]
	public void PasswordRecovery(bool known, string text)
	{
		var view = View<ConnectPwRecoveryView>();
		// A known mail comes from a fresh account, an unknown one from a fresh mail that was never
		// registered.
		view.EmailInputField.text = known ? NewAccount() : NewMail();
		view.ClickSend();
		Assert.True(Until(() => Popup != null));
		Assert.Equal(TextManager.GetText(text), Popup);
	}

	/// <summary>Runs a test with its own Facebook user, as the SDK's state is static.</summary>
	static void WithFacebookUser(string id, Action test)
	{
		var user = Facebook.Unity.FB.TestUser;
		Facebook.Unity.FB.TestUser = new Dictionary<string, object> { { "id", id }, { "name", "F " + id }, { "first_name", "F" + id }, { "email", id + "@fb.test" } };
		// The finally block puts the previous user back even when an assert inside the test
		// throws, so a failed test cannot leak its Facebook user into the next.
		try { test(); }
		finally { Facebook.Unity.FB.TestUser = user; }
	}

	/// <summary>
	/// NextInt64(900000000000000) gives 0 to 899999999999999, so ids run from 100000000000000 to
	/// 999999999999999 and always have 15 digits.
	/// </summary>
	static string NewFacebookId() => (100000000000000L + System.Random.Shared.NextInt64(900000000000000L)).ToString();

	[Fact]
	public void FacebookLoginGivesANewAccountItsDefaultData()
	{
		string id = NewFacebookId();
		WithFacebookUser(id, () =>
		{
			View<ConnectLoginView>().ClickFbLogin();
			// The nickname comes from the test user's first_name, "F" plus the id.
			Assert.True(Until(() => CurrentUser != null && CurrentUser.getNickname() == "F" + id));
			Assert.Equal(AuthFB.NAME, Saved.Get(AuthManager.KeyAuthService).Value);
			Assert.Equal("facebook", CurrentUser.profile.Avatar.Get());
			Frames.Run(1f);
			// Logs in to the server as the Facebook id with the token "t" to read back the record
			// the game created.
			var user = (Dictionary<string, object>)((Dictionary<string, object>)Ask("accounts/login/FB", ("fbToken", "t"), ("data[id]", id))["data"])["user"];
			Assert.Equal("F" + id, user["nickname"]);
		});
	}

	[Fact]
	public void LinkFacebookStoresTheIdAndUnlocksTheAvatar()
	{
		string mail = NewAccount(), id = NewFacebookId();
		Login(mail, "secret");
		Assert.True(Until(() => CurrentUser != null));
		WithFacebookUser(id, () =>
		{
			Get<LoginAccociateFacebookSignal>().Dispatch();
			// Stored is asked again on each check until the server's record holds the linked id.
			Assert.True(Until(() => Stored(mail)["facebook_id"].ToString() == id));
			Assert.Contains("facebook", ((Dictionary<string, object>)Stored(mail)["profile"])["unlockedAvatar"].ToString());
		});
	}

	[Fact]
	public void GuestLogoutShowsTheLogoutInfo()
	{
		View<ConnectHomeView>().ClickNewGame();
		Assert.True(Until(() => CurrentUser != null && CurrentUser.exist()));
		View<SettingsView>().ClickLogout();
		// Checked at once: a guest's logout only shows the logout info and keeps the current user.
		Assert.True(Shown(Layer.LogoutInfo));
		Assert.NotNull(CurrentUser);
	}

	[Fact]
	public void LogoutShowsTheIntroAndForgetsTheLogin()
	{
		Login(NewAccount(), "secret");
		Assert.True(Until(() => CurrentUser != null));
		Assert.False(Shown(Layer.ConnectHome));
		View<SettingsView>().ClickLogout();
		Assert.True(Until(() => Shown(Layer.ConnectHome)));
		Assert.True(Shown(Layer.Intro));
		Assert.Null(CurrentUser);
		// After a mail logout the saved auth service is "NONE" and the saved mail is gone, so the
		// next start cannot log in automatically.
		Assert.Equal("NONE", Saved.Get(AuthManager.KeyAuthService).Value);
		Assert.False(Saved.CheckItem(Config.KeyLoginEmail));
	}

	AccountManagementView OpenAccountManagement()
	{
		// Starts as a new guest, so the management view opens for an account with no mail yet, as
		// the empty Email field shows.
		View<ConnectHomeView>().ClickNewGame();
		Assert.True(Until(() => CurrentUser != null && CurrentUser.exist()));
		Get<OpenAccountManagement>().Dispatch();
		return View<AccountManagementView>();
	}

	[Fact]
	public void AccountManagementSavesMailAndPassword()
	{
		var view = OpenAccountManagement();
		Assert.Equal("", view.Email.text);
		string mail = NewMail();
		view.Email.text = mail;
		view.Password.text = "newpass";
		view.ClickSave();
		Assert.True(Until(() => view.FeedbackSuccessfulText.activeSelf));
		// The server now logs the account in with the new mail and password.
		Assert.NotNull(Stored(mail, "newpass"));
		Assert.True(Saved.Get(Config.KeyIsRegistered).Bool);
		Assert.Equal(mail, Saved.Get(Config.KeyLoginEmail).Value);
	}

	[Fact]
	public void AccountManagementRefusesABadMailAndATakenNickname()
	{
		var view = OpenAccountManagement();
		view.Email.text = "no-mail";
		view.ClickSave();
		// Read right after the click, so a malformed mail is refused before any request is made.
		Assert.Equal(TextManager.GetText("error_request_account_create_email_email"), Popup);
		string taken = NewAccount();
		view.Email.text = "";
		// The taken nickname is the one NewAccount gave another account, and the mail field is
		// emptied so that only the nickname is saved.
		view.Nickname.text = "n" + taken.Substring(0, 10);
		view.ClickSave();
		Assert.True(Until(() => view.FeedbackText.activeSelf));
		Assert.False(view.FeedbackSuccessfulText.activeSelf);
	}

	[Fact]
	public void ExpiredTokenLogsInAgainAndRepeatsTheRequest()
	{
		var view = OpenAccountManagement();
		// The request made with this token must fail first; the save still succeeding, with no
		// popup and a new token, shows that the game logged in again and repeated the request.
		MonoSingleton<CognitoManager>.Instance.AccessToken = "expired";
		string nickname = "r" + NewMail().Substring(0, 10);
		view.Nickname.text = nickname;
		view.ClickSave();
		Assert.True(Until(() => view.FeedbackSuccessfulText.activeSelf));
		Assert.Null(Popup);
		Assert.NotEqual("expired", MonoSingleton<CognitoManager>.Instance.AccessToken);
		Assert.Equal(nickname, Stored(CurrentUser.getEmail(), Saved.Get(Config.KeyLoginPassword).Value)["nickname"]);
	}

	[Fact]
	public void AtTheFirstLoginTheTutorialNamesTheUserAndPicksHisAvatarUpToTheFirstChallenge()
	{
		// The first start on a device asks for the privacy policy; the comic comes at the next.
		View<ConnectHomeView>().ClickNewGame();
		Assert.True(Until(() => Shown(Layer.AcceptPrivacyPolicy)));
		View<AcceptPrivacyPolicyView>().AcceptButton.onClick.Invoke();
		Restart();
		Assert.True(Until(() => Shown(Layer.TutorialComic01)));
		// The comic's pages hand on as their buttons do.
		View<TutorialComic01View>().Hide();
		View<TutorialComic03View>().Show();
		View<TutorialComic03View>().Hide();
		var input = View<TutorialNameInputView>();
		input.Show();
		string nickname = "t" + NewMail().Substring(0, 10);
		input.NameTextInput.text = nickname;
		input.ClickNameSend();
		Assert.True(Until(() => Shown(Layer.TutorialProfileSelection)));
		Assert.False(Shown(Layer.TutorialNameInput));

		var selection = View<TutorialProfileSelectionView>();
		Assert.Contains(nickname, selection.SpeechbubbleText.text);
		// One item per configured avatar plus one Facebook item, which is the last, at index
		// ProfileAvatars.Count.
		Assert.Equal(Config.Instance.ProfileAvatars.Count + 1, selection.AvatarContainer.childCount);
		Assert.False(selection.AcceptButton.interactable);
		string id = NewFacebookId();
		WithFacebookUser(id, () =>
		{
			// The Facebook item links the account and shows its picture, chosen.
			selection.AvatarContainer.GetChild(Config.Instance.ProfileAvatars.Count).GetComponent<Button>().onClick.Invoke();
			Assert.True(Until(() => selection.AcceptButton.interactable));
			// Index 2 is checked at the end against ProfileAvatars[2] on the server.
			var avatar = selection.AvatarContainer.GetChild(2);
			avatar.GetComponent<Button>().onClick.Invoke();
			Assert.True(avatar.Find("Active").gameObject.activeSelf);
			Assert.True(selection.AcceptButton.interactable);
			// Without network the save fails: the choice stays and accept comes back.
			string server = GeneralConfig.REST_SERVER_URI;
			GeneralConfig.REST_SERVER_URI = "http://127.0.0.1:1/";
			selection.ClickAccept();
			// Read right after the click: while the save is under way the choice stays marked and
			// Accept is off; Until then waits for the failure to turn Accept back on.
			Assert.True(avatar.Find("Active").gameObject.activeSelf && !selection.AcceptButton.interactable);
			Assert.True(Until(() => selection.AcceptButton.interactable));
			Assert.True(Shown(Layer.TutorialProfileSelection));
			// The address is put back before the second accept, so that save reaches the server.
			GeneralConfig.REST_SERVER_URI = server;
			selection.ClickAccept();
		});
		Assert.True(Until(() => Shown(Layer.TutorialText06)));
		Assert.False(Shown(Layer.TutorialProfileSelection));

		// The user drags the map up.
		Input.mousePosition = Vector3.zero;
		// Hold(true) and the steps keep the button held while the pointer moves from (0, 0) to (0,
		// 200); Hold(false) marks the button released, and GetMouseButtonUp answers true until the
		// next frame ends.
		Input.Hold(true);
		Frames.Step();
		Input.mousePosition = new Vector3(0, 200, 0);
		Frames.Step();
		Input.Hold(false);
		Assert.True(Until(() => Shown(Layer.TutorialStartChallenge01)));
		Assert.False(Shown(Layer.TutorialText06));
		// The server's record must hold both the nickname and the avatar chosen in the tutorial.
		var user = Stored(CurrentUser.getEmail(), Saved.Get(Config.KeyLoginPassword).Value);
		Assert.Equal(nickname, user["nickname"]);
		Assert.Equal(Config.Instance.ProfileAvatars[2].name, ((Dictionary<string, object>)user["profile"])["currentAvatar"].ToString());
	}
}
