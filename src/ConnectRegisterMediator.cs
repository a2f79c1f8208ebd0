/*
 * Sends the registration form's {email, password, nickname} array to LoginRegisterSignal, with
 * false as its second argument. The form hides when LoggedInSignal reports true; a false status
 * leaves it open.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class ConnectRegisterMediator : Mediator
{
    [Inject]
    public ConnectRegisterView view { get; set; }

    [Inject]
    public LoginRegisterSignal LoginRegisterSignal { get; set; }
    [Inject]
    public LoggedInSignal LoggedInSignal { get; set; }

    public override void OnRegister()
    {
        view.clickRegisterSignal.AddListener(onClickRegister);
        LoggedInSignal.AddListener(OnLoggedIn);
    }

    public override void OnRemove()
    {
        view.clickRegisterSignal.RemoveListener(onClickRegister);
        LoggedInSignal.RemoveListener(OnLoggedIn);
    }

    private void onClickRegister(string[] data)
    {
        LoginRegisterSignal.Dispatch(data,false);
    }

    private void OnLoggedIn(bool status)
    {
        if (status)
        {
            view.Hide();
        }
    }
}
