/*
 * Forwards the home screen's new-game button to StartNewGameSignal. It keeps the screen visible
 * only while logged out: a true login status hides it, while a false status or a logout shows it.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class ConnectHomeMediator : Mediator
{
    [Inject]
    public ConnectHomeView view { get; set; }
    [Inject]
    public LoggedInSignal LoggedInSignal { get; set; }
    [Inject]
    public LoggedOutSignal LoggedOutSignal { get; set; }
    [Inject]
    public StartNewGameSignal StartNewGameSignal { get; set; }

    public override void OnRegister()
    {
        view.clickNewGameSignal.AddListener(OnClickNewGame);
        LoggedInSignal.AddListener(OnLoggedIn);
        LoggedOutSignal.AddListener(OnLoggedOut);
    }

    public override void OnRemove()
    {
        view.clickNewGameSignal.RemoveListener(OnClickNewGame);
        LoggedInSignal.RemoveListener(OnLoggedIn);
        LoggedOutSignal.RemoveListener(OnLoggedOut);
    }

    private void OnClickNewGame()
    {
        StartNewGameSignal.Dispatch();
    }

    private void OnLoggedIn(bool status)
    {
        if (status)
        {
            view.Hide();
        }
        else
        {
            view.Show();
        }
    }

    private void OnLoggedOut()
    {
        view.Show();
    }
}
