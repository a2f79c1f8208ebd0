/*
 * Connects the achievement layer to Google Play Games through Prime31's GPGManager events and
 * PlayGameServices calls. authenticate wires the sign-in and unlock callbacks, then starts
 * sign-in. The sign-in result goes back to AchievementLibrary through AchievementEngine's
 * protected helpers. The other overrides forward straight to PlayGameServices.
 */
using Prime31;
using QuadaTix.Framework;
using UnityEngine;

public class AchievementAndroid : AchievementEngine
{
	public override void authenticate()
	{
	    Debug("authenticateAndroid");
		// Each handler is removed before it is added, so repeated authenticate calls on this
		// instance, such as those from ShowAchievementUi, keep one subscription per event instead
		// of stacking duplicates.
		GPGManager.authenticationSucceededEvent -= playerAuthenticated;
		GPGManager.authenticationSucceededEvent += playerAuthenticated;
		GPGManager.authenticationFailedEvent -= playerFailedToAuthenticate;
		GPGManager.authenticationFailedEvent += playerFailedToAuthenticate;
		GPGManager.unlockAchievementFailedEvent -= reportAchievementFailed;
		GPGManager.unlockAchievementFailedEvent += reportAchievementFailed;
		GPGManager.unlockAchievementSucceededEvent -= reportAchievementFinished;
		GPGManager.unlockAchievementSucceededEvent += reportAchievementFinished;
        
	    // After a recorded failure the interactive sign-in is used; otherwise a silent sign-in is
	    // tried.
	    if (MonoSingleton<AchievementLibrary>.Instance.LastAuthFailed)
	    {
			PlayGameServices.authenticate();
	    }
	    else
	    {
			PlayGameServices.attemptSilentAuthentication();
	    }
	    Debug("authenticateAndroid end");
	}

	private void playerAuthenticated(string userId)
	{
		Debug("GPGManager Authenticated");
		authenticateSucceeded();
	}

	private void playerFailedToAuthenticate(string error)
	{
		UnityEngine.Debug.LogError("GPGManager failedToAuthenticate: " + error);
		authenticateFailed();
	}

	private void Debug(string message)
	{
		if (InitManager.StaticDebug)
			UnityEngine.Debug.Log(message);
	}

	public override void unlock(AchievementObject achievement)
	{
	    Debug("GPGManager unlock -> "+achievement.androidId);
		// Achievements without an Android id are skipped here, but AchievementLibrary has already
		// marked them unlocked locally before this call.
		if (achievement.androidId == null || achievement.androidId == string.Empty)
			return;
		PlayGameServices.unlockAchievement(achievement.androidId, true);
	}

	/// <summary>
	/// Only logs; success and failure of an unlock change no state.
	/// </summary>
	private void reportAchievementFinished(string identifier, bool newUnlock)
	{
		Debug("reportAchievementFinished: " + identifier);
	}

	private void reportAchievementFailed(string identifier, string error)
	{
		Debug("reportAchievementFailed: " + error);
	}

	public override void showAchievementUI()
	{
		PlayGameServices.showAchievements();
	}
	public override void showLeaderboardUI(string id)
	{
		PlayGameServices.showLeaderboard(id);
	}

	public override bool isSignedIn()
	{
		return PlayGameServices.isSignedIn();
	}

	public override void signOut()
	{
		PlayGameServices.signOut();
	}

	public override void SetLeaderboardScore(string id, int value)
	{
		PlayGameServices.submitScore(id, value, string.Empty);
	}
}
