using System.Collections.Generic;
using QuadaTix.Framework;
using UnityEngine;
using Xunit;

/// <summary>The start: StartSignal's commands, once, on a first start with no saved login.</summary>
public class StartTests : GameTest
{
	public StartTests(ServerFixture server) : base(server) { }

	[Fact]
	public void FirstStartShowsIntroAndStoresTheImageLists()
	{
		Assert.True(Until(() => Shown(Layer.Intro)));
		Assert.Null(CurrentUser);
		Assert.Equal(Amazon.AWSConfigs.HttpClientOption.UnityWebRequest, Amazon.AWSConfigs.HttpClient);
		var images = MiniJSON.Json.Deserialize(Singleton<DataManagement>.Instance.Get(Config.DatakeyLibraryImages).Value) as List<object>;
		Assert.NotEmpty(images);
		Assert.True(Singleton<DataManagement>.Instance.CheckItem(Config.DatakeyQuestionImages));
	}

	[Fact]
	public void StartSignalRunsItsCommandsOnce()
	{
		Until(() => Shown(Layer.Intro));
		MonoSingleton<UIManager>.Instance.Switch(Layer.Intro, UIAction.Hide);
		Get<StartSignal>().Dispatch();
		Frames.Run(2f);
		Assert.False(Shown(Layer.Intro));
	}
}
