/*
 * Updates one notification badge per view. Changes of other types are ignored, and a change of the
 * matching type sets the shown count.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.impl;

public class NotificationMediator : Mediator
{
    [Inject] public NotificationView view { get; set; }
    [Inject] public ICurrentUserModel User { get; set; }
    [Inject] public RewardNotificationsChangedSignal RewardNotificationsChangedSignal { get; set; }

    public override void OnRegister()
    {
      RewardNotificationsChangedSignal.AddListener(OnRewardNotificationsChanged);
    }

    public override void OnRemove()
    {
      RewardNotificationsChangedSignal.RemoveListener(OnRewardNotificationsChanged);
    }

    private void OnRewardNotificationsChanged(NotificationType notificationType, int amount)
    {
        if (view.NotificationType != notificationType)
        {
            return;
        }

        // Library badges tied to a world recount that world's newly unlocked rewards and ignore
        // the passed amount; a world ID of 0 uses the amount.
        if (view.NotificationType == NotificationType.Library && view.LibraryWorldId != 0)
        {
            var rewardCount = User.profile.Photo.CountUnlockedNewReward(view.LibraryWorldId);
            view.SetNotification(rewardCount);
            return;
        }
        
        view.SetNotification(amount);
    }
}
