/*
 * Login form view. ClickMailLogin sends the field texts as {email, password}, the order
 * ConnectLoginMediator passes on to LoginMailSignal.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using UnityEngine.UI;

public class ConnectLoginView : BaseView<ConnectLoginView>
{
    public InputField EmailInputField;
    public InputField PasswordInputField;

    internal Signal clickFbLoginSignal = new Signal();
    internal Signal<string[]> clickMailLoginSignal = new Signal<string[]>();

    public ConnectLoginView()
    {
    }

    public void ClickMailLogin()
    {
        clickMailLoginSignal.Dispatch(new string[] { EmailInputField.text, PasswordInputField.text });
    }

    public void ClickFbLogin()
    {
        clickFbLoginSignal.Dispatch();
    }
}
