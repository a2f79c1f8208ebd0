using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using QuadaTix.Framework;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The server stand-in on a free loopback port, shared by all tests.</summary>
public sealed class ServerFixture : IDisposable
{
	public readonly WebApplication App = GameServer.ServerHost.Start("http://127.0.0.1:0");
	public string Address => GameServer.ServerHost.Address(App) + "/";
	public void Dispose() { App.StopAsync().Wait(); }
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<ServerFixture> { }

/// <summary>
/// Each test starts the game as the Player does, on a fresh save folder. Restart() starts it again on the same folder,
/// as a new run of the program would: the engine's objects and the game's static singletons are gone.
/// </summary>
[Collection("game")]
public abstract class GameTest
{
	protected readonly ServerFixture Server;
	protected MainContext Context;

	protected GameTest(ServerFixture server)
	{
		Server = server;
		Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
		Restart();
	}

	/// <summary>The game's static fields as a new run of the program has them (lists by their items).</summary>
	static readonly List<(FieldInfo, object)> statics = typeof(MainBootstrap).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null) is System.Collections.IList l && !l.IsFixedSize ? l.Cast<object>().ToList() : f.GetValue(null)))
		.ToList();

	/// <param name="build">sets what a build of the new run fixes at compile time (e.g. GeneralConfig's switches)</param>
	protected void Restart(Action build = null)
	{
		Frames.Reset();
		foreach (var (f, value) in statics)
			if (value is List<object> items && f.GetValue(null) is System.Collections.IList list && !(f.FieldType == typeof(List<object>)))
			{
				list.Clear();
				foreach (var item in items) list.Add(item);
			}
			else f.SetValue(null, value);
		foreach (var type in typeof(MainBootstrap).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
			for (var b = type.BaseType; b != null; b = b.BaseType)
				if (b.IsGenericType && (b.GetGenericTypeDefinition() == typeof(Singleton<>) || b.GetGenericTypeDefinition() == typeof(BaseView<>)))
					foreach (var f in b.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
						if (f.FieldType.IsGenericType) ((System.Collections.IList)f.GetValue(null)).Clear(); else f.SetValue(null, null);
		build?.Invoke();
		// The Facebook SDK's state lasts as long as the program does.
		typeof(Facebook.Unity.FB).GetProperty("IsInitialized").SetValue(null, false);
		typeof(Facebook.Unity.AccessToken).GetProperty("CurrentAccessToken").SetValue(null, null);
		Context = (MainContext)Scene.Load(Server.Address).context;
		Frames.Step();
		Frames.Step();
	}

	protected T Get<T>() { return Context.injectionBinder.GetInstance<T>(); }

	protected static T View<T>() where T : Component { return Scene.Canvas.GetComponentInChildren<T>() ?? UnityEngine.Object.FindObjectsOfType<T>().First(); }

	protected static bool Shown(Layer layer) { return Singleton<LayerManager>.Instance.GetAction(layer) == UIAction.Show; }

	protected static User CurrentUser => MonoSingleton<UserManager>.Instance.currentUser;

	protected static bool Until(Func<bool> done, float seconds = 30f) { return Frames.RunUntil(done, seconds); }

	/// <summary>The player's session fields, to ask the server as another device of the player.</summary>
	protected static (string, string)[] Session() => new[] { ("accessToken", MonoSingleton<AuthManager>.Instance.engine.getToken()), ("cognitoID", MonoSingleton<CognitoManager>.Instance.CognitoId.getIdentityID()) };

	/// <summary>Another device of the player saves these data[...] fields; a new run of the game logs in with them.</summary>
	protected void SavedElsewhere(params (string, string)[] data)
	{
		Ask("accounts/update", Session().Concat(data).ToArray());
		Restart();
		Assert.True(Until(() => CurrentUser != null));
		Frames.Run(1f);
	}

	static readonly System.Net.Http.HttpClient http = new System.Net.Http.HttpClient();

	/// <summary>Asks the server directly, as another device would: the reply's envelope, parsed.</summary>
	protected Dictionary<string, object> Ask(string endpoint, params (string, string)[] fields)
	{
		var form = new System.Net.Http.FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));
		var reply = http.PostAsync(Server.Address + endpoint, form).Result.Content.ReadAsStringAsync().Result;
		return (Dictionary<string, object>)MiniJSON.Json.Deserialize(reply);
	}
}
