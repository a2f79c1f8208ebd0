/*
 * Runs the account settings panel. When the open signal fires, it fills the view from the current
 * user model. When the view's save signal fires, it compares the nickname, email and password
 * fields with the model, writes the changed ones into the model and lists them in _updatedValues.
 * That list goes to UserService.UpdateUser, and the task callbacks show the result, re-enable the
 * send button and store the new login values. The three change flags are fields so that the
 * asynchronous success callback can still see which values were sent.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

public class AccountManagementMediator : Mediator
{
    [Inject]
    public AccountManagementView view { get; set; }

    [Inject]
    public IUserService UserService { get; set; }

    [Inject]
    public ICurrentUserModel User { get; set; }

    [Inject]
    public OpenAccountManagement OpenAccountManagement { get; set; }

    private bool _emailChanged;
    private bool _nicknameChanged;
    private bool _pwChanged;
    /// <summary>
    /// Cleared on every save and then given one entry per accepted change; this list is what
    /// UpdateUser receives.
    /// </summary>
    private List<UpdateType> _updatedValues;

    private void Start()
    {
        _updatedValues = new List<UpdateType>();
    }

    public override void OnRegister()
    {
        view.OnClickSave.AddListener(OnClickSave);
        OpenAccountManagement.AddListener(OnOpenAccountManagement);
    }

    public override void OnRemove()
    {
        view.OnClickSave.RemoveListener(OnClickSave);
        OpenAccountManagement.RemoveListener(OnOpenAccountManagement);
    }

    private void OnOpenAccountManagement()
    {
        RefreshUI();
        view.ShowHideFeedbackText(false);
        view.ShowHideFeedbackSuccessfulText(false);
    }

    private void RefreshUI()
    {
        view.SetNickname(User.Nickname);
        var emailString = User.Email;
        // Emails ending in this suffix are shown as an empty field. UpdateEmail then treats the
        // empty field as "no change", so that address stays in the model.
        if (emailString.EndsWith("@nologin.com"))
        {
            emailString = string.Empty;
        }
        view.SetEmail(emailString);
    }

    private void OnClickSave()
    {
        _updatedValues.Clear();

        // The three checks are separate statements, so all of them always run. An invalid email
        // still lets a nickname or password change through, and each accepted check has already
        // written the model before any request is made.
        _emailChanged = UpdateEmail();
        _nicknameChanged = ChangeNickname();
        _pwChanged = ChangePassword();

        // The registered flag is written only when email and password both change in the same
        // save, and it is written before the server has answered.
        if (_emailChanged && _pwChanged)
            QuadaTix.Framework.Singleton<QuadaTix.Framework.DataManagement>.Instance.Set(Config.KeyIsRegistered, true);

        if (!_emailChanged && !_nicknameChanged && !_pwChanged) return;

        DoUpdateRequest();
    }

    private bool UpdateEmail()
    {
        var newEmail = view.GetEmail();
        // Input that is unchanged or empty counts as no change, so clearing the field can never
        // remove the stored email.
        if (newEmail == User.Email || string.IsNullOrEmpty(newEmail)) return false;

        // An invalid address opens an error dialog with a single OK behaviour and leaves the model
        // untouched.
        if (!IsValidEmail(newEmail))
        {
            var errorCustom = new ErrorCustom(TextManager.GetText("error_request_account_create_email_email"));
            ServerInfoView.Instance.showError(errorCustom, new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
            Debug.Log("rein da");
            return false;
        }

        User.Email = newEmail;
        _updatedValues.Add(UpdateType.Email);
        return true;
    }

    private bool ChangeNickname()
    {
        var newNickname = view.GetNickname();
        // Same rule as email: an empty nickname is ignored rather than sent.
        if (newNickname == User.Nickname || string.IsNullOrEmpty(newNickname)) return false;

        User.Nickname = newNickname;
        _updatedValues.Add(UpdateType.Nickname);
        return true;
    }

    private bool ChangePassword()
    {
        var newPassword = view.GetPassword();
        // There is no comparison with the model here, so any non-empty text counts as a change,
        // even one equal to the current password.
        if (string.IsNullOrEmpty(newPassword)) return false;

        User.Password = newPassword;
        _updatedValues.Add(UpdateType.Password);
        return true;
    }

    private void DoUpdateRequest()
    {
        // The button stays disabled until one of the two task callbacks re-enables it, which
        // blocks a second save while the request is pending.
        view.EnableDisableSendBtn(false);
        view.ShowHideFeedbackText(false);
        view.ShowHideFeedbackSuccessfulText(false);

        var task = UserService.UpdateUser(_updatedValues, false);
        task.onTaskSucceeded += delegate (Task sender)
        {
            // Only the minor error names "none" and "NICKNAME_ALREADY_EXIST" change the feedback;
            // any other name only re-enables the button.
            if (sender.minorError.name == "none")
            {
                view.ShowHideFeedbackSuccessfulText(true);

                // The saved login values are read back from the view fields, which still hold what
                // the user typed when saving.
                if (_emailChanged)
                    QuadaTix.Framework.Singleton<QuadaTix.Framework.DataManagement>.Instance.Set(Config.KeyLoginEmail, view.GetEmail());

                if (_pwChanged)
                    QuadaTix.Framework.Singleton<QuadaTix.Framework.DataManagement>.Instance.Set(Config.KeyLoginPassword, view.GetPassword());
            }
            else if (sender.minorError.name == "NICKNAME_ALREADY_EXIST")
            {
                view.ShowHideFeedbackText(true);
            }

            view.EnableDisableSendBtn(true);
        };

        task.onTaskFailed += delegate (Task sender, Error error)
        {
            view.EnableDisableSendBtn(true);
        };
    }

    private static readonly Regex ValidEmailRegex = CreateValidEmailRegex();

    private bool IsValidEmail(string email)
    {
        return ValidEmailRegex.IsMatch(email);
    }

    private static Regex CreateValidEmailRegex()
    {
        string validEmailPattern = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|" +
                                   @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)" +
                                   @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";

        return new Regex(validEmailPattern, RegexOptions.IgnoreCase);
    }
}
