/*
 * Asks for privacy-policy consent once per device. When the auth services all report active and no
 * consent key is stored, it marks the first start and waits for a successful login to show the
 * view. Pressing accept stores the key, so later starts return early.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class AcceptPrivacyPolicyMediator : Mediator
{
    public static bool IsFirstGamestartOnThisDevice;

    [Inject] public AcceptPrivacyPolicyView view { get; set; }

    [Inject] public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }


    void Start()
    {
        AuthManager.Instance.onAllServicesActives += onAllServicesActives;
    }

    void OnDestroy()
    {
        // Any exception from the unsubscribe is swallowed, so destruction does not fail here.
        try
        {
            AuthManager.Instance.onAllServicesActives -= onAllServicesActives;
        }
        catch (System.Exception) {}
    }

    private void onAllServicesActives()
    {
        if (DataManagement.Instance.CheckItem(Config.KeyHasAcceptedPrivacyPolicy))
        {
            return;
        }

        IsFirstGamestartOnThisDevice = true;

        // Show() after login to not interfer with google developer login
        LoginSuccessfulSignal.AddListener(OnLoggedInSuccessful);
    }

    public override void OnRegister()
    {
        view.PressAcceptSignal.AddListener(PressAccept);
    }

    public override void OnRemove()
    {
        LoginSuccessfulSignal.RemoveListener(OnLoggedInSuccessful);
        view.PressAcceptSignal.RemoveListener(PressAccept);
    }

    private void PressAccept()
    {
        // onAllServicesActives checks only that this key exists, not its value.
        DataManagement.Instance.Set(Config.KeyHasAcceptedPrivacyPolicy, "1");
    }

    private void OnLoggedInSuccessful()
    {
        view.Show();
    }
}
