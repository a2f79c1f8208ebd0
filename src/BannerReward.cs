/*
 * Reward that unlocks one random locked banner for the current user in PreExecute and reports the
 * outcome through Check.
 */
using QuadaTix.Framework;
using UnityEngine;

public class BannerReward : Reward
{
	private bool _success;

	public BannerReward()
	{
		RewardType = RewardType.Banner;
		NotificationType = NotificationType.KnowledgePass;
	}

	public override bool Check()
	{
		return _success;
	}

	public override void PreExecute()
	{
		_success = MonoSingleton<UserManager>.Instance.currentUser.profile.Banner.UnlockRandom();
	}
}
