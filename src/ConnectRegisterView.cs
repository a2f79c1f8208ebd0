/*
 * Registration form view that sets the mobile keyboard types and emits its three field values
 * through clickRegisterSignal.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using QuadaTix.Framework;

public class ConnectRegisterView : BaseView<ConnectRegisterView>
{
    public InputField EmailInputField;
    public InputField PasswordInputField;
    public InputField NicknameInputField;

    internal Signal<string[]> clickRegisterSignal = new Signal<string[]>();

    public ConnectRegisterView()
    {

    }

    override protected void Awake()
    {
        base.Awake();

    }

    override protected void Start()
    {
        base.Start();

        // Runs after base.Start has attached layer or environment events; the password field is
        // masked through contentType.
        EmailInputField.keyboardType = TouchScreenKeyboardType.EmailAddress;
        PasswordInputField.keyboardType = TouchScreenKeyboardType.Default;
        PasswordInputField.contentType = InputField.ContentType.Password;
    }

    public void ClickRegister()
    {
        // The array order email, password, nickname is what the mediator forwards.
        clickRegisterSignal.Dispatch(new string[]{EmailInputField.text, PasswordInputField.text, NicknameInputField.text});
    }
}
