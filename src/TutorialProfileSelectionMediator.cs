/*
 * Runs the profile selection tutorial. After login it opens the avatar picker when the name input
 * step is done and this one is not, and it fills the picker on show. Accepting unlocks the offered
 * avatars and saves the chosen one through UserService. Only on success does it hide this layer,
 * show TutorialText06 and store the step's flag.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;
using UnityEngine;

using Facebook.Unity;

public class TutorialProfileSelectionMediator : Mediator
{
    [Inject]
    public TutorialProfileSelectionView view { get; set; }

    [Inject]
    public ICurrentUserModel User {get;set;}

    [Inject]
    public IUserService UserService {get;set;}
    
    [Inject]
    public UpdatedFbAvatarSignal UpdatedFbAvatarSignal { get; set; }
    
    [Inject]
    public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }

    [Inject]
    public LoginAccociateFacebookSignal LoginAccociateFacebookSignal { get; set; }

    public override void OnRegister()
    {       
        view.OnShowSignal.AddListener(OnShow);
        view.OnClickFacebook.AddListener(ClickFb);
        view.OnClickAccept.AddListener(ClickAccept);

        UpdatedFbAvatarSignal.AddListener(ShowFbAvatar);
        LoginSuccessfulSignal.AddListener(LoginSuccessful);
    }

    public override void OnRemove()
    {
        view.OnShowSignal.RemoveListener(OnShow);
        view.OnClickFacebook.RemoveListener(ClickFb);
        view.OnClickAccept.RemoveListener(ClickAccept);

        UpdatedFbAvatarSignal.RemoveListener(ShowFbAvatar);
        LoginSuccessfulSignal.RemoveListener(LoginSuccessful);
    }

    private void LoginSuccessful()
    {       
        if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialNameInput) && 
            !Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialProfileSelection))
        {
            view.Show();            
        }
    }
    
    private void ShowFbAvatar()
    {    
        // Returns while the layer's action is Hide, so an avatar update does not rebuild the
        // hidden picker or change its selection.
        if (Singleton<LayerManager>.Instance.GetAction(Layer.TutorialProfileSelection) == UIAction.Hide) 
        { 
            return; 
        }

        var fbAvatar = UserFriendManager.Instance.GetAvatar(User.FacebookID);
        // With no sprite yet, the default Facebook item stays as it is; a later
        // UpdatedFbAvatarSignal calls this method again.
        if (fbAvatar == null)
        {
            return;
        }

        view.ShowFbAvatar(fbAvatar);
    }

    private void ClickFb()
    {
        LoginAccociateFacebookSignal.Dispatch();
    }

    private void OnShow()
    {
        QuadaTix.Framework.CamConfig.SetEnable(false);
        
        // Clears and rebuilds the items on each show, so a repeated show starts with no selection
        // (index -1) and no leftover items.
        view.Clear();
        view.SetAvatars();

        // When the user is already logged in, the Facebook picture replaces the Facebook item
        // right away and becomes the selection.
        if (FB.IsLoggedIn)
        {
            ShowFbAvatar();
        }

        var nickname = User.Nickname;
        var key = "tutorial_profile_selection_guide";
        var text = ZenveVik.Utils.StringUtils.Format(TextManager.GetText(key), nickname);
        view.SetText(text);
    }

    private void ClickAccept()
    {
        // Blocks repeat clicks while the update request runs; its success or failure turns it
        // back on.
        view.AcceptButton.interactable = false;

        for (int i = 0; i < view.AvatarCount; i++)
        {
            var avatarName = Config.Instance.ProfileAvatars[i].name;
            User.profile.Avatar.AddUnlocked(avatarName, true);
        }
        
        if (FB.IsLoggedIn)
        {
            User.profile.Avatar.AddUnlocked("facebook", true);
        }

        var index = view.GetCurAvatarIndex();
        if (index == -1) { return; }
        
        // An index equal to AvatarCount is the slot after the regular avatars, which is the
        // Facebook item. For example, with AvatarCount 4, index 4 stores "facebook" and index 2
        // stores the name of the third config sprite.
        string avatarKey = index == view.AvatarCount ? "facebook" : Config.Instance.ProfileAvatars[index].name;
        User.profile.Avatar.Set(avatarKey, string.Empty);

        var task = UserService.UpdateUser(UpdateType.Avatar, true);
        task.onTaskSucceeded += (sender) => { 
            view.AcceptButton.interactable = true;
           
            MonoSingleton<UIManager>.Instance.Switch(Layer.TutorialProfileSelection, UIAction.Hide);            
            MonoSingleton<UIManager>.Instance.Switch(Layer.TutorialText06, UIAction.Show);

            Singleton<DataManagement>.Instance.Set(Config.KeyTutorialProfileSelection, "1");
            // Sent once the overlay is hidden, so its own handler leaves the chosen item selected.
            UpdatedFbAvatarSignal.Dispatch();
        };
        // On failure only the button comes back, so the picker stays open and the flag stays unset
        // for another try.
        task.onTaskFailed += (sender, error) => { view.AcceptButton.interactable = true; };
    }
}
