/*
 * Shows a short notice when an achievement is collected. CollectBadgeSignal supplies the
 * achievement, its name, description and config image are copied into the view, and the view is
 * shown and then handed to Hide with the view's HideDelay.
 */
using QuadaTix.Framework;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

public class CollectBadgeMediator : Mediator
{
    [Inject]
    public CollectBadgeView view { get; set; }

    [Inject]
    public CollectBadgeSignal CollectBadgeSignal { get; set; }

    public override void OnRegister()
    {
        CollectBadgeSignal.AddListener(Show);
    }

    public override void OnRemove()
    {
        CollectBadgeSignal.RemoveListener(Show);
    }

    private void Show(UserAchievement achievement)
    {
        view.SetTitle(achievement.getName());
        view.SetDesc(achievement.getDescription());
        AchievementObject achievementObject = AchievementConfig.getAchievement(achievement.getClass());
        string imgName = achievementObject.image;
        // The sprite lookup matches BadgeInfoMediator; when nothing matches, the previously shown
        // sprite stays.
        var sprite = MonoSingleton<Config>.Instance.Achievements.Find((a) => a.name == imgName);
        if (sprite != null)
        {
            view.SetSprite(sprite);
        }

        view.Show();
        // Hide is called right after Show with the view's own delay value, so the notice closes
        // without any user action.
        view.Hide(view.HideDelay);
    }
}
