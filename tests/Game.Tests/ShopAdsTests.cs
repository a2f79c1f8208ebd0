/*
 * Tests the shop, in-app purchases, restore, rewarded and interstitial ads, badges and
 * game-service sign-in by driving the running game's views. The constructor clears the store's
 * owned purchases, marks every KeyTutorial flag as done, starts a new game and then records the
 * message of each ServerInfo popup in Popups; most tests compare that list with the
 * error_popup_inapp_ texts. Purchases are paid only inside Paid, and ads are on offer only inside
 * WithAds; both turn their static flag off again in a finally block, so a failing test leaves
 * later tests unpaid and without ads. The server's view of the user is read back through
 * accounts/refresh with the current session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Shop and in-app purchases, restore, rewarded and interstitial ads, achievements and game services.</summary>
public class ShopAdsTests : GameTest
{
	public ShopAdsTests(ServerFixture server) : base(server)
	{
		// The store account of the billing stand-in owns nothing yet.
		((IList)typeof(Prime31.IAP).GetField("purchases", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		Until(() => Shown(Layer.Intro));
		// Each public Config field whose name starts with KeyTutorial holds a DataManagement key;
		// setting every one to 1 marks those tutorials as done.
		foreach (var key in typeof(Config).GetFields().Where(f => f.Name.StartsWith("KeyTutorial"))) Singleton<DataManagement>.Instance.Set((string)key.GetValue(null), 1);
		View<ConnectHomeView>().ClickNewGame();
		Assert.True(Until(() => CurrentUser != null));
		// Gives the new game a second to settle before the test starts.
		Frames.Run(1f);
		// Subscribed last, so only popups shown after the setup are recorded.
		Singleton<Events>.Instance.OnLayerChange += (layer, action) => { if (layer == Layer.ServerInfo && action == UIAction.Show) Popups.Add(MonoSingleton<ServerInfoView>.Instance.Message.text); };
	}

	/// <summary>The popups shown, by their message.</summary>
	readonly List<string> Popups = new List<string>();

	static string Text(string key) => TextManager.GetText("error_popup_inapp_" + key);

	/// <summary>
	/// First throws if no shop tile for the item is in the scene.
	/// </summary>
	static ShopIAPView Tile(IAPItem item) => UnityEngine.Object.FindObjectsOfType<ShopIAPView>().First(t => t.IAPConfig.IAPItem == item);

	/// <summary>
	/// Settings are numbered from 1, the list from 0: setting 2 reads Settings[1].
	/// </summary>
	static int FirstChallenge(int setting) => MonoSingleton<Config>.Instance.Settings[setting - 1].FirstChallengePoint.ChallengeConfig.ChallengeID;

	/// <summary>The user record the server holds, read as another device would.</summary>
	Dictionary<string, object> ServerUser()
	{
		var data = (Dictionary<string, object>)Ask("accounts/refresh", Session())["data"];
		return (Dictionary<string, object>)data["user"];
	}

	/// <summary>
	/// The inapp list of the server record holds the item names as strings.
	/// </summary>
	List<object> ServerInApps() => (List<object>)ServerUser()["inapp"];

	static void Paid(Action run)
	{
		Prime31.IAP.TestPurchasesPaid = true;
		// The flag is turned off in finally, so a failing run leaves later purchases unpaid.
		try { run(); } finally { Prime31.IAP.TestPurchasesPaid = false; }
	}

	void Buy(IAPItem item)
	{
		Tile(item).GetComponent<Button>().onClick.Invoke();
		Assert.True(Shown(Layer.ShopInfo));
		// The popup count is taken before the click; Buy returns only after one more popup, the
		// purchase result.
		int shown = Popups.Count;
		View<ShopInfoView>().ClickBuy();
		Assert.True(Until(() => Popups.Count > shown));
	}

	[Fact]
	public void StorePricesAndTextsReachTheShopAndItsInfo()
	{
		Assert.Equal("0.99", Tile(IAPItem.Premium).Price.text);
		Assert.Equal("No ads", Tile(IAPItem.NoAds).Headline.text);
		Tile(IAPItem.NoAds).GetComponent<Button>().onClick.Invoke();
		var info = View<ShopInfoView>();
		// The info layer shows the tile's headline, the description and the price inside the "Buy
		// for" text.
		Assert.Equal(("No ads", "No more ads, plus 5 energy and 3 jokers.", "Buy for 0.99"), (info.HeadlineText.text, info.DescText.text, info.PriceText.text));
	}

	[Fact]
	public void UnpaidPurchaseFailsAndUnlocksNothing()
	{
		Buy(IAPItem.UnlockJungle);
		Frames.Run(1f);
		// Exactly one popup, the failure text, and neither the client nor the server lists a
		// purchase.
		Assert.Equal(new[] { Text("purchase_failed") }, Popups);
		Assert.Empty(CurrentUser.inApp);
		Assert.Empty(ServerInApps());
		// Setting 2 stays locked: its first challenge does not exist for the user.
		Assert.Null(CurrentUser.challenges.GetChallenge(FirstChallenge(2)));
	}

	[Theory]
	[InlineData(IAPItem.UnlockJungle, 2)]
	[InlineData(IAPItem.UnlockGrasslands, 3)]
	[InlineData(IAPItem.Season1Pass, 3)]
	[InlineData(IAPItem.Premium, 3)]
	public void PaidPurchaseIsStoredAndUnlocksItsArea(IAPItem item, int setting)
	{
		Paid(() => Buy(item));
		// The unlock is waited for; the popup and the purchase lists are checked afterwards.
		Assert.True(Until(() => CurrentUser.challenges.GetChallenge(FirstChallenge(setting)) != null));
		Assert.Equal(new[] { Text("purchase_succeeded") }, Popups);
		Assert.Equal(setting, CurrentUser.profile.HighestSetting);
		Assert.Contains(item.ToString(), CurrentUser.inApp);
		Assert.Contains(item.ToString(), ServerInApps());
		Assert.True(Tile(item).Bought.activeSelf);
		// Season1Pass and Premium both open up to setting 3, but only Premium gives premium.
		Assert.Equal(item == IAPItem.Premium, CurrentUser.profile.HasPremium());
	}

	[Fact]
	public void PaidPacksGrantTheirEnergyAndLifelines()
	{
		var config = MonoSingleton<Config>.Instance;
		// The counts before buying, in the order of Jokers.
		int[] had = Jokers.Select(CurrentUser.currency.get).ToArray();
		// EnergyRefresh and NoAds both add energy: the expected total is the current energy plus
		// both amounts.
		int energy = CurrentUser.currency.get(ResourceType.SpEnergy) + config.EnergypackAmount + config.NoAdsEnergyAmount;
		Paid(() => { Buy(IAPItem.EnergyRefresh); Buy(IAPItem.LifelineRefresh); Buy(IAPItem.NoAds); });
		Assert.Equal(Enumerable.Repeat(Text("purchase_succeeded"), 3), Popups);
		var user = ServerUser();
		var stored = (Dictionary<string, object>)user["currencies"];
		// The server keeps energy in the profile as spEnergy; Convert.ToInt32 accepts any numeric
		// type the JSON parser returns.
		Assert.Equal((energy, energy), (CurrentUser.currency.get(ResourceType.SpEnergy), Convert.ToInt32(((Dictionary<string, object>)user["profile"])["spEnergy"])));
		for (int i = 0; i < Jokers.Length; i++)
		{
			// LifelineRefresh and NoAds each add their amount to every joker type.
			int jokers = had[i] + config.LifelinepackAmount + config.NoAdsLifelineAmount;
			// Server currency keys are the lowercased enum names, such as fiftyfiftyjoker.
			Assert.Equal((jokers, jokers), (CurrentUser.currency.get(Jokers[i]), Convert.ToInt32(stored[Jokers[i].ToString().ToLower()])));
		}
	}

	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	public void BuyingALockedAreaUnlocksItWhenPaid(int setting)
	{
		var view = View<UnlockSettingView>();
		// The setting number goes with the signal; the lock layer offers a buy button for it.
		Get<OpenSettingLockSignal>().Dispatch(setting);
		Assert.True(view.BuyButton.activeSelf);
		// The price 0.99 is filled into the localized UnlockPrice format.
		Assert.Equal(string.Format(TextManager.GetText("UnlockPrice"), "0.99"), view.BuyButton.GetComponentInChildren<Text>().text);
		Paid(view.ClickBuy);
		// Waits until the setting is open and its lock layer has closed, then gives the popup a
		// second.
		Assert.True(Until(() => CurrentUser.challenges.GetChallenge(FirstChallenge(setting)) != null && !Shown(Layer.UnlockSetting)));
		Frames.Run(1f);
		Assert.Equal(new[] { Text("purchase_succeeded") }, Popups);
	}

	[Fact]
	public void RestoreAddsWhatTheStoreOwns()
	{
		View<SettingsView>().ClickRestorePurchases();
		// With nothing owned, restore shows only the failure text.
		Assert.Equal(new[] { Text("restore_failed") }, Popups);
		// Bought with this store account on another device.
		Paid(() => Prime31.IAP.purchaseNonconsumableProduct("unlock_jungle", (paid, error) => { }));
		// The restore button of the god mode view goes through the same flow.
		View<GodModeView>().ClickRestore();
		Assert.True(Until(() => CurrentUser.challenges.GetChallenge(FirstChallenge(2)) != null));
		// Popups keeps the earlier failure, so the list holds both messages in order.
		Assert.Equal(new[] { Text("restore_failed"), Text("restore_succeeded") }, Popups);
		Assert.Contains("UnlockJungle", CurrentUser.inApp);
		Assert.Contains("UnlockJungle", ServerInApps());
	}

	/// <summary>Matches started in a run with ads.</summary>
	int Starts;

	/// <summary>A new run with ads on offer, after another device saved data (energy, jokers): the start fetches a rewarded video.</summary>
	void WithAds(Action run, params (string, string)[] data)
	{
		// Both ad kinds are on offer only for the run; the finally block turns them off even when
		// run throws.
		Heyzap.HZIncentivizedAd.TestAdAvailable = Heyzap.HZInterstitialAd.TestAdAvailable = true;
		try
		{
			// The data is saved before run, so the game already uses the changed energy and
			// jokers.
			SavedElsewhere(data);
			// Counts each opening of the start layer, that is each match started.
			Get<OpenStartGameLayerSignal>().AddListener(() => Starts++);
			run();
		}
		finally { Heyzap.HZIncentivizedAd.TestAdAvailable = Heyzap.HZInterstitialAd.TestAdAvailable = false; }
	}

	/// <summary>
	/// The two joker types the shop packs and the joker ads act on.
	/// </summary>
	static readonly ResourceType[] Jokers = { ResourceType.FiftyFiftyJoker, ResourceType.IncreaseTimeJoker };

	/// <summary>
	/// Each pair is a server field name and the JSON value saved for it.
	/// </summary>
	static readonly (string, string) NoEnergy = ("data[profile/spEnergy]", "0"), OneEnergy = ("data[profile/spEnergy]", "1"),
		NoJokers = ("data[currencies]", "{\"fiftyfiftyjoker\":0,\"increasetimejoker\":0}");

	/// <summary>Runs start, then waits until the match is on.</summary>
	void Live(Action start)
	{
		bool live = false;
		// Listener attached before start so the start signal cannot be missed.
		Get<StartGameSignal>().AddListener(() => live = true);
		start();
		Assert.True(Until(() => live));
	}

	/// <summary>Picks the first challenge; returns the search layer once its button is set.</summary>
	SearchOpponentView Search()
	{
		// Opens the challenge at index 1 of the scene's points, with no pointer data.
		Scene.Points[1].OnPointerClick(null);
		var view = View<SearchOpponentView>();
		// Waits until one of the three outcomes is shown: start, watch an ad, or missing
		// resources.
		Assert.True(Until(() => view.StartButton.activeSelf || view.WatchAdButton.activeSelf || view.MissingResources.activeSelf));
		return view;
	}

	void GiveUp()
	{
		Assert.True(Until(() => Shown(Layer.Game)));
		// Gives up the running match without a dialog; the result layer follows.
		Get<ConfirmGiveUpSignal>().Dispatch();
		Assert.True(Until(() => Shown(Layer.SpGameResult)));
		Frames.Run(1f);
	}

	[Fact]
	public void FreeGameAdStartsOneMatchWhenEnergyIsShort() => WithAds(() =>
	{
		Search().ClickWatchAd();
		GiveUp();
		Assert.Equal(1, Starts);
		// With no energy, the free match costs nothing, so energy stays at 0.
		Assert.Equal(0, CurrentUser.currency.get(ResourceType.SpEnergy));
		View<SpGameResultView>().ClickClose();
		Frames.Run(1f);
		// Straight after, the free game is used up: the layer shows missing resources instead of
		// the ad.
		Assert.True(Search().MissingResources.activeSelf);
		// Backdates the last free game by FreeGameMinutes, so the wait is over and the ad is
		// offered again.
		Used("lastFreeGame", MonoSingleton<Config>.Instance.FreeGameMinutes);
		Assert.True(Search().WatchAdButton.activeSelf);
	}, NoEnergy);

	[Fact]
	public void RetryAdAfterTheResultStartsOneFreeMatch() => WithAds(() =>
	{
		Search().ClickStart();
		GiveUp();
		var result = View<SpGameResultView>();
		// After a lost match the result offers an ad for a retry.
		Assert.True(result.WatchAdButton.activeSelf);
		Live(result.ClickWatchAd);
		Frames.Run(5f);
		// The retry counts as the second start and is marked as a free game.
		Assert.Equal(2, Starts);
		Assert.True(AdsMediator.CurrentGameIsFree);
		// A later rewarded video grants only its own reward: the match goes on.
		var game = Singleton<CurrentGameModel>.Instance.GetGame();
		// With no jokers, the joker button plays its own rewarded video; the game object must stay
		// the same.
		View<FiftyFiftyJokerView>().OnJokerClicked();
		Frames.Run(1f);
		Assert.Same(game, Singleton<CurrentGameModel>.Instance.GetGame());
	}, NoJokers, OneEnergy);

	/// <summary>
	/// Stores the time that many minutes back as DateTime.ToBinary text, in local time.
	/// </summary>
	static void Used(string key, double minutesAgo) => Singleton<DataManagement>.Instance.Set(key, DateTime.Now.AddMinutes(-minutesAgo).ToBinary().ToString());

	[Fact]
	public void FreeJokerAdGivesOneUseAndWaitsBeforeTheNext() => WithAds(() =>
	{
		var used = new List<JokerType>();
		Get<UseJokerSignal>().AddListener(used.Add);
		var fifty = View<FiftyFiftyJokerView>();
		var time = View<TimeJokerView>();
		Live(() => Search().ClickStart());
		// With no jokers, both jokers offer an ad at the start of the match.
		Assert.True(fifty.WatchAd.activeSelf && time.WatchAd.activeSelf);
		fifty.OnJokerClicked();
		Assert.Equal(new[] { JokerType.FiftyFifty }, used);
		// The free fifty-fifty leaves 2 visible answers and the joker count still at 0.
		Assert.Equal(2, Singleton<CurrentGameModel>.Instance.GetGame().GetCurrentQuestion().Answers.Count(a => a.IsVisible));
		Assert.Equal(0, CurrentUser.currency.get(ResourceType.FiftyFiftyJoker));
		// After one free joker the time joker neither offers an ad nor reacts until the wait is
		// over.
		Assert.False(time.WatchAd.activeSelf || time.GetComponent<Button>().interactable);
		GiveUp();
		View<SpGameResultView>().ClickClose();
		Frames.Run(1f);
		// Backdating the last free joker by FreeJokerMinutes makes the ad available in the next
		// match.
		Used("lastFreeJoker", MonoSingleton<Config>.Instance.FreeJokerMinutes);
		Live(() => Search().ClickStart());
		Assert.True(time.WatchAd.activeSelf);
	}, NoJokers);

	[Fact]
	public void WithoutAnAdNoFreeGameOrJokerIsGiven()
	{
		SavedElsewhere(NoEnergy);
		// Without an ad on offer, watching gives nothing: no match starts within 3 s.
		Search().ClickWatchAd();
		Frames.Run(3f);
		Assert.False(Shown(Layer.Game));
		SavedElsewhere(NoJokers, OneEnergy);
		Live(() => Search().ClickStart());
		var fifty = View<FiftyFiftyJokerView>();
		// Without jokers and without an ad, the joker neither offers one nor reacts.
		Assert.False(fifty.WatchAd.activeSelf || fifty.GetComponent<Button>().interactable);
	}

	/// <summary>What run printed (the stand-ins' screens and the game's log).</summary>
	static string Log(Action run)
	{
		var old = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		// Console output is restored in finally even if run throws.
		try { run(); } finally { Console.SetOut(old); }
		return log.ToString();
	}

	[Fact]
	public void InterstitialShowsWithinTheLostCounts() => WithAds(() =>
	{
		var config = MonoSingleton<Config>.Instance;
		var shown = new List<int>();
		// Loses InterstitialLostMax matches in a row and counts the interstitial starts printed
		// during each.
		for (int game = 1; game <= config.InterstitialLostMax; game++)
			shown.Add(Log(() =>
			{
				Live(() => Search().ClickStart());
				GiveUp();
				View<SpGameResultView>().ClickClose();
				Frames.Run(1f);
			}).Split("InterstitialAdsStarted").Length - 1);
		// No interstitial in the first InterstitialLostMin - 1 games, and exactly one in all of
		// them.
		Assert.Equal(0, shown.Take(config.InterstitialLostMin - 1).Sum());
		Assert.Equal(1, shown.Sum());
	});

	[Fact]
	public void AWonMatchWithAJokerBringsItsBadgesOnce()
	{
		var collected = new List<string>();
		Get<CollectBadgeSignal>().AddListener(a => collected.Add(a.getClass()));
		Live(() => Search().ClickStart());
		var game = Singleton<CurrentGameModel>.Instance.GetGame();
		for (int i = 0; i < game.Questions.Count; i++)
		{
			Assert.True(Until(() => game.CurrentQuestionIndex == i && View<AnswerView>().GetComponent<Button>().interactable));
			// The fifty-fifty is used only on the first question.
			if (i == 0) View<FiftyFiftyJokerView>().OnJokerClicked();
			var question = game.GetCurrentQuestion();
			// Picks a visible answer that is right for the first three questions and wrong for the
			// rest.
			UnityEngine.Object.FindObjectsOfType<AnswerView>().First(a => question.Answers[a.Index].IsVisible && (question.Answers[a.Index].ID == question.GetRightAnswer()) == i < 3).PressAnswerButton();
		}
		// A win, not perfect: one chest, whose collection saves the user.
		var result = View<SpGameResultView>();
		Assert.True(Until(() => Shown(Layer.SpGameResult) && result.CollectButton.activeSelf));
		result.ClickCollectRewards();
		result.ClickGetRewardRewards();
		// Collecting the chest brings the joker badge, whose name and image the badge layer then
		// shows.
		Assert.True(Until(() => Shown(Layer.CollectBadge) && collected.Contains("UserAchievementUseJoker1")));
		Assert.Equal("Use 1 joker", View<CollectBadgeView>().BadgeName.text);
		Assert.Equal("FirstAid", View<CollectBadgeView>().BadgeImage.sprite.name);
		// A later save of the challenges brings none again.
		Frames.Run(4f);
		Live(() => Search().ClickStart());
		GiveUp();
		View<SpGameResultView>().ClickClose();
		Frames.Run(4f);
		// A later match and save bring no badge again: the list holds only the first two, in
		// order.
		Assert.Equal(new[] { "UserAchievementWinChallenges1", "UserAchievementUseJoker1" }, collected);
	}

	[Fact]
	public void KnowledgePassListsTheBadgesAndABadgeOpensItsInfo()
	{
		var view = View<KnowledgePassView>();
		view.ShowOwnProfile();
		Frames.Step();
		Assert.True(Shown(Layer.KnowledgePass));
		// The knowledge pass lists one entry for each achievement of the user.
		Assert.Equal(CurrentUser.achievements.achievements.Count, view.Container.childCount);
		var badge = view.Container.GetChild(0);
		Assert.True(badge.Find("Locked").gameObject.activeSelf);
		badge.GetComponent<Button>().onClick.Invoke();
		Assert.True(Shown(Layer.BadgeInfo));
		Assert.Equal("Win 1 challenges", View<BadgeInfoView>().BadgeName.text);
		// The first badge is locked, and its info layer shows the mask.
		Assert.True(View<BadgeInfoView>().Mask.activeSelf);
	}

	[Fact]
	public void SettingsSignServicesInAndOutAndAScreenSignsInFirst()
	{
		View<OpenMenuView>().ClickSettings();
		var view = View<SettingsView>();
		Assert.True(view.ServicesOnButton.activeSelf);
		view.ClickServicesLogout();
		// Logging out of the game services switches the settings to the Off button.
		Assert.False(Prime31.PlayGameServices.isSignedIn());
		Assert.True(view.ServicesOffButton.activeSelf);
		view.ClickLeaderboard();
		// Opening the leaderboard while signed out signs in first.
		Assert.True(Prime31.PlayGameServices.isSignedIn());
		Assert.True(view.ServicesOnButton.activeSelf);
		view.ClickServicesLogout();
		view.ClickServicesLogin();
		// The login button signs in again as well.
		Assert.True(Prime31.PlayGameServices.isSignedIn());
		Assert.True(view.ServicesOnButton.activeSelf);
	}

	[Fact]
	public void OnADesktopBuildTheAchievementsAndTheLeaderboardOpenAfterOneSignIn()
	{
		// The action passed to Restart sets a desktop build, which uses the default achievement
		// engine.
		Restart(() => GeneralConfig.buildType = GeneralConfig.BUILD_TYPE.STANDALONE);
		Assert.True(Until(() => AchievementLibrary.Instance.Engine is AchievementEngineDefault));
		View<OpenMenuView>().ClickSettings();
		var view = View<SettingsView>();
		view.ClickAchievements();
		view.ClickLeaderboard();
		// Opening both screens after one another leaves no failed sign-in recorded.
		Assert.False(AchievementLibrary.Instance.LastAuthFailed);
	}
}
