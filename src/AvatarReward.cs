/*
 * Reward that unlocks one random still-locked avatar for the current user in PreExecute; Check
 * then reports whether that unlock succeeded.
 */
using QuadaTix.Framework;
using UnityEngine;

public class AvatarReward : Reward
{
	private bool _success;

	public AvatarReward()
	{
		RewardType = RewardType.Avatar;
		NotificationType = NotificationType.KnowledgePass;
	}

	public override bool Check()
	{
		return _success;
	}

	public override void PreExecute()
	{
		_success = MonoSingleton<UserManager>.Instance.currentUser.profile.Avatar.UnlockRandom();
	}
}
