// The start: does what Unity does when it loads the game's scene, against the game's server stand-in (started here
// unless an address is given), runs the frames, and prints what happened.
using System;
using System.Linq;
using QuadaTix.Framework;
using UnityEngine;

public static class Program
{
	/// <summary>Arguments: [seconds to run, default 30] [server address, default: a stand-in started here].</summary>
	public static int Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 30f;
		var server = args.Length > 1 ? null : GameServer.ServerHost.Start("http://127.0.0.1:0");
		string address = args.Length > 1 ? args[1] : GameServer.ServerHost.Address(server) + "/";
		Application.persistentDataPath = System.IO.Path.Combine(Environment.CurrentDirectory, "PlayerData");
		System.IO.Directory.CreateDirectory(Application.persistentDataPath);
		Console.WriteLine("[Player] server " + address + ", saved data in " + Application.persistentDataPath);

		Scene.Load(address);
		for (float t = 0; t < seconds; t += 1f)
			Frames.Run(1f);

		var user = MonoSingleton<UserManager>.Instance.currentUser;
		var shown = Enum.GetValues(typeof(Layer)).Cast<Layer>().Where(l => Singleton<LayerManager>.Instance.GetAction(l) == UIAction.Show);
		Console.WriteLine("[Player] logged in: " + (user != null ? user.getString("nickname") + " <" + user.getString("email") + ">" : "no"));
		Console.WriteLine("[Player] layers shown: " + string.Join(", ", shown));
		if (user != null) Console.WriteLine("[Player] energy: " + user.profile.SpEnergy.GetEnergyAmount());
		server?.StopAsync().Wait();
		return 0;
	}
}
