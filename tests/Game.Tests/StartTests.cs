using System.Collections.Generic;
using System.Linq;
using QuadaTix.Framework;
using UnityEngine;
using Xunit;

/// <summary>The start: StartSignal's commands, once; a first start with no saved login shows the intro.</summary>
public class StartTests : GameTest
{
	public StartTests(ServerFixture server) : base(server) { }

	[Fact]
	public void FirstStartShowsIntroAndStoresTheImageLists()
	{
		Assert.True(Until(() => Shown(Layer.Intro)));
		Assert.Null(CurrentUser);
		var images = MiniJSON.Json.Deserialize(Singleton<DataManagement>.Instance.Get(Config.DatakeyLibraryImages).Value) as List<object>;
		Assert.NotEmpty(images);
		Assert.True(Singleton<DataManagement>.Instance.CheckItem(Config.DatakeyQuestionImages));
	}

	[Fact]
	public void StartSignalRunsItsCommandsOnce()
	{
		Until(() => Shown(Layer.Intro));
		View<ConnectHomeView>().ClickNewGame();
		Assert.True(Until(() => CurrentUser != null));
		Frames.Run(1f);
		// Spent on another device; the next start refills it one point per interval.
		Ask("accounts/update", Session().Append(("data[profile/spEnergy]", "0")).ToArray());
		Restart();
		Assert.True(Until(() => CurrentUser != null));
		Get<StartSignal>().Dispatch();
		// One refill interval less a little: still no energy for a match.
		Frames.Run(CurrentUser.profile.SpEnergy.GetEnergyConfigIntervalTime() - 10);
		Scene.Points[1].OnPointerClick(null);
		var search = View<SearchOpponentView>();
		Assert.True(Until(() => search.StartButton.activeSelf || search.WatchAdButton.activeSelf));
		Assert.False(search.StartButton.activeSelf);
	}
}
