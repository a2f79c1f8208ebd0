/*
 * Plays multiplayer games between the player, who starts a new game in the constructor, and
 * opponent accounts that act only through direct server calls. As puts a session in front of the
 * fields and returns the reply's data. At walks parsed JSON by string keys and list indexes. Tests
 * mix clicks on lobby, category, game and result views with checks of the game the server stores,
 * so each step of a defy, round and result is seen from both sides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Multiplayer: new game, favourite category, rounds and result, lobby, defies, give up; the opponent is another account.</summary>
public class MultiplayerTests : GameTest
{
	public MultiplayerTests(ServerFixture server) : base(server)
	{
		// Each test starts as a new player: wait for the intro, start a new game, then run one
		// second of frames once the user exists.
		Until(() => Shown(Layer.Intro));
		View<ConnectHomeView>().ClickNewGame();
		Assert.True(Until(() => CurrentUser != null));
		Frames.Run(1f);
	}

	/// <summary>
	/// The cast holds only once a multiplayer game is current.
	/// </summary>
	static MultiplayerGame Game => (MultiplayerGame)CurrentGameModel.Instance.GetGame();

	/// <summary>
	/// Child transforms in order; ChooseCategory relies on this order matching the game's category
	/// list.
	/// </summary>
	static List<Transform> Slots(Transform container) { return Enumerable.Range(0, container.childCount).Select(container.GetChild).Where(t => t != null).ToList(); }

	static void Click(Transform button) { button.GetComponent<Button>().onClick.Invoke(); }

	/// <summary>
	/// An int in path indexes a list; any other key is cast to string and looks up a dictionary.
	/// For example, At&lt;string&gt;(data, "user", "id") reads data["user"]["id"].
	/// </summary>
	static T At<T>(object json, params object[] path) { foreach (var key in path) json = key is int i ? ((List<object>)json)[i] : ((Dictionary<string, object>)json)[(string)key]; return (T)json; }

	/// <summary>Another device: a new account; returns its id, nickname and session fields.</summary>
	(string, string, (string, string)[]) Opponent()
	{
		// A random ten-character nickname keeps opponent accounts distinct between tests.
		string name = "mp" + Guid.NewGuid().ToString("N").Substring(0, 10);
		// The session is empty because the account does not exist yet.
		var data = As(new (string, string)[0], "accounts/create/email", ("email", name + "@test.io"), ("password", "pw"), ("nickname", name));
		// The session pair has the field shape As expects, so later calls can put it first.
		return (At<string>(data, "user", "id"), name, new[] { ("accessToken", At<string>(data, "AccessToken")), ("cognitoID", At<string>(data, "cognito", "IdentityId")) });
	}

	Dictionary<string, object> As((string, string)[] session, string endpoint, params (string, string)[] fields)
	{
		return (Dictionary<string, object>)Ask(endpoint, session.Concat(fields).ToArray())["data"];
	}

	/// <summary>The game as the server stores it, asked by a player.</summary>
	Dictionary<string, object> Stored((string, string)[] session, string id) { return At<Dictionary<string, object>>(As(session, "game/get", ("gameIDs[0]", id)), "games", 0); }

	/// <summary>The opponent defies the player; returns the game.</summary>
	Dictionary<string, object> Defy((string, string)[] session) { return At<Dictionary<string, object>>(As(session, "game/start/new", ("opponentID", CurrentUser.getId())), "game"); }

	/// <summary>
	/// The opponent chooses the first category and, all rightly or all wrongly, answers the seven questions its game
	/// plays: all but the third of each other category.
	/// </summary>
	void OpponentPlays((string, string)[] session, Dictionary<string, object> game, bool right)
	{
		string id = (string)game["id"];
		// The first offered category of round 0 is chosen, sent as text.
		As(session, "game/play/selectFavoriteCategory", ("gameID", id), ("categoryID", At<object>(game, "rounds", 0, "availableCategories", 0).ToString()));
		// Indices 5 and 8 are left out and the rest map question id to answer. A wrong answer is
		// right % 4 + 1, which differs from any positive right answer: 4 gives 1, 2 gives 3.
		var answers = At<List<object>>(game, "questions").Where((q, i) => i != 5 && i != 8).Select(q => At<Dictionary<string, object>>(q, "data"))
			.ToDictionary(q => q["id"].ToString(), q => right ? (long)q["right_answer"] : (long)q["right_answer"] % 4 + 1);
		// All answers go up in one call as a JSON object.
		As(session, "game/play/answerQuestions", ("gameID", id), ("answers", MiniJSON.Json.Serialize(answers)));
	}

	void NewGame(string opponent)
	{
		// Dispatching with the opponent's id starts a game against that account, which
		// NewGameOpensTheFavouriteCategoryChoice shows to be a Defy.
		Get<PreloadMultiplayerGameSignal>().Dispatch(opponent);
		Assert.True(Until(() => Shown(Layer.FavouriteCategory)));
	}

	void Accept(string id)
	{
		// The defy slot is found by its object name, which TheLobbyListsTheGamesAndTheDefies shows
		// is the game id.
		Click(Slots(OpenLobby().DefyContainer).Single(slot => slot.name == id).Find("Accept"));
		Assert.True(Until(() => Shown(Layer.FavouriteCategory)));
	}

	/// <summary>Clicks the index-th category of the choice; returns its id.</summary>
	int ChooseCategory(int index)
	{
		Click(Slots(View<FavouriteCategoryView>().Container)[index]);
		// Slot order matches GetAvailableCategories, so the same index gives the clicked
		// category's id.
		return Game.GetAvailableCategories()[index];
	}

	MultiplayerView OpenLobby()
	{
		View<MainMenuView>().ClickMultiplayer();
		// One second of frames lets the Multiplayer layer show before it is checked.
		Frames.Run(1f);
		Assert.True(Shown(Layer.Multiplayer));
		return View<MultiplayerView>();
	}

	/// <summary>Answers every question of the round through the answer buttons, all rightly or all wrongly, until the result shows.</summary>
	SpGameResultView PlayRound(bool right)
	{
		var view = View<GameView>();
		for (int i = 0; i < Game.Questions.Count; i++)
		{
			// Waits until the game is on question i and the view shows its text with clickable
			// answers, so no click lands on the previous question.
			Assert.True(Until(() => Game.CurrentQuestionIndex == i && view.QuestionText.text == Game.GetCurrentQuestion().GetTxtQuestion() && view.AnswerButtons[0].interactable));
			var question = Game.GetCurrentQuestion();
			// Picks the first answer whose "is right" test equals the wanted outcome: the right
			// answer, or the first wrong one.
			view.AnswerButtons[question.Answers.FindIndex(a => a.ID == question.GetRightAnswer() == right)].onClick.Invoke();
		}
		Assert.True(Until(() => Shown(Layer.SpGameResult)));
		// Six simulated seconds run before callers read the result view's texts.
		Frames.Run(6f);
		return View<SpGameResultView>();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void NewGameOpensTheFavouriteCategoryChoice(bool friend)
	{
		var (opponent, _, session) = Opponent();
		// A friend game starts through the signal with the opponent's id; otherwise the lobby's
		// New Game button is used.
		if (friend) Get<PreloadMultiplayerGameSignal>().Dispatch(opponent);
		else View<MultiplayerView>().ClickNewGame();
		Assert.True(Until(() => Shown(Layer.FavouriteCategory)));
		Assert.Same(Config.Instance.MultiplayerChallengeConfig, Game.ChallengeConfig);
		Assert.Equal(friend ? GameType.Defy : GameType.Normal, Game.GetType());
		var slots = Slots(View<FavouriteCategoryView>().Container).Select(t => t.GetComponent<Text>().text);
		// Each slot's label is the category id cast to Topic and printed, in the order of
		// GetAvailableCategories.
		Assert.Equal(Game.GetAvailableCategories().Select(c => ((Topic)c).ToString()), slots);
		// Only in a friend game does the opponent see the same game id among its defies.
		if (friend) Assert.Equal(Game.getId(), At<string>(As(session, "game/get"), "defies", 0, "id"));
	}

	[Fact]
	public void ChoosingTheFavouriteCategoryStartsTheRoundWithItsBonusQuestion()
	{
		var (opponent, _, session) = Opponent();
		NewGame(opponent);
		int category = ChooseCategory(1);
		Assert.True(Until(() => Shown(Layer.Game) && !Shown(Layer.FavouriteCategory)));
		// The round has seven questions, and the last one, index 6, is of the chosen category.
		Assert.Equal(7, Game.Questions.Count);
		Assert.Equal(category, Game.Questions[6].GetTopicId());
		// The server stores the player as user 1, with the round started and the chosen favourite
		// category.
		var side = At<Dictionary<string, object>>(As(session, "game/get"), "defies", 0, "roundsUser1", 0);
		Assert.Equal("STARTED", side["answer_state"]);
		Assert.Equal((long)category, side["favorite_category"]);
	}

	[Fact]
	public void PlayingFirstUploadsTheAnswersAndTheRoundEndsWhenTheOpponentHasPlayed()
	{
		var (opponent, _, session) = Opponent();
		NewGame(opponent);
		ChooseCategory(0);
		var result = PlayRound(true);
		// Having played first, the player sees the result waiting and the opponent's points as ?.
		Assert.True(result.WaitingText.activeSelf);
		Assert.Equal("?", result.OpponentPointCounter.text);
		var game = Stored(session, Game.getId());
		Assert.Equal("FINISHED", At<string>(game, "roundsUser1", 0, "answer_state"));
		Assert.Equal(7, At<List<object>>(game, "roundsUser1", 0, "roundQuestions").Count);
		// The opponent accepts and answers all wrongly, which finishes the game and counts a loss
		// in the opponent's stats.
		As(session, "game/start/defy/accept", ("gameID", Game.getId()));
		OpponentPlays(session, game, false);
		Assert.Equal("FINISHED", Stored(session, Game.getId())["state"]);
		Assert.Equal(1L, At<long>(As(session, "accounts/refresh"), "user", "stats", "nbGameLose"));
		// The finished game's slot shows the result; collecting it takes the game off the lobby.
		string id = Game.getId();
		Click(Slots(OpenLobby().GameContainer).Single());
		Assert.True(Until(() => Shown(Layer.SpGameResult)));
		Frames.Run(6f);
		Assert.True(result.WinText.activeSelf);
		// Seven right answers against none from the opponent.
		Assert.Equal(("7", "0"), (result.PlayerPointCounter.text, result.OpponentPointCounter.text));
		result.ClickCollectRewards();
		result.ClickGetRewardRewards();
		Assert.True(Until(() => Shown(Layer.Multiplayer) && Slots(View<MultiplayerView>().GameContainer).Count == 0));
		// Collecting marks the player's side, user 1, as collected on the server.
		Assert.True(Until(() => (long)Stored(session, id)["user_1_collected"] == 1));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void WhenBothHavePlayedTheResultShowsAndClosingItFinishesTheGame(bool win)
	{
		var (_, _, session) = Opponent();
		// Here the opponent starts the game, so it is user 1 and plays first, answering wrongly
		// when the player is to win.
		var game = Defy(session);
		OpponentPlays(session, game, !win);
		Accept((string)game["id"]);
		ChooseCategory(0);
		var result = PlayRound(win);
		Assert.True((win ? result.WinText : result.LostText).activeSelf);
		// The result shows user 1 (the opponent, who played first) on the left, the player on the right.
		Assert.Equal((win ? "0" : "7", win ? "7" : "0", CurrentUser.getDisplayName()), (result.PlayerPointCounter.text, result.OpponentPointCounter.text, result.OpponentName.text));
		if (win)
		{
			result.ClickCollectRewards();
			result.ClickGetRewardRewards();
		}
		else result.ClickClose();
		Assert.True(Until(() => Shown(Layer.Multiplayer)));
		Frames.Run(1f);
		Assert.Empty(Slots(View<MultiplayerView>().GameContainer));
		// The player is user 2 here.
		Assert.Equal(1L, Stored(session, (string)game["id"])["user_2_collected"]);
	}

	[Fact]
	public void ADrawnRoundBringsANewRoundOnThePlayersTurn()
	{
		var (_, _, session) = Opponent();
		var game = Defy(session);
		// Both sides answer all wrongly, 0 to 0, so the round is drawn.
		OpponentPlays(session, game, false);
		Accept((string)game["id"]);
		ChooseCategory(0);
		Assert.True(PlayRound(false).DrawText.activeSelf);
		View<SpGameResultView>().ClickClose();
		Click(Slots(OpenLobby().GameContainer).Single());
		Assert.True(Until(() => Shown(Layer.FavouriteCategory)));
		// After the draw the game holds a second round, and it is the player's turn.
		Assert.Equal(2, Game.rounds.Count);
		Assert.Equal(GameUserState.YourTurn, Game.GetUserState(CurrentUser.getId()));
	}

	[Fact]
	public void TheLobbyListsTheGamesAndTheDefies()
	{
		var (_, name, session) = Opponent();
		var (other, otherName, _) = Opponent();
		var defy = Defy(session);
		NewGame(other);
		var lobby = OpenLobby();
		var game = Slots(lobby.GameContainer).Single();
		// Game slots are named by game id and labelled with the opponent's nickname; defy slots
		// likewise, with the defying account's nickname.
		Assert.Equal((Game.getId(), otherName), (game.name, game.GetComponent<Text>().text));
		var slot = Slots(lobby.DefyContainer).Single();
		Assert.Equal(((string)defy["id"], name), (slot.name, slot.GetComponent<Text>().text));
	}

	[Fact]
	public void AcceptingADefyOpensTheFavouriteCategoryChoice()
	{
		var (_, _, session) = Opponent();
		string id = (string)Defy(session)["id"];
		Click(Slots(OpenLobby().DefyContainer).Single().Find("Accept"));
		Assert.True(Until(() => Shown(Layer.FavouriteCategory) && !Shown(Layer.Multiplayer)));
		Assert.Equal(id, Game.getId());
		// Accepting moves the stored game to IN_PROGRESS.
		Assert.Equal("IN_PROGRESS", Stored(session, id)["state"]);
	}

	[Fact]
	public void DecliningADefyTakesItOffTheList()
	{
		var (_, _, session) = Opponent();
		Defy(session);
		var lobby = OpenLobby();
		Click(Slots(lobby.DefyContainer).Single().Find("Decline"));
		Assert.True(Until(() => Slots(lobby.DefyContainer).Count == 0));
		// Declining also removes the game from the opponent's games list.
		Assert.Empty(At<List<object>>(As(session, "game/get"), "games"));
	}

	[Fact]
	public void GivingUpEndsTheGameAsLost()
	{
		var (_, _, session) = Opponent();
		var game = Defy(session);
		OpponentPlays(session, game, true);
		Accept((string)game["id"]);
		ChooseCategory(0);
		var view = View<GameView>();
		// Waits until the close button can be clicked on the Game layer before giving up.
		Assert.True(Until(() => view.CloseButton.interactable && Shown(Layer.Game)));
		view.CloseButton.onClick.Invoke();
		Assert.True(Until(() => Shown(Layer.GiveUp)));
		View<GiveUpView>().ClickConfirm();
		Assert.True(Until(() => Shown(Layer.SpGameResult)));
		Assert.True(View<SpGameResultView>().LostText.activeSelf);
		// The round goes up with no answers, so the opponent wins it.
		Assert.True(Until(() => (string)Stored(session, (string)game["id"])["state"] == "FINISHED"));
		// The player's round, user 2's, was sent with no answers.
		Assert.Empty(At<List<object>>(Stored(session, (string)game["id"]), "roundsUser2", 0, "roundQuestions"));
		Assert.Equal(1L, At<long>(As(session, "accounts/refresh"), "user", "stats", "nbGameWin"));
	}
}
