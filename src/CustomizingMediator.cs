/*
 * Manages avatar and banner selection on the customizing screen. A profile update, a successful
 * login or a new Facebook avatar rebuilds the view's lists and snapshots the profile's current
 * avatar and banner as both default and current. Item clicks change only the current values and
 * the preview. The Back button writes the current values into the profile and sends an update only
 * if a value differs from its snapshot or a new reward was acknowledged.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using QuadaTix.Framework;
using UnityEngine;

public class CustomizingMediator : Mediator
{
    [Inject]
    public IUserService UserService { get; set; }

    [Inject]
    public ICurrentUserModel User { get; set; }

    [Inject]
    public CustomizingView view { get; set; }

    [Inject]
    public LoggedInSignal LoggedInSignal{ get; set; }

    [Inject]
    public UserUpdatedProfileSignal UserUpdatedProfile { get; set; }

    [Inject]
    public UpdatedFbAvatarSignal UpdatedFbAvatarSignal { get; set; }

    [Inject]
    public DoNotificationsSignal DoNotificationsSignal { get; set; }

    [Inject]
    public OpenCustomizingSignal OpenCustomizingSignal { get; set; }

    public override void OnRegister()
    {
        view.SetAvatar.AddListener(SetAvatar);
        view.SetBanner.AddListener(SetBanner);
        view.Back.AddListener(BackButton);
        view.OnShowSignal.AddListener(OnShow);
        UserUpdatedProfile.AddListener(UpdateUI);
        LoggedInSignal.AddListener(OnLogin);
        UpdatedFbAvatarSignal.AddListener(UpdateUI);
    }

    public override void OnRemove()
    {
        view.SetAvatar.RemoveListener(SetAvatar);
        view.SetBanner.RemoveListener(SetBanner);
        view.Back.RemoveListener(BackButton);
        view.OnShowSignal.RemoveListener(OnShow);
        UserUpdatedProfile.RemoveListener(UpdateUI);
        LoggedInSignal.RemoveListener(OnLogin);
        UpdatedFbAvatarSignal.RemoveListener(UpdateUI);
    }

    private void OnShow()
    {
        // Opening the view is announced through OpenCustomizingSignal for other listeners.
        OpenCustomizingSignal.Dispatch();
    }

    private void OnLogin(bool login)
    {
        if (login)
        {
            UpdateUI();
        }
    }

    private void UpdateUI()
    {
        view.UpdateContainers(UserService.CurrentUser.profile);
        UpdateAvatarUI();
        UpdateBannerUI();
    }

    private void UpdateAvatarUI()
    {
        _currentAvatar = UserService.CurrentUser.profile.Avatar.Get();
        // Default and current start out equal, so UpdateUser sends nothing unless a selection is
        // made.
        _defaultAvatar = _currentAvatar;
    }

    private void UpdateBannerUI()
    {
        _currentBanner = UserService.CurrentUser.profile.Banner.Get();
        _defaultBanner = _currentBanner;
    }

    private void SetAvatar(string avatarName)
    {
        // The preview is shown at once, but the profile itself changes only in BackButton.
        Sprite newAvatar = User.profile.Avatar.GetSprite(avatarName);
        _currentAvatar = avatarName;
        view.PlayerProfileView.UpdatePlayerAvatar(newAvatar);
        CheckNewReward(User.profile.Avatar, avatarName);
    }

    private void SetBanner(string bannerName)
    {
        Sprite newBanner = GetBannerSprite(bannerName);
        _currentBanner = bannerName;
        view.PlayerProfileView.UpdatePlayerBanner(newBanner);
        CheckNewReward(User.profile.Banner, bannerName);
    }

    private void CheckNewReward(JsonStorage storage, string name)
    {
        // Only an item marked as a new reward is recorded as unlocked again with the flag true.
        // The save is also forced, so acknowledging a reward is sent even if the selection is
        // reverted.
        if (storage.HasUnlocked(name) != UnlockedStatus.UnlockedNewReward) return;

        storage.AddUnlocked(name, true);
        _userUpdated = true;
    }

    private Sprite GetBannerSprite(string fileName)
    {
        // A linear search by sprite name; it returns null when no configured banner has that name.
        foreach (var banner in MonoSingleton<Config>.Instance.ProfileBanners)
        {
            if (banner.name == fileName)
            {
                return banner;
            }
        }
        return null;
    }

    private void BackButton()
    {
        // The current values are written without any check, even when they are unchanged.
        UserService.CurrentUser.profile.Avatar.Set(_currentAvatar, string.Empty);
        UserService.CurrentUser.profile.Banner.Set(_currentBanner, string.Empty);

        UpdateUser();
    }

    private void UpdateUser()
    {
        // Example: opened with avatar "A", the user clicks "B" and then "A". Current equals
        // default again, so no request is sent unless CheckNewReward set _userUpdated.
        if (_defaultAvatar != _currentAvatar || _defaultBanner != _currentBanner)
            _userUpdated = true;

        if (!_userUpdated) return;

        // The flag is reset before the call, so the next Back press sends only if something
        // changes again.
        _userUpdated = false;
        UserService.UpdateUser();
        DoNotificationsSignal.Dispatch();
    }

    private string _defaultAvatar;
    private string _defaultBanner;
    private string _currentAvatar;
    private string _currentBanner;

    private bool _userUpdated;
}
