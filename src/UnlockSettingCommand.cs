/*
 * Unlocks the first challenge of the setting SettingId, and also of setting 2 when SettingId is 3.
 * If anything new was unlocked, it sets HighestSetting and saves the complete user. When the save
 * succeeds, it hides the unlock layer, enables the camera and dispatches the update signals.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using QuadaTix.Framework;


/// <summary>
/// Unlock setting command.
/// </summary>
public class UnlockSettingCommand : global::strange.extensions.command.impl.Command
{
	
	#region injections
	
	[Inject]
	public	ICurrentUserModel		User 					{ get; set;	}

	[Inject]
	public	IUserService 			UserService 			{ get; set;	}

	[Inject]
	public	UserUpdatedHighestSettingSignal 		UserUpdatedHighestSettingSignal 			{ get; set;	}	

	[Inject]
	public	DoChallegePointAnimationsSignal 		DoChallegePointAnimationsSignal 			{ get; set;	}	

	[Inject]
	public	UnlockedChallengeSignal 		UnlockedChallenge 			{ get; set;	}

	/// <summary>
	/// A 1-based setting number; Unlock reads Settings[settingId - 1].
	/// </summary>
	[Inject]
	public	int 	SettingId 			{ get; set;	}	
	
	#endregion


	
	#region Base Command
	
	/// <summary>
	/// Execute this instance.
	/// </summary>
	public override void Execute()
	{
		bool unlockedSomething = false;

		// user is now unlocking demokratie us, so unlock des first
		if (SettingId == 3) {
			unlockedSomething = Unlock (2);
		}
		// Example: SettingId 3, with setting 2 already unlocked and setting 3 new. Unlock(2)
		// returns false and Unlock(3) returns true, so the command goes on.
		bool result = Unlock (SettingId);
		if (result) {
			// Overwrites the flag only when the result is true, so an unlock of setting 2 is kept
			// even if setting 3 was already unlocked.
			unlockedSomething = result;
		}

		// abort if we didnt unlock anything
		if (!unlockedSomething) {
			return;
		}

		// Set before the save request so that the complete update includes it.
		User.profile.HighestSetting = SettingId;
		// The success callback uses these locals instead of reading the command's properties.
		var userUpdatedHighestSettingTmp = UserUpdatedHighestSettingSignal;
		var challengePointAnimationsTmp = DoChallegePointAnimationsSignal;
		var task = UserService.UpdateUser(UpdateType.Complete, true);
		task.onTaskSucceeded += delegate(Task sender) { 				
			MonoSingleton<UIManager>.Instance.Switch(Layer.UnlockSetting, UIAction.Hide);

			CamConfig.SetEnable(true);			
		
			userUpdatedHighestSettingTmp.Dispatch();

			// The challenge-point animation signal is dispatched only while the world map is the
			// current gameplay status.
			if (Singleton<Events>.Instance.GameplayStatus == GameplayStatus.WorldMap) {
				challengePointAnimationsTmp.Dispatch();
			}
		};
		task.onTaskFailed += delegate(Task sender, Error error) { 
			
		};
	}
	
	#endregion

	/// <summary>
	/// Unlock a setting
	/// </summary>
	/// <returns>The setting.</returns>
	/// <param name="settingId">Setting identifier.</param>
	private bool Unlock (int settingId)
	{
		var challengeConfig = MonoSingleton<Config>.Instance.Settings [settingId - 1].FirstChallengePoint.ChallengeConfig;
		var newChallengeID = challengeConfig.ChallengeID;

		// A challenge counts as new only when GetChallenge returns null for its id. Each unlock
		// also dispatches UnlockedChallengeSignal with that config.
		var unlockNewSetting = User.challenges.GetChallenge (newChallengeID) == null;
		if (unlockNewSetting) {

			User.challenges.Unlock (newChallengeID);
			UnlockedChallenge.Dispatch (challengeConfig);

			return true;
		}

		return false;
	}
}
