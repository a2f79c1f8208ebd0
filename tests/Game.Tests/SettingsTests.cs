/*
 * Drives the settings, library, customizing, badge, tutorial and god-mode screens in the running
 * game, then checks both what the client shows and the user record the server keeps. Most tests
 * first call Register, which creates a new mail account and keeps its address in mail; Elsewhere
 * and Stored log in with that address, so they only work after Register. Values that must outlive
 * a session are checked by calling Restart and then waiting until CurrentUser is loaded again,
 * since saved settings such as the language only take effect at that point.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.DynamoDBv2.Model;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Settings (language, sound, push), library, customizing and profile, badges and god mode.</summary>
public class SettingsTests : GameTest
{
	public SettingsTests(ServerFixture server) : base(server) { }

	/// <summary>
	/// Static, so it keeps counting across every test in the process; together with eight GUID hex
	/// digits it gives each registered address its own name.
	/// </summary>
	static int next;
	string mail;

	/// <summary>Registers a fresh mail account through the register screen and accepts the privacy policy.</summary>
	void Register()
	{
		Assert.True(Until(() => Shown(Layer.Intro)));
		var view = View<ConnectRegisterView>();
		// For example "set1" plus eight hex digits plus "@test.com"; the counter comes first, so
		// the first 14 characters differ between registrations.
		mail = "set" + ++next + System.Guid.NewGuid().ToString("N").Substring(0, 8) + "@test.com";
		// The nickname is "n" plus the first 14 characters of the address, so it also differs
		// between runs.
		view.EmailInputField.text = mail; view.PasswordInputField.text = "secret1"; view.NicknameInputField.text = "n" + mail.Substring(0, 14);
		bool done = false;
		// The listener is attached before the click so the login signal cannot fire before it is
		// there.
		Get<LoginSuccessfulSignal>().AddListener(() => done = true);
		view.ClickRegister();
		Assert.True(Until(() => done));
		View<AcceptPrivacyPolicyView>().AcceptButton.onClick.Invoke();
	}

	/// <summary>Another device logs in to the account: the reply's data (user, AccessToken, cognito).</summary>
	Dictionary<string, object> Elsewhere() => (Dictionary<string, object>)Ask("accounts/login/email", ("email", mail), ("password", "secret1"))["data"];

	/// <summary>
	/// Each call logs in again, so it returns the record as the server holds it at that moment, not
	/// a copy from an earlier call.
	/// </summary>
	Dictionary<string, object> Stored() => (Dictionary<string, object>)Elsewhere()["user"];

	/// <summary>
	/// The cast to string throws if the value is not a string, and a missing section or key throws
	/// KeyNotFoundException, so a wrong path fails the test at once.
	/// </summary>
	static string Field(Dictionary<string, object> user, string section, string key) => (string)((Dictionary<string, object>)user[section])[key];

	/// <summary>The menu's settings button, once the game services are up (a second after the start).</summary>
	void OpenSettings()
	{
		// The result of Until is asserted, so if the engine never appears the test fails here
		// instead of clicking the menu too early.
		Assert.True(Until(() => AchievementLibrary.Instance.Engine != null));
		View<OpenMenuView>().ClickSettings();
	}

	/// <summary>A click during a frame, where the engine delivers it.</summary>
	static void Click(System.Action click) => MonoSingleton<Updater>.Instance.ExecuteNextFrame(click);

	[Fact]
	public void LanguageSwitchChangesTheTextsAndTheProfileKeepsIt()
	{
		// Checked before any account exists: a fresh start uses en_EN.
		Assert.Equal("en_EN", TextManager.Instance.currentLanguage);
		var languages = View<SwitchLanguagesView>();
		Register();
		OpenSettings();
		Assert.Equal("English", languages.Text.text);
		// One step forward from English lands on Deutsch; the saved code below is de_DE.
		languages.ClickNext();
		Assert.Equal("Deutsch", languages.Text.text);
		languages.ClickClose();
		// Gives the save a tenth of a second to reach the server before Stored reads it.
		Frames.Run(0.1f);
		Assert.Equal("de_DE", Field(Stored(), "profile", "language"));
		Restart();
		// Straight after the restart the default language is active again; the saved de_DE is
		// applied only once the user is loaded.
		Assert.Equal("en_EN", TextManager.Instance.currentLanguage);
		Assert.True(Until(() => CurrentUser != null));
		Assert.Equal("de_DE", TextManager.Instance.currentLanguage);
		// Collecting the characters of both language files keeps the German texts.
		Assert.Contains("ü", TextManager.getAllCharacters());
		Assert.Equal("Energiepaket", TextManager.GetText("shop_headline_EnergyRefresh"));
		// An unknown language code saved for the profile makes GetText fall back to the English
		// texts.
		SavedElsewhere(("data[profile/language]", "xx_XX"));
		Assert.Equal("English", TextManager.GetText("config_language_english"));
	}

	[Fact]
	public void ShowingSettingsAgainAndAgainKeepsOneLayerSubscription()
	{
		Register();
		var settings = View<SettingsView>();
		// Reads the private OnLayerChange delegate by reflection; the length of its invocation
		// list is the number of subscribers.
		var layerChange = typeof(Events).GetField("OnLayerChange", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		int listeners = ((System.Delegate)layerChange.GetValue(Singleton<Events>.Instance)).GetInvocationList().Length;
		// Ten rounds of show and hide: the subscriber count must end where it started, not ten
		// higher.
		for (int i = 0; i < 10; i++)
		{
			OpenSettings();
			settings.Show();
			settings.Hide();
		}
		Assert.Equal(listeners, ((System.Delegate)layerChange.GetValue(Singleton<Events>.Instance)).GetInvocationList().Length);
	}

	[Fact]
	public void MusicMutedStaysMutedAfterARestartAndTheBackgroundMusicFollows()
	{
		// Searched again on every call because Restart creates new view objects; Single throws
		// unless exactly one music view exists.
		static MuteSoundMusicView Music() => Object.FindObjectsOfType<MuteSoundMusicView>().Single(v => v.SoundStatus == SoundManager.SoundType.Music);
		Register();
		Music().ClickMuteUnmute();
		Assert.True(Music().Off.activeSelf);
		Restart();
		Assert.True(Until(() => CurrentUser != null));
		// The view of the restarted scene is kept, since the one found before the restart belongs
		// to the old scene.
		var music = Music();
		OpenSettings();
		Assert.True(music.Off.activeSelf);
		Assert.False(MonoSingleton<SoundManager>.Instance.AllowMusic);
		// Only music was muted; the sound-effect toggle still shows On.
		Assert.True(Object.FindObjectsOfType<MuteSoundMusicView>().Single(v => v.SoundStatus == SoundManager.SoundType.Soundeffect).On.activeSelf);
		music.ClickMuteUnmute();
		// A new user is still in the intro tutorial, whose music plays on the map.
		var theme = Object.FindObjectsOfType<AudioSource>().Single(a => a.name == "Audio: TutorialTheme");
		// Unmuting plays the tutorial theme and sets the toggle to On.
		Assert.True(theme.isPlaying && !theme.mute && music.On.activeSelf);
		music.ClickMuteUnmute();
		// Muting again mutes the audio source; the test does not require it to stop.
		Assert.True(theme.mute);
	}

	[Fact]
	public void TheMapsThemeMusicStopsWhenTheUserLogsOut()
	{
		Register();
		// Challenge 1 gets 3 points; the progression entry is itself a JSON string nested inside
		// the JSON value, hence the doubled escaping.
		SavedElsewhere(("data[challenges]", "{\"progression\":{\"1\":\"{\\\"points\\\":3}\"}}"));
		var theme = Object.FindObjectsOfType<AudioSource>().Single(a => a.name == "Audio: AmbientTheme");
		Assert.True(theme.isPlaying);
		// Logging out goes back to the ConnectHome layer, and the ambient theme must be stopped by
		// then.
		View<SettingsView>().ClickLogout();
		Assert.True(Until(() => Shown(Layer.ConnectHome)));
		Assert.False(theme.isPlaying);
	}

	/// <summary>
	/// Reads the user item by id from the DynamoDB table, by default
	/// GeneralConfig.DYNAMO_TABLE_QE_USER, and parses its devices attribute, a JSON string, with
	/// MiniJSON; if the attribute is missing the result is an empty list. It returns whatever the
	/// callback has set by the time GetItemAsync returns.
	/// </summary>
	static List<object> Devices(string id, string table = null)
	{
		List<object> devices = null;
		new Amazon.DynamoDBv2.AmazonDynamoDBClient(null, null).GetItemAsync(table ?? GeneralConfig.DYNAMO_TABLE_QE_USER, new Dictionary<string, AttributeValue> { ["id"] = new AttributeValue(id) },
			r => devices = r.Response.Item.TryGetValue("devices", out var d) ? (List<object>)MiniJSON.Json.Deserialize(d.S) : new List<object>());
		return devices;
	}

	[Fact]
	public void PushOnAndOffReachTheServerAndTheDeviceListAndShowAfterARestart()
	{
		Register();
		var settings = View<SettingsView>();
		string id = CurrentUser.getId();
		// Login is clicked twice, each in its own frame; the device list below must still hold the
		// push id only once.
		Click(settings.ClickPushLogin);
		Click(settings.ClickPushLogin);
		// Waits, with 5 passed to Until, until the server record holds a non-empty push id.
		Assert.True(Until(() => Field(Stored(), "push", "pushid") != "", 5));
		string pushId = Field(Stored(), "push", "pushid");
		Assert.Equal(new object[] { pushId }, Devices(id));
		// The scene's Config is a development build: the production table stays untouched.
		Assert.Empty(Devices(id, "prod_qe_user"));
		Click(settings.ClickPushLogout);
		Assert.True(Until(() => Field(Stored(), "push", "pushid") == "", 5));
		// After logout the push id is cleared on the server and the device list is empty.
		Assert.Empty(Devices(id));
		Click(settings.ClickPushLogin);
		// Logging in again brings back the same push id as before.
		Assert.True(Until(() => Field(Stored(), "push", "pushid") == pushId, 5));
		Restart();
		Assert.True(Until(() => CurrentUser != null));
		// After the restart the settings screen shows push as on.
		Assert.True(View<SettingsView>().PushOnButton.activeSelf);
	}

	[Fact]
	public void LibraryCountsTheBooksPhotosOpensAPhotoAndSharesIt()
	{
		Register();
		// The photo is stored as unlocked with the value false, and the test treats it as new: its
		// card shows a notification.
		SavedElsewhere(("data[profile/unlockedPhoto]", "{\"lib_7_2_thumb.png\":false}"));
		View<LibraryView>().Show();
		var books = Object.FindObjectsOfType<LibraryBookView>();
		// Books are sorted by their World value; only one book counts the unlocked photo, giving
		// 1/3 against 0/3 for the others.
		Assert.Equal(new[] { "0/3", "0/3", "1/3" }, books.OrderBy(b => b.World).Select(b => b.UnlockCounter.text));
		books.Single(b => b.World == World.BluePlanet).GetComponent<Button>().onClick.Invoke();
		Assert.True(Shown(Layer.BookPages) && !Shown(Layer.Library));
		var cards = View<BookPagesView>().Container;
		Assert.Equal(3, cards.childCount);
		// The first card is locked: clicking it keeps it locked and stays on the book pages.
		cards.GetChild(0).GetComponent<Button>().onClick.Invoke();
		Assert.True(cards.GetChild(0).Find("Mask/Locked").gameObject.activeSelf && Shown(Layer.BookPages));
		var card = cards.GetChild(1);
		Assert.True(card.Find("Notification").gameObject.activeSelf);
		// The thumbnail sprite arrives later, so the test waits for it instead of reading it at
		// once.
		Assert.True(Until(() => card.Find("Mask/Image").GetComponent<Image>().sprite?.name == "lib_7_2_thumb.png"));
		card.GetComponent<Button>().onClick.Invoke();
		// Opening the photo changes its status from new to UnlockedRewarded.
		Assert.Equal(UnlockedStatus.UnlockedRewarded, CurrentUser.profile.Photo.HasUnlocked("lib_7_2_thumb.png"));
		var detail = View<BookDetailView>();
		Assert.True(Shown(Layer.BookDetail));
		// The first photo opened shows how to share it.
		Assert.True(Shown(Layer.TutorialPhotoShare));
		Assert.True(Until(() => detail.Picture.activeSelf));
		// The detail view shows the full image, named without the _thumb suffix.
		Assert.Equal("lib_7_2.png", detail.Image.sprite.name);
		string[] shared = null;
		// Listener attached before the click; the signal carries the share text and the image
		// name.
		Get<ShareTextAndImageSignal>().AddListener(d => shared = d);
		detail.ClickShare();
		Assert.Equal(new[] { "Look at my photo from the Blue Planet!", "lib_7_2.png" }, shared);
	}

	[Fact]
	public void CustomizingPreviewsTheChosenAvatarAndBackSavesIt()
	{
		Register();
		// Avatar03 is stored as unlocked with the value false.
		SavedElsewhere(("data[profile/unlockedAvatar]", "{\"Avatar03\":false}"));
		var view = View<CustomizingView>();
		var item = view.AvatarContainer.Find("Avatar03");
		var locked = view.AvatarContainer.Find("Avatar01");
		// The unlocked avatar reads New on, Locked off, Active off.
		Assert.Equal((true, false, false), (item.Find("New").gameObject.activeSelf, item.Find("Locked").gameObject.activeSelf, item.Find("Active").gameObject.activeSelf));
		// Avatar01 stays locked: not new, and its button does not react.
		Assert.Equal((false, true, false), (locked.Find("New").gameObject.activeSelf, locked.Find("Locked").gameObject.activeSelf, locked.GetComponent<Button>().interactable));
		// Back with nothing changed saves nothing: a name given on another device stays.
		Ask("accounts/update", Session().Append(("data[nickname]", "e" + mail.Substring(0, 14))).ToArray());
		view.BackButton.onClick.Invoke();
		Frames.Run(0.1f);
		// The server still holds the nickname set through accounts/update, so Back with nothing
		// changed sent no save.
		Assert.Equal("e" + mail.Substring(0, 14), Stored()["nickname"]);
		item.GetComponent<Button>().onClick.Invoke();
		// Clicking the avatar only previews it in the profile until Back saves it.
		Assert.Equal("Avatar03", view.PlayerProfileView.PlayerAvatar.sprite.name);
		Assert.True(item.Find("Active").gameObject.activeSelf);
		view.BackButton.onClick.Invoke();
		Frames.Run(0.1f);
		// Back after a change saves the avatar as currentAvatar, and the avatar is no longer new.
		Assert.Equal("Avatar03", Field(Stored(), "profile", "currentAvatar"));
		Assert.Equal(UnlockedStatus.UnlockedRewarded, CurrentUser.profile.Avatar.HasUnlocked("Avatar03"));
	}

	[Fact]
	public void BadgesCountTheNewRewardsAndHideAtZero()
	{
		Register();
		// Saves one new avatar and two new photos for the user.
		SavedElsewhere(("data[profile/unlockedAvatar]", "{\"Avatar02\":false}"), ("data[profile/unlockedPhoto]", "{\"lib_3_1_thumb.png\":false,\"lib_5_1_thumb.png\":false}"));
		var badges = new[] { "OpenMenu/KnowledgePass", "OpenMenu/Library", "OpenMenu/Shop", "MainMenu/Everything" }.Select(b => Scene.Canvas.transform.Find(b + "Notification").gameObject);
		// A hidden badge maps to null. The expected values are 1 on the knowledge pass, 2 on the
		// library, none on the shop and 3 on the main menu, the sum 1 + 2.
		Assert.Equal(new[] { "1", "2", null, "3" }, badges.Select(b => b.activeSelf ? b.GetComponentInChildren<Text>().text : null));
	}

	[Theory]
	[InlineData(typeof(OpenLibrarySignal), Layer.TutorialPhotoAlbums, "TutorialPhotoAlbums")]
	[InlineData(typeof(StartTutorialLost), Layer.TutorialLost, "TutorialLost")]
	[InlineData(typeof(TimerTriggerFiftyFiftyTutorial), Layer.TutorialFifty01, "Tutorial5050Joker")]
	public void ATutorialShowsAtItsTriggerUntilItsFlagIsSet(System.Type trigger, Layer tutorial, string flag)
	{
		Register();
		((strange.extensions.signal.impl.Signal)Context.injectionBinder.GetInstance(trigger)).Dispatch();
		// Firing the trigger shows the tutorial and sets its flag in DataManagement.
		Assert.True(Shown(tutorial) && Singleton<DataManagement>.Instance.CheckItem(flag));
		MonoSingleton<UIManager>.Instance.Switch(tutorial, UIAction.Hide);
		Restart();
		((strange.extensions.signal.impl.Signal)Context.injectionBinder.GetInstance(trigger)).Dispatch();
		Assert.False(Shown(tutorial));
	}

	[Fact]
	public void GodModeButtonsChangeResourcesTimeAndChallengesAndResetTheData()
	{
		// The action passed to Restart turns on the static debug switch that god mode needs.
		Restart(() => InitManager.StaticDebug = true);
		Register();
		// In a debug build, a touch held 3 s at the bottom of the screen opens it (a shorter one does not), G closes it.
		Input.mousePosition = new Vector3(500, 100, 0);
		Input.Hold(true);
		// A first hold of 2 s and a release, too short to open the screen.
		Frames.Run(2f);
		Input.Hold(false);
		Frames.Step();
		Input.Hold(true);
		Frames.Run(2f);
		Assert.False(Shown(Layer.GodMode));
		// The second hold reaches 3.1 s in total, past the 3 s limit, and the screen opens once it
		// is released.
		Frames.Run(1.1f);
		Input.Hold(false);
		Assert.True(Shown(Layer.GodMode));
		Input.PressKey(KeyCode.G);
		Frames.Step();
		Assert.False(Shown(Layer.GodMode));
		// Opened directly after being closed with G, so the buttons can be clicked.
		MonoSingleton<UIManager>.Instance.Switch(Layer.GodMode, UIAction.Show);
		var god = View<GodModeView>();
		int jokers = CurrentUser.currency.get(ResourceType.FiftyFiftyJoker);
		god.ClickIncreaseResources();
		god.ClickFasterTime();
		// Faster doubles the time scale to 2, and slower brings it back to 1.
		Assert.Equal(2f, Time.timeScale);
		god.ClickSlowerTime();
		Assert.Equal(1f, Time.timeScale);
		bool locked = false;
		// Listener attached before the click so the lock-all signal cannot be missed.
		Get<DebugLockAllSignal>().AddListener(() => locked = true);
		god.ClickLockAll();
		Assert.True(Until(() => locked));
		var stored = Stored();
		// Increase resources adds 10 fifty-fifty jokers; both sides are compared as strings, so
		// the numeric type of the parsed JSON does not matter.
		Assert.Equal((jokers + 10).ToString(), ((Dictionary<string, object>)stored["currencies"])["fiftyfiftyjoker"].ToString());
		// Lock all leaves the stored challenge progression empty.
		Assert.Empty((Dictionary<string, object>)((Dictionary<string, object>)stored["challenges"])["progression"]);
		god.ClickRestore();
		// Restore answers with a server info popup.
		Assert.True(Shown(Layer.ServerInfo));
		god.OnClearSaveGame();
		Restart();
		Assert.True(Until(() => Shown(Layer.Intro)));
		// After the save game is cleared, the restarted game shows the intro and has no user.
		Assert.Null(CurrentUser);
	}
}
