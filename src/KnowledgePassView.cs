/*
 * Displays a user's achievement badges and reports interaction through public signals that
 * KnowledgePassMediator listens to. The base view's OnShow and OnHide are forwarded as
 * OnShowSignal and OnHideSignal. The mediator fills the grid by calling SpawnBadgeItems.
 */
using System.Collections.Generic;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class KnowledgePassView : BaseView<KnowledgePassView>
{
    public GameObject BadgePrefab;
    public GameObject MenuButton;
    public GameObject BackToFriendsButton;
    public GameObject CustomizeButton;
    public Transform Container;

    public strange.extensions.signal.impl.Signal
        OnShowSignal = new strange.extensions.signal.impl.Signal();

    public strange.extensions.signal.impl.Signal
        OnHideSignal = new strange.extensions.signal.impl.Signal();

    public strange.extensions.signal.impl.Signal
        OnShowOwnProfile = new strange.extensions.signal.impl.Signal();
    
    public strange.extensions.signal.impl.Signal<UserAchievement>
        OnClickAchievement = new strange.extensions.signal.impl.Signal<UserAchievement>();

    public override void OnShow()
    {
        OnShowSignal.Dispatch();
    }

    public override void OnHide()
    {
        OnHideSignal.Dispatch();
    }

    public void ShowOwnProfile()
    {
        OnShowOwnProfile.Dispatch();
    }
    
    /// <summary>
    /// Clears Container first, so repeated calls replace the grid instead of appending to it. For
    /// each achievement it spawns one BadgePrefab and looks up its config entry by class. The
    /// sprite comes from the Config.Achievements entry whose name equals the config's image; with
    /// no match the prefab keeps its own sprite. The child named Locked is shown while the
    /// achievement is unfinished.
    /// </summary>
    public void SpawnBadgeItems(List<UserAchievement> userAchievements)
    {
        DestroyChildren(Container);
        for (int i = 0; i < userAchievements.Count; i++)
        {
            UserAchievement userAchievement = userAchievements[i];
            
            GameObject prefab = SpawnPrefab(BadgePrefab, Container, true);

            AchievementObject achievement = AchievementConfig.getAchievement(userAchievement.getClass());
            string imgName = achievement.image;
            Sprite img = MonoSingleton<Config>.Instance.Achievements.Find(a => a.name == imgName);
            if (img != null)
            {
                prefab.GetComponent<Image>().sprite = img;
            }

            bool isFinish = userAchievement.isFinish();
            prefab.transform.Find("Locked").gameObject.SetActive(!isFinish);
            
            // userAchievement is declared inside the loop, so each button's closure dispatches its
            // own achievement.
            prefab.GetComponent<Button>().onClick.AddListener(() =>
            {
                OnClickAchievement.Dispatch(userAchievement);
            });
        }
    }

}
