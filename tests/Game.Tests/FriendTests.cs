/*
 * Tests the friends features end to end. Helpers create other accounts directly on the server
 * through Ask and log the player in through the login view. The tests then drive the game by
 * signals and views, checking both the rows on screen and what the server stores. Facebook tests
 * set FB.TestUser and FB.TestFriends and put them back in finally. Map arrows are read as the
 * TextMesh under Scene.Points entries.
 */
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Friends (Facebook friends, friends added by nickname), their profile and arrows on the map, invites, leaderboards.</summary>
public class FriendTests : GameTest
{
	public FriendTests(ServerFixture server) : base(server) { }

	/// <summary>
	/// One counter feeds both Name and FbId, so no number repeats between them: from a count of 0,
	/// Name() then FbId() gives friendtest1 and 880000000002.
	/// </summary>
	static int count;

	static string Name() { return "friendtest" + ++count; }

	/// <summary>
	/// The incremented counter is added to 880000000000 and turned to text; with count at 5 this
	/// gives 880000000006.
	/// </summary>
	static string FbId() { return (880000000000 + ++count).ToString(); }

	static List<User> Friends => UserFriendManager.Instance.Friends;

	/// <summary>Another device makes an account with this nickname (by mail, or by Facebook id fbId) and sends data[...] fields.</summary>
	void Account(string nickname, string fbId = null, params (string, string)[] data)
	{
		// Without fbId the account is made by mail with password pw and an address built from the
		// nickname, the same one Login types later. With fbId it goes through the Facebook login
		// endpoint with that id. Either way the reply's data holds the session.
		var reply = (Dictionary<string, object>)(fbId == null
			? Ask("accounts/create/email", ("email", nickname + "@friends.test"), ("password", "pw"), ("nickname", nickname))
			: Ask("accounts/login/FB", ("fbToken", "stand-in-token-" + fbId), ("data[id]", fbId)))["data"];
		var cognito = (Dictionary<string, object>)reply["cognito"];
		// The caller's data fields come first, then the session and the nickname, all in one
		// update.
		Ask("accounts/update", data.Concat(new[] { ("accessToken", (string)reply["AccessToken"]), ("cognitoID", (string)cognito["IdentityId"]), ("data[nickname]", nickname) }).ToArray());
	}

	/// <summary>The player logs in by mail as a new account.</summary>
	void Login(string nickname, params (string, string)[] data)
	{
		Account(nickname, null, data);
		// Waits for the intro layer before filling the login view; the login counts as done only
		// once CurrentUser is set.
		Until(() => Shown(Layer.Intro));
		var view = View<ConnectLoginView>();
		view.EmailInputField.text = nickname + "@friends.test";
		view.PasswordInputField.text = "pw";
		view.ClickMailLogin();
		Assert.True(Until(() => CurrentUser != null));
	}

	/// <summary>Asks the server as the player's own session.</summary>
	Dictionary<string, object> AskAsPlayer(string endpoint)
	{
		// Uses the game's own Cognito session, so the server answers for the logged-in player;
		// only the reply's data part is returned.
		return (Dictionary<string, object>)Ask(endpoint, ("accessToken", CognitoManager.Instance.AccessToken), ("cognitoID", CognitoManager.Instance.CognitoId.getIdentityID()))["data"];
	}

	/// <summary>Opens the Friends layer from the menu.</summary>
	static FriendsView ShowFriends()
	{
		View<OpenMenuView>().ClickFriends();
		return View<FriendsView>();
	}

	static List<FriendView> Rows(FriendsView view)
	{
		// Every child of the container is taken as a row; a child without FriendView would appear
		// as null.
		return Enumerable.Range(0, view.Container.childCount).Select(i => view.Container.GetChild(i).GetComponent<FriendView>()).ToList();
	}

	[Fact]
	public void FacebookFriendsAreListedWithTheirPoints()
	{
		string me = FbId(), a = FbId(), b = FbId();
		Account(Name(), a, ("data[profile/level]", "4"));
		Account(Name(), b, ("data[profile/level]", "7"));
		// The previous test user is kept so finally can restore it.
		var user = FB.TestUser;
		FB.TestUser = new Dictionary<string, object> { { "id", me }, { "name", "Me" }, { "first_name", "Me" } };
		FB.TestFriends.AddRange(new[] { new Dictionary<string, object> { { "id", a }, { "name", "Ann" } }, new() { { "id", b }, { "name", "Bob" } } });
		try
		{
			Until(() => Shown(Layer.Intro));
			View<ConnectLoginView>().ClickFbLogin();
			Assert.True(Until(() => CurrentUser != null));
			var view = ShowFriends();
			Assert.True(Until(() => Rows(view).Count == 2));
			// Friends with no challenge progress have their arrow at Points[1].
			Assert.NotNull(Scene.Points[1].GetComponentInChildren<TextMesh>());
			// Rows are sorted by text, so the check does not depend on list order; 4 and 7 are the
			// levels saved on the two accounts.
			Assert.Equal(new[] { "Ann 4", "Bob 7" }, Rows(view).Select(r => r.NameText.text + " " + r.PointsText.text).OrderBy(s => s));
			// After a Facebook login the invite button shows and the Facebook login button is
			// hidden.
			Assert.True(view.InviteButton.activeSelf);
			Assert.False(view.FbLoginButton.activeSelf);
		}
		finally
		{
			FB.TestUser = user;
			FB.TestFriends.Clear();
		}
	}

	[Fact]
	public void AFriendIsAddedAndRemovedByNickname()
	{
		string me = Name(), friend = Name();
		Account(friend);
		Login(me);
		var view = ShowFriends();
		// Adding goes through the signal; the row and the server's friend list must both show the
		// nickname, and removal must empty both.
		Get<AddFriendSignal>().Dispatch(friend);
		Assert.True(Until(() => Rows(view).Count == 1));
		Assert.Equal(friend, Rows(view)[0].NameText.text);
		Assert.Equal(friend, ((Dictionary<string, object>)((List<object>)AskAsPlayer("accounts/friend/get")["friends"]).Single())["nickname"]);
		Get<RemoveFriendSignal>().Dispatch(friend);
		Assert.True(Until(() => Rows(view).Count == 0));
		Assert.Empty((List<object>)AskAsPlayer("accounts/friend/get")["friends"]);
	}

	[Fact]
	public void APremiumPlayerWithoutEnergyChallengesAFriendForFree()
	{
		string me = Name(), friend = Name();
		Account(friend);
		// Premium with spEnergy 0: the normal challenge button still shows, with cost 0, instead
		// of the missing-energy one.
		Login(me, ("data[profile/premium]", "1"), ("data[profile/spEnergy]", "0"));
		var view = ShowFriends();
		Get<AddFriendSignal>().Dispatch(friend);
		Assert.True(Until(() => Rows(view).Count == 1));
		var row = Rows(view)[0];
		Assert.True(row.VSButton.gameObject.activeSelf);
		Assert.False(row.MissingEnergyVSButton.gameObject.activeSelf);
		Assert.Equal("0", row.VSButton.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void AddingYourselfAFriendAgainOrAnUnknownNicknameShowsTheError()
	{
		string me = Name(), friend = Name();
		Account(friend);
		Login(me);
		Get<AddFriendSignal>().Dispatch(friend);
		Assert.True(Until(() => Friends.Count == 1));
		var info = MonoSingleton<ServerInfoView>.Instance;
		// Three refusals are checked in turn: the player's own nickname, a nickname already a
		// friend, and one no account has. Each must show its text on the ServerInfo layer, and
		// PressButton1 is pressed before the next try.
		foreach (var (nickname, text) in new[] { (me, "error_request_account_friend_add_cant_myself"), (friend, "error_request_account_friend_add_exist"), ("nobody" + me, "error_request_account_search_nickname_not_found") })
		{
			Get<AddFriendSignal>().Dispatch(nickname);
			Assert.True(Until(() => Shown(Layer.ServerInfo)));
			Assert.Equal(TextManager.GetText(text), info.Message.text);
			info.PressButton1();
		}
		// None of the three attempts added a friend.
		Assert.Single(Friends);
	}

	[Fact]
	public void FriendArrowsStandAtTheChallengeEachFriendPlaysNext()
	{
		string me = Name(), a = Name(), b = Name();
		// Friend a's saved progression gives challenge 1 three points, and a's arrow stands at
		// point 2; b has none and stands at point 1.
		Account(a, null, ("data[challenges]", "{\"progression\":{\"1\":\"{\\\"points\\\":3}\"}}"));
		Account(b);
		Login(me);
		foreach (var friend in new[] { a, b })
		{
			Get<AddFriendSignal>().Dispatch(friend);
			Until(() => Friends.Any(f => f.getNickname() == friend));
		}
		Assert.Equal(a, Scene.Points[2].GetComponentInChildren<TextMesh>()?.text);
		Assert.Equal(b, Scene.Points[1].GetComponentInChildren<TextMesh>()?.text);
		// Removing a clears point 2's arrow and leaves b's.
		Get<RemoveFriendSignal>().Dispatch(a);
		Until(() => Friends.Count == 1);
		Assert.Null(Scene.Points[2].GetComponentInChildren<TextMesh>());
		Assert.Equal(b, Scene.Points[1].GetComponentInChildren<TextMesh>()?.text);
	}

	[Fact]
	public void FriendsAtOnePointTakeTurnsOnItsArrowAlsoAfterAllWereRemovedAndAddedAgain()
	{
		string me = Name(), a = Name(), b = Name();
		Account(a);
		Account(b);
		Login(me);
		void Add(string friend)
		{
			Get<AddFriendSignal>().Dispatch(friend);
			Until(() => Friends.Any(f => f.getNickname() == friend));
		}
		Add(a);
		Add(b);
		Get<RemoveFriendSignal>().Dispatch(a);
		Get<RemoveFriendSignal>().Dispatch(b);
		Assert.True(Until(() => Friends.Count == 0));
		// Five simulated seconds pass with an empty friend list before the same friends are added
		// back; the shared point must still alternate their names afterwards.
		Frames.Run(5f);
		Add(a);
		Add(b);
		// One frame lets the arrow show a first; within five seconds b takes it.
		Frames.Step();
		var name = Scene.Points[1].GetComponentInChildren<TextMesh>();
		Assert.Equal(a, name.text);
		Assert.True(Until(() => name.text == b, 5f));
	}

	[Fact]
	public void ClickingAFriendShowsTheirProfile()
	{
		string me = Name(), friend = Name();
		Account(friend, null, ("data[profile/level]", "6"));
		Login(me);
		// The profile view is found inside the KnowledgePass view before that layer opens, so the
		// same object is read after the click.
		var pass = View<KnowledgePassView>();
		var profile = pass.GetComponentInChildren<PlayerProfileView>();
		var view = ShowFriends();
		Get<AddFriendSignal>().Dispatch(friend);
		Assert.True(Until(() => Rows(view).Count == 1));
		Frames.Step();
		Rows(view)[0].GetComponent<Button>().onClick.Invoke();
		// Clicking a row swaps Friends for KnowledgePass and fills the profile with the friend's
		// nickname and level 6; back-to-friends shows instead of the menu button.
		Assert.True(Shown(Layer.KnowledgePass));
		Assert.False(Shown(Layer.Friends));
		Assert.Equal(friend + " 6", profile.NicknameText.text + " " + profile.LevelText.text);
		Assert.True(pass.BackToFriendsButton.activeSelf);
		Assert.False(pass.MenuButton.activeSelf);
		// ShowOwnProfile puts the player's nickname, level 1 and banner sprite back into the same
		// view.
		pass.ShowOwnProfile();
		Assert.Equal(me + " 1 " + CurrentUser.profile.Banner.Get(), profile.NicknameText.text + " " + profile.LevelText.text + " " + profile.PlayerBanner.sprite.name);
	}

	[Fact]
	public void InviteWithoutFacebookLinksFacebookAndListsItsFriends()
	{
		string me = FbId(), pal = FbId();
		Account(Name(), pal, ("data[profile/level]", "5"));
		var user = FB.TestUser;
		FB.TestUser = new Dictionary<string, object> { { "id", me }, { "name", "Me" }, { "first_name", "Me" } };
		FB.TestFriends.Add(new Dictionary<string, object> { { "id", pal }, { "name", "Pal" } });
		try
		{
			Login(Name());
			var view = ShowFriends();
			// A mail login leaves Facebook unlinked, so the Facebook login button shows.
			Assert.True(view.FbLoginButton.activeSelf);
			// Invite links Facebook: Pal's row appears with level 5, and the server's refresh
			// reports me as facebook_id.
			view.ClickInvite();
			Assert.True(Until(() => Rows(view).Count == 1));
			Assert.Equal("Pal 5", Rows(view)[0].NameText.text + " " + Rows(view)[0].PointsText.text);
			Assert.Equal(me, ((Dictionary<string, object>)AskAsPlayer("accounts/refresh")["user"])["facebook_id"]);
			Assert.True(view.InviteButton.activeSelf);
		}
		finally
		{
			FB.TestUser = user;
			FB.TestFriends.Clear();
		}
	}

	[Fact]
	public void RankingShowsTheTopFiveAndTheTenAroundThePlayerForEachPeriod()
	{
		var best = Enumerable.Range(0, 7).Select(i => Name()).ToList();
		// Seven accounts rank 1000000000 down to 999994000 in steps of 1000; the player's
		// 999992500 is below all of them, so the player is eighth.
		for (int i = 0; i < best.Count; i++) Account(best[i], null, ("data[addRanks]", (1000000000 - i * 1000).ToString()));
		string me = Name();
		Login(me, ("data[addRanks]", "999992500"));
		var view = View<RankingView>();
		view.Show();
		// Each period is reached by clicking from the one before: all, daily, monthly, weekly, on
		// to all, then back to weekly, so next and previous both wrap.
		foreach (var (type, click) in new (string, System.Action)[] { ("all", null), ("daily", view.NextType), ("monthly", view.NextType), ("weekly", view.NextType), ("all", view.NextType), ("weekly", view.PrevType) })
		{
			click?.Invoke();
			Assert.True(Until(() => view.Headline.text == TextManager.GetText("menu_leaderboards_" + type)));
			var rows = Enumerable.Range(0, view.Items.childCount).Select(i => view.Items.GetChild(i).GetComponent<PlayerRankingView>()).ToList();
			// The first five rows are the top five as position, name and points.
			Assert.Equal(Enumerable.Range(0, 5).Select(i => (i + 1) + ". " + best[i] + " " + (1000000000 - i * 1000)), rows.Take(5).Select(r => r.PositionText.text + " " + r.NameText.text + " " + r.PointsText.text));
			// Row 5 has no PlayerRankingView and stands between the top five and the rows around
			// the player.
			Assert.Null(rows[5]);
			var mine = rows.Skip(6).Single(r => r.Highlight.activeSelf);
			Assert.Equal("8. " + me, mine.PositionText.text + " " + mine.NameText.text);
			// Eight to ten rows follow; only the player's is highlighted, at position 8.
			Assert.InRange(rows.Count - 6, 8, 10);
		}
	}
}
