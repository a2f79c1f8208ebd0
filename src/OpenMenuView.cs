/*
 * Menu view that marks gameplay as being in submenus while it is shown. It also makes every button
 * in DeactivateButtons non-interactable and restores them on hide. Each of its three click methods
 * raises the matching signal.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using QuadaTix.Framework;

public class OpenMenuView : BaseView<OpenMenuView>
{
    /// <summary>
    /// These are disabled by OnShow and re-enabled by OnHide; an empty array simply does nothing.
    /// </summary>
    public UnityEngine.UI.Button[] DeactivateButtons;
    public Signal OnClickSettings = new Signal();
    public Signal OnClickFriends = new Signal();
    public Signal OnClickLibrary = new Signal();

    public override void OnShow()
    {
        base.OnShow();
        Singleton<Events>.Instance.GameplayStatus = GameplayStatus.Submenus;
        SetButtons(false);
    }

    public override void OnHide()
    {
        base.OnHide();
        SetButtons(true);
    }

    private void SetButtons(bool state)
    {
        for (int i = 0; i < DeactivateButtons.Length; i++)
        {
            Button button = DeactivateButtons[i];
            button.interactable = state;
        }
    }

    public void ClickSettings()
    {
        OnClickSettings.Dispatch();
    }

    public void ClickLibrary()
    {
        OnClickLibrary.Dispatch();
    }

    public void ClickFriends()
    {
        OnClickFriends.Dispatch();
    }
}
