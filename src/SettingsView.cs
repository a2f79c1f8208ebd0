/*
 * Holds the settings screen's buttons and raises one signal per button for SettingsMediator; the
 * view itself only switches objects on and off. The Click methods are public and parameterless, so
 * they can be bound to UI button events, and each one only dispatches its signal.
 */
using strange.extensions.signal.impl;
using UnityEngine;

public class SettingsView : BaseView<SettingsView>
{
    public GameObject ServicesOnButton;
    public GameObject ServicesOffButton;
    public GameObject PushOnButton;
    public GameObject PushOffButton;

    public GameObject ShowAchievements;
    public GameObject ShowLeaderboard;
    public GameObject RestorePurchases;

    /// <summary>
    /// Each signal carries no arguments, and SettingsMediator adds and removes their listeners.
    /// </summary>
    public Signal LogoutClickSignal = new Signal();
    public Signal OnClickShowLeaderboard = new Signal();
    public Signal OnClickShowAchievements = new Signal();
    public Signal OnClickServicesLogin = new Signal();
    public Signal OnClickServicesLogout = new Signal();
    public Signal OnClickAccountManagement = new Signal();
    public Signal OnClickPushLogout = new Signal();
    public Signal OnClickPushLogin = new Signal();
    public Signal OnClickRestorePurchases = new Signal();

    /// <summary>
    /// OnShow does not run base.Start again: its layer subscription is made once, at Start.
    /// </summary>
    public override void OnShow()
    {
    }

    /// <summary>
    /// Shows or hides the achievement and leaderboard buttons together.
    /// </summary>
    public void SetAchievmentAndLeaderboard(bool status)
    {
        ShowAchievements.SetActive(status);
        ShowLeaderboard.SetActive(status);
    }

    public void ClickLogout()
    {
        LogoutClickSignal.Dispatch();
    }

    public void ClickLeaderboard()
    {
        OnClickShowLeaderboard.Dispatch();
    }

    public void ClickAchievements()
    {
        OnClickShowAchievements.Dispatch();
    }

    public void ClickServicesLogin()
    {
        OnClickServicesLogin.Dispatch();
    }

    public void ClickServicesLogout()
    {
        OnClickServicesLogout.Dispatch();
    }

    public void ClickRestorePurchases()
    {
        OnClickRestorePurchases.Dispatch();
    }
    
    public void ClickAccountManagement()
    {
        OnClickAccountManagement.Dispatch();
    }

    /// <summary>
    /// Both buttons are driven from one flag, so exactly one of the pair is active.
    /// </summary>
    public void SetServicesLoggedIn(bool status)
    {
        ServicesOnButton.SetActive(status);
        ServicesOffButton.SetActive(!status);
    }

    public void ClickPushLogout()
    {
        OnClickPushLogout.Dispatch();
    }

    public void ClickPushLogin()
    {
        OnClickPushLogin.Dispatch();
    }

    /// <summary>
    /// Uses the same pairing as SetServicesLoggedIn, for the push toggle.
    /// </summary>
    public void SetPushActive(bool status)
    {
        PushOnButton.SetActive(status);
        PushOffButton.SetActive(!status);
    }
}
