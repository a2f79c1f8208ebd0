using QuadaTix.Framework;

/// <summary>
/// Starts the achievement library and turns each achievement the server reports finished into a
/// badge to collect, once per device.
/// </summary>
public class AchievementManager : MonoSingletonView<AchievementManager>
{
	[Inject]
	public CollectBadgeSignal CollectBadgeSignal { get; set; }

	public void Init()
	{
		AchievementLibrary.Instance.Init();
		MonoSingleton<UserManager>.Instance.onUpdateUser += CheckAchievements;
		CheckAchievements();
	}

	/// <summary>
	/// Unlock is true only for an id not stored yet, so a badge is collected once.
	/// </summary>
	private void CheckAchievements()
	{
		User user = MonoSingleton<UserManager>.Instance.currentUser;
		if (user == null)
		{
			return;
		}

		foreach (UserAchievement achievement in user.achievements.achievements)
		{
			if (achievement.isFinish() && AchievementLibrary.Instance.Unlock(AchievementConfig.getAchievement(achievement.getClass())))
			{
				CollectBadgeSignal.Dispatch(achievement);
			}
		}
	}
}
