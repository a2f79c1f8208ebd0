/*
 * Connects the open menu's buttons to app signals. Settings and library each dispatch their own
 * signal, while friends only resets a static flag on FriendsMediator.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class OpenMenuMediator : Mediator
{
    [Inject]
    public OpenMenuView view { get; set; }
    [Inject]
    public OpenSettingsSignal OpenSettingsSignal { get; set; }
    [Inject]
    public OpenLibrarySignal OpenLibrarySignal { get; set; }


    public override void OnRegister()
    {
        view.OnClickSettings.AddListener(OnClickSettings);
        view.OnClickLibrary.AddListener(OnClickLibrary);
        view.OnClickFriends.AddListener(OnClickFriends);
    }


    public override void OnRemove()
    {
        view.OnClickSettings.RemoveListener(OnClickSettings);
        view.OnClickLibrary.RemoveListener(OnClickLibrary);
        view.OnClickFriends.RemoveListener(OnClickFriends);
    }

    private void OnClickFriends()
    {
        // Nothing is dispatched for friends; only the static CloseToMultiplayer flag is set to
        // false.
        FriendsMediator.CloseToMultiplayer = false;
    }

    private void OnClickSettings()
    {
        OpenSettingsSignal.Dispatch();
    }

    private void OnClickLibrary()
    {
        OpenLibrarySignal.Dispatch();
    }
}
