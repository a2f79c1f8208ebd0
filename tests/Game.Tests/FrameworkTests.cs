/*
 * Checks framework behaviour under the shared game harness. Values saved through DataManagement
 * survive Restart until Reset. UIManager layer switches honour a delay, Timer callbacks follow
 * simulated frame time, and number parsing holds under a comma-decimal culture. Time moves only
 * through Frames, so delays are checked by stepping simulated seconds.
 */
using System.Collections.Generic;
using System.Globalization;
using QuadaTix.Framework;
using UnityEngine;
using Xunit;

/// <summary>The framework rules the game rests on: saved data, layer switching, timers, parsing helpers.</summary>
public class FrameworkTests : GameTest
{
	public FrameworkTests(ServerFixture server) : base(server) { }

	[Fact]
	public void SavedDataOutlivesARestartAndResetClearsIt()
	{
		Singleton<DataManagement>.Instance.Set("Counter", 7);
		Singleton<DataManagement>.Instance.Set("Flag", true);
		// Restart rebuilds statics and scene on the same save folder, so 7 and true can only come
		// back from what DataManagement stored.
		Restart();
		Assert.Equal(7, Singleton<DataManagement>.Instance.Get("Counter").Int);
		Assert.True(Singleton<DataManagement>.Instance.Get("Flag").Bool);
		// Reset then Restart shows the clearing reaches storage; with the key absent, Get falls
		// back to its default of 1.
		DataManagement.Instance.Reset();
		Restart();
		Assert.False(Singleton<DataManagement>.Instance.CheckItem("Counter"));
		Assert.Equal(1, Singleton<DataManagement>.Instance.Get("Counter", 1).Int);
	}

	[Fact]
	public void ShowingALayerReachesItsViewAndToggleHidesIt()
	{
		// The third argument delays the switch by one second: after 0.5 s the layer is still
		// hidden, and after a further 1 s (1.5 s in all) it shows.
		MonoSingleton<UIManager>.Instance.Switch(Layer.OpenMenu, UIAction.Show, 1f);
		Frames.Run(0.5f);
		Assert.False(Shown(Layer.OpenMenu));
		Frames.Run(1f);
		Assert.True(Shown(Layer.OpenMenu));
		Assert.Equal(GameplayStatus.Submenus, Singleton<Events>.Instance.GameplayStatus);
		// Toggle on a shown layer hides it at once, with no frames run.
		MonoSingleton<UIManager>.Instance.Switch(Layer.OpenMenu, UIAction.Toggle);
		Assert.False(Shown(Layer.OpenMenu));
	}

	[Fact]
	public void TimerFiresAfterItsSimulatedTimeUnlessStopped()
	{
		int fired = 0;
		Singleton<Timer>.Instance.Add(2f, () => fired++);
		// Add returns the id that Stop takes; the stopped timer would have added 10, so the later
		// counts of 0 and 1 prove it never ran.
		int stopped = Singleton<Timer>.Instance.Add(1f, () => fired += 10);
		Singleton<Timer>.Instance.Stop(stopped);
		// 1.9 s is short of the 2 s timer; the extra 0.2 s (2.1 s in all) crosses it, firing once.
		Frames.Run(1.9f);
		Assert.Equal(0, fired);
		Frames.Run(0.2f);
		Assert.Equal(1, fired);
	}

	[Fact]
	public void ParsingHelpersReadJsonAndVectorsOnADeviceWithADecimalComma()
	{
		var culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so culture-dependent parsing would misread "1.5";
		// finally restores the culture for later tests.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			var json = (Dictionary<string, object>)MiniJSON.Json.Deserialize("{\"time\":\"1.5\",\"bonus\":2.5,\"names\":{\"de\":\"Bär\"}}");
			// getFloat must read both a quoted string ("1.5") and a JSON number (2.5).
			Assert.Equal((1.5f, 2.5f), (DictionaryUtils.getFloat(json, "time"), DictionaryUtils.getFloat(json, "bonus")));
			Assert.Equal("Bär", DictionaryUtils.getDictionaryString(json, "names")["de"]);
			var v = MathUtils.Vector3FromString("(10.5, -2.25, 3.5)");
			Assert.Equal((10.5f, -2.25f, 3.5f), (v.x, v.y, v.z));
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}
}
