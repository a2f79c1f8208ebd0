/*
 * Connects the knowledge pass view, which lists achievement badges, to the app's signals. Showing
 * the view dispatches OpenKnowledgePassSignal. Collecting a badge or logging in rebuilds the list
 * from the injected current-user model. A UserShowProfile dispatch rebuilds it from the given user
 * and then shows the view. Every listener added in OnRegister is removed in OnRemove, so the two
 * lists must stay in step.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using QuadaTix.Framework;
using UnityEngine;

public class KnowledgePassMediator : Mediator
{
    [Inject] public KnowledgePassView view { get; set; }

    [Inject] public ICurrentUserModel User { get; set; }
    [Inject] public CollectBadgeSignal CollectBadgeSignal { get; set; }
    [Inject] public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }
    [Inject] public OpenKnowledgePassSignal OpenKnowledgePassSignal { get; set; }
    [Inject] public OpenBadgeInfoSignal OpenBadgeInfoSignal { get; set; }
    [Inject] public UserShowProfile UserShowProfile { get; set; }
    
    public override void OnRegister()
    {
        view.OnShowSignal.AddListener(OnShow);
        view.OnHideSignal.AddListener(OnHide);
        view.OnClickAchievement.AddListener(OnClickAchievement);
        view.OnShowOwnProfile.AddListener(ShowOwnProfile);
		
        CollectBadgeSignal.AddListener(OnCollectBadge);
        LoginSuccessfulSignal.AddListener(OnLoggedIn);
        UserShowProfile.AddListener(OnShowProfile);
    }

    public override void OnRemove()
    {
        view.OnShowSignal.RemoveListener(OnShow);
        view.OnHideSignal.RemoveListener(OnHide);
        view.OnClickAchievement.RemoveListener(OnClickAchievement);
        view.OnShowOwnProfile.RemoveListener(ShowOwnProfile);
		
        CollectBadgeSignal.RemoveListener(OnCollectBadge);
        LoginSuccessfulSignal.RemoveListener(OnLoggedIn);
        UserShowProfile.RemoveListener(OnShowProfile);
    }

    private void OnShow()
    {
        OpenKnowledgePassSignal.Dispatch();
    }

    private void OnHide()
    {
    }
    
    /// <summary>
    /// The dispatch also reaches this mediator's own OnShowProfile listener with the current user.
    /// The direct call with null then rebuilds the list from the injected model and shows the view
    /// again.
    /// </summary>
    private void ShowOwnProfile()
    {
        UserShowProfile.Dispatch(MonoSingleton<UserManager>.Instance.currentUser);
        OnShowProfile(null);
    }

    private void OnShowProfile(User user)
    {
        UpdateList(user);
        view.Show();
    }

    private void OnCollectBadge(UserAchievement achievement)
    {
        UpdateList();
    }

    private void OnLoggedIn()
    {
        UpdateList();
    }
    
    /// <summary>
    /// A null user selects the injected User model; otherwise the given user's achievements are
    /// used. The profile counts as the user's own when the argument is null or is the same
    /// reference as UserManager's currentUser. For an own profile the menu and customize buttons
    /// show and the back-to-friends button hides; for a friend's profile it is the reverse.
    /// </summary>
    private void UpdateList(User user = null)
    {
        if (user == null)
        {
            List<UserAchievement> userAchievements = User.Achievements.achievements;
            view.SpawnBadgeItems(userAchievements);
        }
        else
        {
            List<UserAchievement> userAchievements = user.achievements.achievements;
            view.SpawnBadgeItems(userAchievements);
        }

        bool ownProfile = false;
        if (user == MonoSingleton<UserManager>.Instance.currentUser || user == null) ownProfile = true;
        view.MenuButton.SetActive(ownProfile);
        view.BackToFriendsButton.SetActive(!ownProfile);
        view.CustomizeButton.SetActive(ownProfile);
    }

    private void OnClickAchievement(UserAchievement achievement)
    {
        OpenBadgeInfoSignal.Dispatch(achievement);
    }

    /// <summary>
    /// Unity calls this each frame. F8 shows the profile of the first entry in the friend list and
    /// F9 that of the current user, both through UserShowProfile.
    /// </summary>
    private void Update()
    {
        if (UnityEngine.Input.GetKeyDown(KeyCode.F8))
        {
            User user = MonoSingletonView<UserFriendManager>.Instance.Friends[0];
            print(user);
            print(user.achievements.achievements.Count);
            UserShowProfile.Dispatch(user);
        }
        
        if (UnityEngine.Input.GetKeyDown(KeyCode.F9))
        {
            UserShowProfile.Dispatch(MonoSingleton<UserManager>.Instance.currentUser);
        }
    }
}
