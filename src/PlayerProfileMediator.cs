/*
 * Fills a PlayerProfileView with nickname, avatar, banner and level. After a successful login or a
 * profile update it reads the injected current-user model; a Facebook avatar update refreshes only
 * the avatar. Views with ReactOnOpenProfile set also display whichever user UserShowProfile
 * dispatches.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class PlayerProfileMediator : Mediator
{
    [Inject] 
    public ICurrentUserModel User { get; set; }

    [Inject]
    public PlayerProfileView view { get; set; }

    [Inject]
    public LoggedInSignal LoggedInSignal { get; set; }

    [Inject]
    public UpdatedFbAvatarSignal UpdatedFbAvatarSignal { get; set; }

    [Inject]
    public UserUpdatedProfileSignal UserUpdatedProfile { get; set; }

    [Inject]
    public UserShowProfile UserShowProfile { get; set; }
    public override void OnRegister()
    {
        LoggedInSignal.AddListener(OnLoggedIn);
        UserUpdatedProfile.AddListener(UpdateUI);
        UpdatedFbAvatarSignal.AddListener(UpdateAvatar);
        // The flag is read again in OnRemove, so the add and remove stay paired only if it does
        // not change while registered.
        if (view.ReactOnOpenProfile)
        {
            UserShowProfile.AddListener(ShowFriendProfile);
        }
    }

    public override void OnRemove()
    {
        LoggedInSignal.RemoveListener(OnLoggedIn);
        UserUpdatedProfile.RemoveListener(UpdateUI);
        UpdatedFbAvatarSignal.RemoveListener(UpdateAvatar);
        if (view.ReactOnOpenProfile)
        {
            UserShowProfile.RemoveListener(ShowFriendProfile);
        }
    }

    /// <summary>
    /// Only a true status refreshes the view.
    /// </summary>
    private void OnLoggedIn(bool status)
    {
        if (status)
        {
            UpdateUI();
        }
    }

    private void ShowFriendProfile(User user)
    {
        view.UpdatePlayerNickname(user.getDisplayName());
        Sprite banner = user.profile.Banner.GetSprite();
        view.UpdatePlayerBanner(banner);
        int level = user.profile.GetLevel();
        view.SetLevel(level);
        
        // An avatar whose value is "facebook" is replaced by the picture UserFriendManager holds
        // for the user's Facebook id.
        Sprite sprite = user.profile.Avatar.GetSprite();
        if (user.profile.Avatar.Get() == "facebook")
        {
            long facebookId = user.GetFacebookId();
            sprite = MonoSingletonView<UserFriendManager>.Instance.GetAvatar(facebookId);
        }
        
        view.UpdatePlayerAvatar(sprite);
    }

    /// <summary>
    /// Always shows the injected model, not the last user passed to ShowFriendProfile, so a profile
    /// update overwrites a friend's details on the same view.
    /// </summary>
    private void UpdateUI()
    {
        view.UpdatePlayerNickname(User.Nickname);
        UpdateAvatar();

        Sprite banner = User.profile.Banner.GetSprite();
        view.UpdatePlayerBanner(banner);

        int level = User.profile.GetLevel();
        view.SetLevel(level);
    }

    private void UpdateAvatar()
    {
        Sprite avatar = User.profile.Avatar.GetSprite();
        view.UpdatePlayerAvatar(avatar);
    }
}
