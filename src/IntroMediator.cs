/*
 * Shows the intro screen after a failed login, a logout or ShowIntroScreenSignal, and hides it
 * after a successful login. When AcceptPrivacyPolicyMediator.IsFirstGamestartOnThisDevice is true,
 * a successful login leaves the intro shown.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class IntroMediator : Mediator
{
    [Inject]
    public IntroView view { get; set; }

    [Inject]
    public LoginFailedSignal LoginFailedSignal { get; set; }
    [Inject]
    public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }
    [Inject]
    public LoggedOutSignal LoggedOutSignal { get; set; }
    [Inject]
    public ShowIntroScreenSignal ShowIntroScreenSignal { get; set; }

    public override void OnRegister()
    {
        LoginFailedSignal.AddListener(OnLoginFailed);
        LoginSuccessfulSignal.AddListener(OnLoginSuccessful);
        ShowIntroScreenSignal.AddListener(OnShowIntro);
        LoggedOutSignal.AddListener(OnLoggedOut);
    }

    public override void OnRemove()
    {
        LoginFailedSignal.RemoveListener(OnLoginFailed);
        LoginSuccessfulSignal.RemoveListener(OnLoginSuccessful);
        ShowIntroScreenSignal.RemoveListener(OnShowIntro);
        LoggedOutSignal.RemoveListener(OnLoggedOut);
    }

    private void OnLoggedOut()
    {
        view.Show();
    }

    private void OnLoginFailed()
    {
        view.Show();
    }

    private void OnLoginSuccessful()
    {
        // The flag is read when the login signal arrives, so a later change to it does not hide
        // the screen by itself.
        if (AcceptPrivacyPolicyMediator.IsFirstGamestartOnThisDevice)
            return;

        view.Hide();
    }

    private void OnShowIntro()
    {
        view.Show();
    }
}
