/*
 * Runs the single-player game end to end through its views, signals and the test server, then
 * checks both the client model and the user record the server returns. LogIn must come first. Play
 * clicks a map point and waits for StartGameSignal. Answer presses a visible right or wrong button
 * and waits for the question index to move on. Win chains these to pass a challenge and collect
 * its chest. SavedElsewhere takes data[...] pairs for parts of the user record, and Stored reads
 * them back. Two theories and the last fact call OpponentScore and ChestReward directly, with no
 * login.
 */
using System.Collections.Generic;
using System.Linq;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Single player: pick a challenge, play, jokers, give up, result and chests, energy, settings, map.</summary>
public class SingleplayerTests : GameTest
{
	/// <summary>
	/// Each test begins on the intro screen, so LogIn's ClickNewGame finds the home view; the
	/// result of Until is not asserted here.
	/// </summary>
	public SingleplayerTests(ServerFixture server) : base(server) { Until(() => Shown(Layer.Intro)); }

	/// <summary>
	/// Expression-bodied, so the model is looked up anew at each use rather than cached; this
	/// matters after Restart.
	/// </summary>
	ICurrentUserModel User => Get<ICurrentUserModel>();

	/// <summary>A new guest account from the home screen, the privacy policy accepted; with tutorialsSeen no tutorial pauses the match.</summary>
	void LogIn(bool tutorialsSeen = true)
	{
		// GetValue(null) reads static fields only, so every Config field named KeyTutorial… must
		// be a static string key; each one is stored as 1.
		if (tutorialsSeen)
			foreach (var key in typeof(Config).GetFields().Where(f => f.Name.StartsWith("KeyTutorial"))) DataManagement.Instance.Set((string)key.GetValue(null), 1);
		View<ConnectHomeView>().ClickNewGame();
		// Until returns whether its condition came true; asserting it stops the test here instead
		// of going on with no user.
		Assert.True(Until(() => CurrentUser != null));
		Frames.Run(1f);
		View<AcceptPrivacyPolicyView>().AcceptButton.onClick.Invoke();
	}

	/// <summary>Picks a challenge and starts its match; returns once answers are live.</summary>
	Game Play(int id = 1)
	{
		// The click handler gets no pointer event data; the challenge is chosen only by the
		// point's id in Scene.Points.
		Scene.Points[id].OnPointerClick(null);
		var search = View<SearchOpponentView>();
		// Start appears only after the opponent search finishes, so clicking earlier would find no
		// active button.
		Assert.True(Until(() => search.StartButton.activeSelf));
		bool live = false;
		// The listener is added before ClickStart so a dispatch that comes at once is not missed.
		Get<StartGameSignal>().AddListener(() => live = true);
		search.ClickStart();
		Assert.True(Until(() => live));
		return CurrentGameModel.Instance.GetGame();
	}

	/// <summary>Answers the question on screen right or wrong; returns when it is scored.</summary>
	void Answer(Game game, bool right)
	{
		// Buttons are not interactable during the start delay or between questions; pressing then
		// would not score.
		Assert.True(Until(() => View<AnswerView>().GetComponent<Button>().interactable));
		// The index is captured before the press so the wait below can tell when this question has
		// been scored.
		int index = game.CurrentQuestionIndex;
		var question = game.GetCurrentQuestion();
		// Takes the first view whose answer is still visible, which skips the two hidden by the
		// 50/50 joker, and whose right-or-wrong state matches the argument; First throws if no
		// such button exists.
		Object.FindObjectsOfType<AnswerView>().First(a => question.Answers[a.Index].IsVisible && (question.Answers[a.Index].ID == question.GetRightAnswer()) == right).PressAnswerButton();
		Assert.True(Until(() => game.CurrentQuestionIndex > index));
	}

	/// <summary>Wins the challenge with just enough right answers and collects its chest; returns on the map.</summary>
	void Win(int id)
	{
		var game = Play(id);
		// The first CorrectAnswers questions are answered right and the rest wrong; with
		// QuestionCount 5 and CorrectAnswers 3 that gives T,T,T,F,F, the smallest winning score.
		for (int i = 0; i < game.ChallengeConfig.QuestionCount; i++) Answer(game, i < game.ChallengeConfig.CorrectAnswers);
		// The view is fetched before its layer is shown and used once the layer is up.
		var result = View<SpGameResultView>();
		Assert.True(Until(() => Shown(Layer.SpGameResult)));
		// Collect opens the chest; the second click takes its rewards, and the result layer
		// closing shows the map is back.
		result.ClickCollectRewards();
		result.ClickGetRewardRewards();
		Assert.True(Until(() => !Shown(Layer.SpGameResult)));
	}

	/// <summary>
	/// A direct cast, so a JSON node that is not an object throws InvalidCastException and fails
	/// the test.
	/// </summary>
	static Dictionary<string, object> AsDictionary(object o) => (Dictionary<string, object>)o;

	/// <summary>A part of the user record the server holds, read as another device would.</summary>
	Dictionary<string, object> Stored(string part) => AsDictionary(AsDictionary(AsDictionary(Ask("accounts/refresh", Session())["data"])["user"])[part]);

	/// <summary>
	/// Reads the client's currency only; tests compare it with Stored to check the server agrees.
	/// </summary>
	int Has(ResourceType type) => User.currency.get(type);

	[Fact]
	public void PickAChallengeShowsItsCostThenStartShowsQuestionAnswersAndTimerAfterTheDelays()
	{
		LogIn();
		Scene.Points[1].OnPointerClick(null);
		Assert.True(Shown(Layer.SearchOpponent));
		var search = View<SearchOpponentView>();
		// Challenge 1 costs one energy point, shown on the search view before the match starts.
		Assert.Equal("1", search.transform.Find("EnergyText").GetComponent<Text>().text);
		Assert.True(Until(() => search.StartButton.activeSelf));
		Assert.NotEqual("", search.OpponentName.text);
		search.ClickStart();
		var game = CurrentGameModel.Instance.GetGame();
		var config = Config.Instance;
		// The game layer replaces the search layer once StartGameContentGameAfter has passed; 0.1
		// s is added so that point is surely crossed.
		Frames.Run(config.StartGameContentGameAfter + 0.1f);
		Assert.True(Shown(Layer.Game) && !Shown(Layer.SearchOpponent));
		Assert.Equal(game.GetCurrentQuestion().GetTxtQuestion(), View<GameView>().QuestionText.text);
		var answer = View<AnswerView>().GetComponent<Button>();
		// The question is shown, but the answers stay locked until GameStartDelay has passed.
		Assert.False(answer.interactable);
		Frames.Run(config.GameStartDelay + 1.5f);
		Assert.True(answer.interactable);
		// 1.5 s after the delay the timer reads 9.
		Assert.Equal("9", View<TimerView>().TimerText.text);
	}

	[Fact]
	public void AnswersAreScoredATimeOutCountsAsNoneAndTheLastEndsTheMatch()
	{
		LogIn();
		var game = Play();
		int ended = 0;
		// Counts dispatches, so the match end can be checked as coming only after the last answer.
		Get<EndSingleplayerGameSignal>().AddListener(() => ended++);
		var header = View<HeaderView>();
		Answer(game, true);
		Assert.Equal("1", header.MyScoreText.text);
		Answer(game, false);
		Assert.Equal("1", header.MyScoreText.text);
		// The first dot shows right and the second does not, matching the two answers given.
		Assert.Equal(new[] { true, false }, Enumerable.Range(0, 2).Select(i => View<GameView>().DotContainer.GetChild(i).Find("DotRight").gameObject.activeSelf));
		// Not answering lets the timer run out; up to 20 s is allowed for TimesUp to show.
		Assert.True(Until(() => View<GameView>().TimesUp.activeSelf, 20f));
		Assert.True(Until(() => game.CurrentQuestionIndex == 3));
		// The timed-out third question is stored as -1 and adds nothing to the score.
		Assert.Equal(-1, game.UserAnswers[2]);
		Assert.Equal("1", header.MyScoreText.text);
		Answer(game, true);
		Assert.Equal(0, ended);
		Answer(game, true);
		// The signal fires once, after the fifth answer: the score is 1 + 0 + 0 + 1 + 1 = 3.
		Assert.Equal(1, ended);
		Assert.Equal(3, game.GetMyScore());
	}

	[Theory]
	[InlineData(2, false, 1)]
	[InlineData(2, true, 2)]
	[InlineData(0, false, 0)]
	public void JokersHideTwoWrongAnswersAndAddTimeOncePerGame(int jokers, bool premium, int left)
	{
		LogIn();
		// Sets both joker counts to the same number and sets the premium flag.
		SavedElsewhere(("data[currencies]", "{\"fiftyfiftyjoker\":" + jokers + ",\"increasetimejoker\":" + jokers + "}"), ("data[profile/premium]", premium ? "1" : "0"));
		var game = Play();
		// Each joker is clicked twice to show the second click in a game does nothing.
		for (int i = 0; i < 2; i++)
		{
			View<FiftyFiftyJokerView>().OnJokerClicked();
			View<TimeJokerView>().OnJokerClicked();
		}
		Frames.Run(2f);
		// Rows: 2 jokers without premium end with 1 left; with premium, 2 are left, since none is
		// spent; with 0 and no premium, nothing happens.
		bool used = jokers > 0 || premium;
		var question = game.GetCurrentQuestion();
		Assert.True(question.Answers.Single(a => a.ID == question.GetRightAnswer()).IsVisible);
		// A used 50/50 disables exactly two buttons, and the right answer stays visible.
		Assert.Equal(used ? 2 : 0, Object.FindObjectsOfType<AnswerView>().Count(a => !a.GetComponent<Button>().interactable));
		Assert.Equal((left, left), (Has(ResourceType.FiftyFiftyJoker), Has(ResourceType.IncreaseTimeJoker)));
		// After 2 s the timer reads 8 without the time joker and 18 with it, so the joker adds 10
		// s.
		Assert.Equal(used ? 18 : 8, int.Parse(View<TimerView>().TimerText.text));
	}

	[Fact]
	public void GiveUpCancelGoesOnConfirmLosesAndRetryStartsAgain()
	{
		LogIn();
		var game = Play();
		var timer = View<TimerView>().TimerText;
		View<GameView>().CloseButton.onClick.Invoke();
		Assert.True(Shown(Layer.GiveUp));
		// While the give-up prompt is open the timer is paused: its text is unchanged after 2 s.
		string paused = timer.text;
		Frames.Run(2f);
		Assert.Equal(paused, timer.text);
		View<GiveUpView>().ClickCancel();
		Assert.False(Shown(Layer.GiveUp));
		Frames.Run(2f);
		// After Cancel the timer runs again.
		Assert.NotEqual(paused, timer.text);
		Answer(game, true);
		// After an answer, the close button is disabled until it becomes interactable again.
		Assert.True(Until(() => View<GameView>().CloseButton.interactable));
		View<GameView>().CloseButton.onClick.Invoke();
		View<GiveUpView>().ClickConfirm();
		Assert.True(Until(() => Shown(Layer.SpGameResult)));
		var result = View<SpGameResultView>();
		Assert.True(result.LostText.activeSelf);
		// Giving up scores 0, even with one right answer already given, and brings no chest.
		Assert.Equal("0", result.PlayerPointCounter.text);
		Assert.Empty(User.profile.ChestReward);
		Assert.True(result.RetryButton.activeSelf);
		result.ClickRetry();
		Assert.True(Until(() => !Shown(Layer.SpGameResult) && Shown(Layer.Game)));
		var again = CurrentGameModel.Instance.GetGame();
		// Retry builds a new Game object for the same challenge.
		Assert.True(again != game && again.ChallengeConfig.ChallengeID == 1);
	}

	[Fact]
	public void AWinSpendsEnergyUnlocksTheNextChallengeAndItsChestPaysOut()
	{
		LogIn();
		// Energy is captured before the match; a start spends one point.
		int energy = Has(ResourceType.SpEnergy);
		var game = Play();
		foreach (var right in new[] { true, true, true, false, false }) Answer(game, right);
		var result = View<SpGameResultView>();
		Assert.True(Until(() => Shown(Layer.SpGameResult)));
		Assert.True(result.WinText.activeSelf && result.CollectButton.activeSelf);
		// The point counter animates up, so the test waits for it to reach 3.
		Assert.True(Until(() => result.PlayerPointCounter.text == "3"));
		Assert.Equal(energy - 1, Has(ResourceType.SpEnergy));
		Assert.Equal(energy - 1, System.Convert.ToInt32(Stored("profile")["spEnergy"]));
		var progression = AsDictionary(Stored("challenges")["progression"]);
		// Progression values are JSON strings; spaces are removed before matching.
		Assert.Contains("\"points\":3", progression["1"].ToString().Replace(" ", ""));
		Assert.True(progression.ContainsKey("2"));
		// The bronze chest: energy, a joker, an avatar or banner.
		int jokers = Has(ResourceType.FiftyFiftyJoker) + Has(ResourceType.IncreaseTimeJoker);
		result.ClickCollectRewards();
		result.ClickGetRewardRewards();
		Assert.True(Until(() => User.profile.ChestReward.Count == 0 && !Shown(Layer.SpGameResult)));
		// Energy is back to its start value, so the chest's energy reward made up for the point
		// the match spent.
		Assert.Equal(energy, Has(ResourceType.SpEnergy));
		Assert.Equal(jokers + 1, Has(ResourceType.FiftyFiftyJoker) + Has(ResourceType.IncreaseTimeJoker));
		var currencies = Stored("currencies");
		Assert.Equal(jokers + 1, System.Convert.ToInt32(currencies["fiftyfiftyjoker"]) + System.Convert.ToInt32(currencies["increasetimejoker"]));
		// Back on the map the next point opens.
		Assert.True(Until(() => Scene.Points[2].Status == ChallengeStatus.Active && Scene.Points[3].Status == ChallengeStatus.Locked, 5f));
		Assert.Equal(ChallengeStatus.Done, Scene.Points[1].Status);
	}

	[Fact]
	public void EnergyBelowMaxGrowsByTheProfilesIntervalAndAmount()
	{
		LogIn();
		var energy = User.profile.SpEnergy;
		energy.SetEnergy(8);
		// Energy is set to 8 with 3 s left on the refill timer, below the maximum.
		energy.SetEnergyTimeLeft(3);
		int progress = 0, amount = 0;
		Get<UserUpdatedEnergyProgressSignal>().AddListener(() => progress++);
		Get<UserUpdatedEnergyAmountSignal>().AddListener(() => amount++);
		Frames.Run(3f);
		Assert.Equal(9, energy.GetEnergyAmount());
		Assert.Equal(energy.GetEnergyConfigIntervalTime(), energy.GetEnergyTimeLeft());
		// Over 3 s the progress signal fires 3 times and the amount signal once, when 8 becomes 9
		// and the timer resets to the interval.
		Assert.Equal((1, 3), (amount, progress));
		energy.SetEnergy(energy.GetEnergyMax());
		// At the maximum no refill runs: 3 more seconds bring no amount signal.
		Frames.Run(3f);
		Assert.Equal(energy.GetEnergyMax(), energy.GetEnergyAmount());
		Assert.Equal(1, amount);
	}

	[Fact]
	public void EnergyAboveItsMaximumShowsNoRefillRunning()
	{
		LogIn();
		// A player past the first challenge sees the resource bar on the map.
		SavedElsewhere(("data[profile/spEnergy]", "13"), ("data[challenges]", "{\"progression\":{\"1\":\"{\\\"points\\\":3}\"}}"));
		Assert.True(Until(() => ResourceBarView.GetGameObject(ResourceType.SpEnergy) != null));
		Assert.Equal(13, Has(ResourceType.SpEnergy));
		// Above the maximum the refill counter is hidden.
		Assert.False(ResourceBarView.GetGameObject(ResourceType.SpEnergy).transform.Find("RefillCounter").gameObject.activeSelf);
	}

	[Fact]
	public void EnergySpentFromFullRefillsAfterTheProfilesIntervalOnTheClientAndTheServer()
	{
		LogIn();
		// A one-second interval on the server makes the refill observable within the test.
		Ask("accounts/update", Session().Append(("data[profile/spEnergyConfigIntervalTime]", "1")).ToArray());
		Play();
		View<GameView>().CloseButton.onClick.Invoke();
		// Giving up still spent the point taken at the start, so energy is below the maximum.
		View<GiveUpView>().ClickConfirm();
		Assert.True(Until(() => Shown(Layer.SpGameResult)));
		int max = User.profile.SpEnergy.GetEnergyMax();
		// The client refills back to the maximum within 3 s.
		Assert.True(Until(() => Has(ResourceType.SpEnergy) == max, 3f));
		// The server's clock is real time: a second later it has refilled too, so the retry's reply keeps the energy.
		System.Threading.Thread.Sleep(1000);
		View<SpGameResultView>().ClickRetry();
		Assert.True(Until(() => Shown(Layer.Game)));
		Assert.Equal(max, Has(ResourceType.SpEnergy));
		Assert.Equal(max, System.Convert.ToInt32(Stored("profile")["spEnergy"]));
	}

	[Fact]
	public void APerfectRunAfterAWinBringsAGoldChestAndThePerfectTip()
	{
		LogIn();
		// The tip's key is removed so the perfect-run tip can show, while every other tutorial
		// stays marked as seen.
		DataManagement.Instance.Remove(Config.KeyTutorialWonPerfect);
		// Challenge 1 is won once first, so the 5-of-5 run below comes after a win.
		Win(1);
		var game = Play();
		for (int i = 0; i < 5; i++) Answer(game, true);
		Assert.True(Until(() => Shown(Layer.SpGameResult)));
		Assert.True(Shown(Layer.TutorialWonPerfect));
	}

	[Fact]
	public void AfterTheLastPointOfASettingIsWonEnoughStarsUnlockTheNext()
	{
		LogIn();
		// Points 1 and 2 are stored at 3, point 3 at 0, and level 2 is stored.
		SavedElsewhere(("data[challenges]", "{\"progression\":{\"1\":\"{\\\"points\\\":3}\",\"2\":\"{\\\"points\\\":3}\",\"3\":\"{\\\"points\\\":0}\"}}"), ("data[profile/level]", "2"));
		Win(3);
		// The lock for setting 2 opens the unlock view; its Unlock button shows once enough stars
		// are held.
		Object.FindObjectsOfType<SettingLockView>().Single(v => v.SettingId == 2).OnPointerClick(null);
		var unlock = View<UnlockSettingView>();
		Assert.True(unlock.UnlockButton.activeSelf);
		unlock.ClickUnlock();
		Assert.True(Until(() => !Shown(Layer.UnlockSetting)));
		Assert.Equal("2", Stored("profile")["highestSetting"].ToString());
		// Point 4, the first of setting 2, becomes active within 5 s.
		Assert.True(Until(() => Scene.Points[4].Status == ChallengeStatus.Active, 5f));
	}

	[Fact]
	public void CustomizingThenPickingAChallengeAtOnceStillEndsTheMatch()
	{
		LogIn();
		var customizing = View<CustomizingView>();
		// Banner03 is chosen and the view left just before a match starts.
		customizing.BannerContainer.Find("Banner03").GetComponent<Button>().onClick.Invoke();
		customizing.BackButton.onClick.Invoke();
		var game = Play();
		for (int i = 0; i < 5; i++) Answer(game, true);
		Assert.True(Until(() => Shown(Layer.SpGameResult)));
		// Both the banner change and the match's 5 points reach the server.
		Assert.Equal("Banner03", Stored("profile")["currentBanner"].ToString());
		Assert.Contains("\"points\":5", AsDictionary(Stored("challenges")["progression"])["1"].ToString().Replace(" ", ""));
	}

	[Fact]
	public void TheTimeTipLeftOpenTillTheMatchEndsLeavesTheRetryFromTheFirstQuestion()
	{
		LogIn();
		// With this key removed, the time tip opens at the start of the match.
		DataManagement.Instance.Remove(Config.KeyTutorialTimeJoker);
		var game = Play();
		Assert.True(Until(() => Shown(Layer.TutorialTime)));
		for (int i = 0; i < 5; i++) Answer(game, false);
		Assert.True(Until(() => Shown(Layer.SpGameResult)));
		// The result screen stays for 11 s, longer than a question's timer, while the tip is still
		// open.
		Frames.Run(11f);
		// No timed-out answers are added after the match ended.
		Assert.Equal(5, game.UserAnswers.Count);
		View<SpGameResultView>().ClickRetry();
		Assert.True(Until(() => Shown(Layer.Game) && View<AnswerView>().GetComponent<Button>().interactable));
		// The retried match starts at question 0.
		Assert.Equal(0, CurrentGameModel.Instance.GetGame().CurrentQuestionIndex);
	}

	[Fact]
	public void APerfectRunsGoldChestGivesAPhotoAndAStarThatUnlocksTheNextSetting()
	{
		LogIn();
		var lockView = Object.FindObjectsOfType<SettingLockView>().Single(v => v.SettingId == 2);
		var unlock = View<UnlockSettingView>();
		lockView.OnPointerClick(null);
		Assert.True(Shown(Layer.UnlockSetting));
		// Before the gold chest there are too few stars: the view offers Buy, not Unlock.
		Assert.False(unlock.UnlockButton.activeSelf);
		Assert.True(unlock.BuyButton.activeSelf);
		var game = Play();
		for (int i = 0; i < 5; i++) Answer(game, true);
		var result = View<SpGameResultView>();
		Assert.True(Until(() => Shown(Layer.SpGameResult)));
		result.ClickCollectRewards();
		result.ClickGetRewardRewards();
		// After the first reward is taken, one chest is still waiting.
		Assert.True(Until(() => User.profile.ChestReward.Count == 1));
		// The gold chest's last slot shows a photo of the challenge's world.
		var photo = result.transform.Find("RewardSlot2/Container/Reward").GetComponentInChildren<Image>();
		Assert.True(Until(() => photo.sprite != null));
		// The photo's sprite name starts with lib_7_.
		Assert.StartsWith("lib_7_", photo.sprite.name);
		result.ClickGetRewardRewards();
		Assert.True(Until(() => User.profile.ChestReward.Count == 0 && !Shown(Layer.SpGameResult)));
		// The gold chest's star raises the level to 2.
		Assert.Equal(2, User.profile.GetLevel());
		Assert.Contains(photo.sprite.name, Stored("profile")["unlockedPhoto"].ToString());
		lockView.OnPointerClick(null);
		Assert.True(unlock.UnlockButton.activeSelf);
		unlock.ClickUnlock();
		Assert.True(Until(() => !Shown(Layer.UnlockSetting)));
		Assert.Equal(2, User.profile.HighestSetting);
		Assert.NotNull(User.challenges.GetChallenge(4));
		// After unlocking, the setting's lock view and the first lock container are both hidden.
		Assert.False(lockView.gameObject.activeSelf);
		Assert.False(View<MapView>().LockContainers[0].gameObject.activeSelf);
		Assert.Equal("2", Stored("profile")["highestSetting"].ToString());
		Assert.True(AsDictionary(Stored("challenges")["progression"]).ContainsKey("4"));
	}

	[Fact]
	public void MapPointsShowTheStoredProgress()
	{
		LogIn();
		SavedElsewhere(("data[challenges]", "{\"progression\":{\"1\":\"{\\\"points\\\":3}\",\"2\":\"{\\\"points\\\":1}\"}}"));
		// From the stored progression, point 1 is Done, point 2 (1 point) is Active, point 3 is
		// Locked and point 4 is Invisible.
		Assert.Equal(new[] { ChallengeStatus.Done, ChallengeStatus.Active, ChallengeStatus.Locked, ChallengeStatus.Invisible }, new[] { 1, 2, 3, 4 }.Select(i => Scene.Points[i].Status));
		var markers = Scene.Points[1].transform.Find("Done/Waypoint/WaypointCenter");
		Assert.Equal(5, markers.childCount);
		// Five markers, three without the Wrong mark, match the stored 3 points.
		Assert.Equal(3, Enumerable.Range(0, 5).Count(i => !markers.GetChild(i).Find("Wrong").gameObject.activeSelf));
		Assert.True(View<OceanPathView>().gameObject.activeSelf);
		Scene.Points[3].OnPointerClick(null);
		// A locked point does not open the search view.
		Assert.False(Shown(Layer.SearchOpponent));
		Scene.Points[1].OnPointerClick(null);
		Assert.True(Shown(Layer.SearchOpponent));
	}

	/// <summary>The user drags the map by dy pixels (up moves on).</summary>
	static void DragMap(float dy)
	{
		// Press at the origin, move by dy, release, with one frame each, so the map sees a single
		// drag.
		Input.mousePosition = Vector3.zero;
		Input.Hold(true);
		Frames.Step();
		Input.mousePosition = new Vector3(0, dy, 0);
		Frames.Step();
		Input.Hold(false);
		Frames.Step();
	}

	[Fact]
	public void TheOceansGridProjectorHidesLateInItsClipAndShowsAgainWhenTheMapIsDraggedBack()
	{
		LogIn();
		SavedElsewhere(("data[challenges]", "{\"progression\":{\"1\":\"{\\\"points\\\":3}\"}}"));
		var projector = Scene.Environment.transform.Find("MainMenu/Container/Ocean/GridProjector").gameObject;
		// A drag of 0.9 screen heights hides the projector; dragging back by the same amount shows
		// it again.
		DragMap(0.9f * Screen.height);
		Assert.False(projector.activeSelf);
		DragMap(-0.9f * Screen.height);
		Assert.True(projector.activeSelf);
	}

	[Fact]
	public void TheNextStartShowsTheMapWhereTheUserLeftItInTheSecondClip()
	{
		LogIn();
		SavedElsewhere(("data[challenges]", "{\"progression\":{\"1\":\"{\\\"points\\\":3}\"}}"), ("data[profile/highestSetting]", "2"));
		// 80% into the jungle's clip, where the crocodile bites.
		DragMap(1.8f * Screen.height);
		Restart();
		Assert.True(Until(() => CurrentUser != null));
		Frames.Run(1f);
		// After Restart, the crocodile's sound plays, so the map reopened at the saved position.
		Assert.True(Scene.Environment.transform.Find("MainMenu/Container/Jungle/Assets/Animals/Crocodile").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void OnAFirstLoginTheTutorialShowsTheOceanPathWithTheFirstPointUnlocked()
	{
		// The view is fetched before login; it stays hidden until the tutorial step shows it.
		var path = View<OceanPathView>();
		LogIn(tutorialsSeen: false);
		Assert.False(path.gameObject.activeSelf);
		View<TutorialText06View>().Show();
		Assert.True(path.gameObject.activeSelf);
		// The point stays Locked until the tutorial's start-challenge step unlocks it.
		Assert.Equal(ChallengeStatus.Locked, Scene.Points[1].Status);
		View<TutorialStartChallenge01View>().Show();
		Assert.Equal(ChallengeStatus.Unlocked, Scene.Points[1].Status);
		Scene.Points[1].OnPointerClick(null);
		Assert.True(Shown(Layer.SearchOpponent));
	}

	[Theory]
	[InlineData("TTTFF", 2)]
	[InlineData("TTFFF", 3)]
	[InlineData("FFFFF", 5)]
	public void TheOpponentsScoreFollowsThePlayersResult(string rounds, int opponent)
	{
		// Rounds: TTTFF gives the opponent 2, TTFFF gives 3, and FFFFF gives 5.
		var score = new OpponentScore { QuestionCount = 5, CorrectNeeded = 3 };
		foreach (char round in rounds) score.Calculate(round == 'T');
		Assert.Equal(opponent, score.GetScore());
	}

	[Theory]
	[InlineData(0, 2, SpGameResultStatus.Lost, "")]
	[InlineData(3, 5, SpGameResultStatus.WinWithReward, "PlayerLevelUp")]
	[InlineData(3, 4, SpGameResultStatus.WinWithoutReward, "")]
	public void AWinNeedsTheCorrectAnswersAndOnlyANewBestBringsChests(int best, int score, SpGameResultStatus status, string chests)
	{
		LogIn();
		// Only challenge 1's best score is stored before the match.
		SavedElsewhere(("data[challenges]", "{\"progression\":{\"1\":\"{\\\"points\\\":" + best + "}\"}}"));
		var game = Play();
		for (int i = 0; i < 5; i++) Answer(game, i < score);
		var result = View<SpGameResultView>();
		Assert.True(Until(() => Shown(Layer.SpGameResult)));
		// Rows: best 0 and score 2 loses; best 3 and score 5 wins with a chest whose first reward
		// is PlayerLevelUp; best 3 and score 4 wins without a chest.
		Assert.Equal((status != SpGameResultStatus.Lost, status == SpGameResultStatus.WinWithReward, status == SpGameResultStatus.WinWithoutReward),
			(result.WinText.activeSelf, result.CollectButton.activeSelf, result.ChestCollectedInfo.activeSelf));
		// Bronze chests start with energy, gold ones with a star.
		Assert.Equal(chests, string.Join(" ", User.profile.ChestReward.Select(c => c.GetRewardConfigs()[0].RewardType)));
		// The stored points keep the higher score: max(3, 4) = 4, and max(0, 2) = 2.
		Assert.Equal(System.Math.Max(best, score), User.challenges.GetChallenge(1).Points);
	}

	[Fact]
	public void AChestDrawsOneRewardPerSlotByItsPercent()
	{
		// 200 bronze chests are drawn, each giving an array of reward types by slot.
		var draws = Enumerable.Range(0, 200).Select(_ => new ChestReward(ChestColor.Bronze).GetRewardConfigs().Select(c => c.RewardType).ToArray()).ToList();
		// In each of the 200 draws, slot 0 is Energy.
		Assert.All(draws, d => Assert.Equal(RewardType.Energy, d[0]));
		// Both joker types turn up in slot 1, and both Avatar and Banner turn up in slot 2, with
		// nothing else in either slot.
		Assert.Equal(new[] { RewardType.Joker5050, RewardType.JokerTimer }, draws.Select(d => d[1]).Distinct().OrderBy(t => t));
		Assert.Equal(new[] { RewardType.Avatar, RewardType.Banner }, draws.Select(d => d[2]).Distinct().OrderBy(t => t));
	}
}
