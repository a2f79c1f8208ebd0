/*
 * Wraps the account settings widgets: the setters and getters read and write the three input
 * fields' text, the two feedback objects and the send button are toggled on demand, and ClickSave,
 * bound to the button, turns a click into the OnClickSave signal the mediator listens to.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

public class AccountManagementView : BaseView<AccountManagementView>
{
    public InputField Nickname;
    public InputField Email;
    public InputField Password;
    public GameObject FeedbackText;
    public GameObject FeedbackSuccessfulText;
    public Button SendButton;

    /// <summary>
    /// A parameterless signal; the mediator subscribes in OnRegister and unsubscribes in OnRemove.
    /// </summary>
    public Signal OnClickSave = new Signal();

    public void ClickSave()
    {
        OnClickSave.Dispatch();
    }

    public void SetNickname(string nickname)
    {
        Nickname.text = nickname;
    }

    public void SetEmail(string email)
    {
        Email.text = email;
    }

    public string GetNickname()
    {
        return Nickname.text;
    }

    public string GetEmail()
    {
        return Email.text;
    }

    public string GetPassword()
    {
        // Returns the raw field text; an empty string means the password should not be changed.
        return Password.text;
    }

    public void ShowHideFeedbackText(bool enable)
    {
        FeedbackText.SetActive(enable);
    }

    public void ShowHideFeedbackSuccessfulText(bool enable)
    {
        FeedbackSuccessfulText.SetActive(enable);
    }

    public void EnableDisableSendBtn(bool status)
    {
        SendButton.interactable = status;
    }
}
