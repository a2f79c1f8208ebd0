/*
 * Password-recovery form. ClickSend raises clickSendSignal with the email field text as entered,
 * even if it is empty.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using UnityEngine.UI;

public class ConnectPwRecoveryView : BaseView<ConnectPwRecoveryView>
{
    public InputField EmailInputField;

    internal Signal<string> clickSendSignal = new Signal<string>();
   

    public ConnectPwRecoveryView()
    {

    }

    public void ClickSend()
    {
        string email = EmailInputField.text;
        clickSendSignal.Dispatch(email);
    }
}
