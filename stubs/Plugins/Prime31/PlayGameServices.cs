// Stand-in for Prime31's Play Game Services plugin (PlayGameServices, GPGManager): a local player who signs in at once.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<string, bool> unlockAchievementSucceededEvent;
		public static event Action<string, string> unlockAchievementFailedEvent;

		internal static void authenticated(string playerId)
		{
			if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId);
		}

		internal static void unlocked(string achievementId, string error, bool newlyUnlocked)
		{
			if (error != null && unlockAchievementFailedEvent != null) unlockAchievementFailedEvent(achievementId, error);
			if (error == null && unlockAchievementSucceededEvent != null) unlockAchievementSucceededEvent(achievementId, newlyUnlocked);
		}
	}

	public static class PlayGameServices
	{
		const string playerId = "stand-in-player";
		static bool signedIn;
		static readonly HashSet<string> achievements = new HashSet<string>();

		/// <summary>
		/// Sign-in succeeds at once with a fixed player id, unlike the plugin, whose Google sign-in
		/// can fail and raise authenticationFailedEvent.
		/// </summary>
		public static void authenticate()
		{
			signedIn = true;
			GPGManager.authenticated(playerId);
		}

		public static void attemptSilentAuthentication()
		{
			authenticate();
		}

		public static void signOut()
		{
			signedIn = false;
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			if (!signedIn) GPGManager.unlocked(achievementId, "not signed in", false);
			else GPGManager.unlocked(achievementId, null, achievements.Add(achievementId));
		}

		public static void showAchievements()
		{
			Console.WriteLine("PlayGameServices: achievements " + string.Join(", ", achievements));
		}

		public static void showLeaderboard(string leaderboardId)
		{
			Console.WriteLine("PlayGameServices: leaderboard " + leaderboardId);
		}

		/// <summary>
		/// This only logs, so no leaderboard keeps the score.
		/// </summary>
		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			Console.WriteLine("PlayGameServices: score " + score + " to " + leaderboardId);
		}
	}
}
