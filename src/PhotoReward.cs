/*
 * Reward that unlocks one random locked photo for the current user in PreExecute and reports the
 * outcome through Check.
 */
using QuadaTix.Framework;
using UnityEngine;

public class PhotoReward : Reward
{
	private bool _success;

	public PhotoReward()
	{
		RewardType = RewardType.Photo;
		NotificationType = NotificationType.Library;
	}

	public override bool Check()
	{
		return _success;
	}

	public override void PreExecute()
	{
		_success = MonoSingleton<UserManager>.Instance.currentUser.profile.Photo.UnlockRandom();
	}
}
