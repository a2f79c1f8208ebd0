/*
 * Reward that raises the current user's profile level once when executed; Amount is not used.
 */
using QuadaTix.Framework;

public class PlayerLevelUpReward : Reward
{
	public PlayerLevelUpReward()
	{
		RewardType = RewardType.PlayerLevelUp;
	}

	public override void Execute()
	{
		MonoSingleton<UserManager>.Instance.currentUser.profile.IncreaseLevel();
	}
}
