/*
 * Shows details for one achievement when OpenBadgeInfoSignal carries it. The view receives the
 * achievement's name and description, and an image is looked up by the name that AchievementConfig
 * gives for the achievement's class. An unfinished achievement gets the locked mask.
 */
using QuadaTix.Framework;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

public class BadgeInfoMediator : Mediator
{
    [Inject]
    public BadgeInfoView view { get; set; }

    [Inject]
    public ICurrentUserModel User { get; set; }

    [Inject]
    public OpenBadgeInfoSignal OpenBadgeInfoSignal { get; set; }

    public override void OnRegister()
    {
        OpenBadgeInfoSignal.AddListener(ShowBadgeInfo);
    }

    public override void OnRemove()
    {
        OpenBadgeInfoSignal.RemoveListener(ShowBadgeInfo);
    }

    private void ShowBadgeInfo(UserAchievement achievement)
    {
        view.SetHeadline(achievement.getName());
        view.SetDescription(achievement.getDescription());
        SetImage(achievement);
        view.Show();
    }

    private void SetImage(UserAchievement achievement)
    {
        // The sprite is matched by its name against the image name from the achievement config,
        // among the configured achievement sprites.
        AchievementObject achievementObject = AchievementConfig.getAchievement(achievement.getClass());
        string imgName = achievementObject.image;
        var sprite = MonoSingleton<Config>.Instance.Achievements.Find((a) => a.name == imgName);
        var finish = achievement.isFinish();
        // If no sprite matches, the image and mask keep whatever the previous badge left in them.
        if (sprite != null)
        {
            view.SetImage(sprite, !finish);
        }
    }
}
