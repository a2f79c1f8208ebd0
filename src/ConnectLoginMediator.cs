/*
 * Forwards the login screen's buttons to the login signals. The mail button's {email, password}
 * array goes unchanged to LoginMailSignal, and the other button goes to LoginFacebookSignal. The
 * screen hides on LoginSuccessfulSignal.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class ConnectLoginMediator : Mediator
{
    [Inject]
    public ConnectLoginView view { get; set; }

    [Inject]
    public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }
    [Inject]
    public LoginFacebookSignal LoginFacebookSignal { get; set; }
    [Inject]
    public LoginMailSignal LoginMailSignal { get; set; }

    public override void OnRegister()
    {
        view.clickFbLoginSignal.AddListener(OnClickFbLogin);
        view.clickMailLoginSignal.AddListener(OnClickMailLogin);
        LoginSuccessfulSignal.AddListener(OnLogin);
    }

    public override void OnRemove()
    {
        view.clickFbLoginSignal.RemoveListener(OnClickFbLogin);
        view.clickMailLoginSignal.RemoveListener(OnClickMailLogin);
        LoginSuccessfulSignal.RemoveListener(OnLogin);
    }

    private void OnLogin()
    {
        view.Hide();
    }

    private void OnClickFbLogin()
    {
        LoginFacebookSignal.Dispatch();
    }

    private void OnClickMailLogin(string[] data)
    {
        LoginMailSignal.Dispatch(data);
    }
}
