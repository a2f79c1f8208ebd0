/*
 * Counts new unlocked rewards for each notification area and dispatches one count per
 * NotificationType, ending with their total.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using QuadaTix.Framework;


/// <summary>
/// Do notifications command.
/// </summary>
public class DoNotificationsCommand : global::strange.extensions.command.impl.Command
{
	
	#region injections

	[Inject]
	public	ICurrentUserModel		User 					{ get; set;	}

	[Inject]
	public	RewardNotificationsChangedSignal 		RewardNotificationsChangedSignal 			{ get; set;	}

	#endregion
	
	#region Base Command
	
	/// <summary>
	/// Execute this instance.
	/// </summary>
	public override void Execute()
	{
		// Avatar and banner rewards together make up the KnowledgePass count.
		int rewardNotifications = 0;
		rewardNotifications += User.profile.Avatar.CountUnlockedNewReward();
		rewardNotifications += User.profile.Banner.CountUnlockedNewReward();
		RewardNotificationsChangedSignal.Dispatch(NotificationType.KnowledgePass, rewardNotifications);

		int libraryNotifications = User.profile.Photo.CountUnlockedNewReward();
		RewardNotificationsChangedSignal.Dispatch(NotificationType.Library, libraryNotifications);

		int shopNotifications = 0;
		// The Shop count is always dispatched as 0.
		RewardNotificationsChangedSignal.Dispatch(NotificationType.Shop, shopNotifications);
	

		// Example: 2 avatar + 1 banner rewards give KnowledgePass 3, and 4 photos give Library 4;
		// Everything is then 3 + 4 + 0 = 7.
		int everythingNotifications = rewardNotifications + libraryNotifications + shopNotifications;
		RewardNotificationsChangedSignal.Dispatch(NotificationType.Everything, everythingNotifications);
	}
	
	#endregion
}
