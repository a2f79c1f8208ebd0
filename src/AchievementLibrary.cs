/*
 * Singleton front end for achievements and leaderboards. Init restores the saved unlocked ids from
 * DataManagement, chooses an engine by build type (the editor always gets
 * AchievementEngineDefault), hooks its sign-in events and starts authentication. A UI request made
 * while signed out is kept in CurSignInStatus and carried out by the success handler once sign-in
 * completes. Unlocks are recorded locally first, then sent to the engine and saved.
 */
using System;
using QuadaTix.Framework;
using UnityEngine;

public class AchievementLibrary : MonoSingleton<AchievementLibrary>
{
	private enum SignInStatus
	{
		None,
		Default,
		ShowAchievementUI,
		ShowLeaderboardUI,
	}

	public static string playerPrefsUnlockedAchievements = "ACHIEVEMENT_LIBRARY_UNLOCKED";

	public AchievementEngine Engine;
	public AchievementUnlocked unlockedAchievements;

	public event Action onEngineReady;

	/// <summary>
	/// The action to run after the next successful sign-in; both outcomes reset it to Default, so a
	/// pending request is dropped when sign-in fails.
	/// </summary>
	private SignInStatus CurSignInStatus = SignInStatus.Default;

	/// <summary>
	/// Read by AchievementAndroid to choose interactive over silent sign-in.
	/// </summary>
	public bool LastAuthFailed { get; set; }

	public void Init()
	{
		Debug.Log("init GameServices");

		if (Singleton<DataManagement>.Instance.CheckItem(playerPrefsUnlockedAchievements))
		{
			unlockedAchievements = new AchievementUnlocked(Singleton<DataManagement>.Instance.Get(playerPrefsUnlockedAchievements).Value);
		}
		else
		{
			unlockedAchievements = new AchievementUnlocked();
		}

		switch (GeneralConfig.buildType)
		{
			case GeneralConfig.BUILD_TYPE.STANDALONE:
				Engine = new AchievementEngineDefault();
				break;

			case GeneralConfig.BUILD_TYPE.ANDROID:
				Engine = new AchievementAndroid();
				break;

			case GeneralConfig.BUILD_TYPE.IOS:
				Engine = new AchievementGameCenterIOS();
				break;

			default:
				Engine = new AchievementEngine();
				break;
		}

		// Applied after the switch, so the editor ignores the build type.
		if (Application.isEditor)
		{
			this.Engine = new AchievementEngineDefault();
		}

		Engine.onAuthenticateSucceded += OnAuthenticateSucceded;
		Engine.onAuthenticateFailed += OnAuthenticateFailed;
		Engine.authenticate();
	}

	private void OnAuthenticateSucceded()
	{
		LastAuthFailed = false;

		// For example, with AchievementEngineDefault, which never reports signed in,
		// ShowAchievementUi sets ShowAchievementUI, authenticate calls back synchronously, and
		// this case runs the engine's no-op showAchievementUI.
		switch (CurSignInStatus)
		{
			case SignInStatus.ShowAchievementUI:
				Engine.showAchievementUI();
				break;
			case SignInStatus.ShowLeaderboardUI:
				Engine.showLeaderboardUI(GetLeaderboardId());
				break;
			default:
				break;
		}

		Debug.Log("Achievement Engine: " + Engine.GetType());
		CurSignInStatus = SignInStatus.Default;
		if (this.onEngineReady == null)
		{
			return;
		}
		this.onEngineReady();

	}

	private void OnAuthenticateFailed()
	{
		LastAuthFailed = true;

		CurSignInStatus = SignInStatus.Default;
	}

	public void SaveUnlockedAchievements()
	{
		Singleton<DataManagement>.Instance.Set(playerPrefsUnlockedAchievements, unlockedAchievements.ToJson());
	}

	public void CheckAchievements()
	{
		print("check achievements");
		foreach (var id in unlockedAchievements.getUnlockedAchievements())
		{
			Unlock(AchievementConfig.getAchievement(id));
		}
	}

	/// <summary>
	/// Returns true only when the id was not yet in the local list; the engine call and the save
	/// happen only then, so a duplicate or a null Engine returns false without contacting the
	/// service.
	/// </summary>
	public bool Unlock(AchievementObject achievement)
	{
		if (Engine == null)
		{
			return false;
		}

		if (unlockedAchievements.addUnlocked(achievement.id))
		{
			print("unlock " + achievement.id);
			Engine.unlock(achievement);
			SaveUnlockedAchievements();
		}
		else
		{
			return false;
		}
		return true;
	}

	public void ShowAchievementUi()
	{
		if (Engine == null)
		{
			return;
		}
		if (!Engine.isSignedIn())
		{
			this.CurSignInStatus = SignInStatus.ShowAchievementUI;
			Engine.authenticate();
		}
		else
		{
			Engine.showAchievementUI();
		}
	}

	public void ShowLeaderboardUi()
	{
		if (Engine == null)
		{
			return;
		}
		if (!Engine.isSignedIn())
		{
			this.CurSignInStatus = SignInStatus.ShowLeaderboardUI;
			Engine.authenticate();
		}
		else
		{
			Engine.showLeaderboardUI(GetLeaderboardId());
		}
	}

	private string GetLeaderboardId()
	{
		// Chosen by build type, not by the engine in use, so in the editor the id still follows
		// the build type; standalone and other builds get an empty id.
		switch (GeneralConfig.buildType)
		{
			case GeneralConfig.BUILD_TYPE.ANDROID:
				return MonoSingleton<Config>.Instance.LeaderboardIDAndroid;
			case GeneralConfig.BUILD_TYPE.IOS:
				return MonoSingleton<Config>.Instance.LeaderboardIDIOS;
			default:
				return string.Empty;
		}
	}

	/// <summary>
	/// Clears the local list and deletes the saved key, so the next Init starts from an empty list.
	/// </summary>
	public void ResetAll()
	{
		Engine.reset();
		unlockedAchievements = new AchievementUnlocked();
		Singleton<DataManagement>.Instance.Remove(playerPrefsUnlockedAchievements);
	}

	public void SignIn()
	{
		CurSignInStatus = SignInStatus.Default;
		Engine.authenticate();
	}

	public void SetLeaderboardScore(int value)
	{
		if (Engine == null)
		{
			return;
		}
		// Scores are dropped while signed out; AchievementEngineDefault keeps the base isSignedIn,
		// so it never submits.
		if (!Engine.isSignedIn())
		{
			return;
		}
		Engine.SetLeaderboardScore(GetLeaderboardId(), value);
	}
}
