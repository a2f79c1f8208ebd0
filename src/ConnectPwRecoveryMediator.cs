/*
 * Passes the email typed on the password-recovery screen to DoPwRecoveryRequestSignal.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class ConnectPwRecoveryMediator : Mediator
{
    [Inject]
    public ConnectPwRecoveryView view { get; set; }
    [Inject]
    public DoPwRecoveryRequestSignal DoPwRecoveryRequestSignal { get; set; }


    public override void OnRegister()
    {
        view.clickSendSignal.AddListener(OnClickSend);
    }

    public override void OnRemove()
    {
        view.clickSendSignal.RemoveListener(OnClickSend);
    }

    private void OnClickSend(string email)
    {
        DoPwRecoveryRequestSignal.Dispatch(email);
    }
}
