/*
 * Shows the HUD after a successful login, and hides it when the start game layer opens or the user
 * logs out.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.impl;

public class HudMediator : Mediator
{
    [Inject] public HudView view { get; set; }
    [Inject] public LoginSuccessfulSignal LoginSuccessfulSignal { get; set; }
    [Inject] public OpenStartGameLayerSignal OpenStartGameLayerSignal { get; set; }
    [Inject] public LoggedOutSignal LoggedOutSignal { get; set; }

    public override void OnRegister()
    {
      LoginSuccessfulSignal.AddListener(OnLoggedInSuccessful);
      // Opening the start game layer and logging out both hide the HUD; within this class, only
      // another successful login shows it again.
      OpenStartGameLayerSignal.AddListener(OnHide);
      LoggedOutSignal.AddListener(OnLoggedOut);
    }

    public override void OnRemove()
    {
      LoginSuccessfulSignal.RemoveListener(OnLoggedInSuccessful);
      OpenStartGameLayerSignal.RemoveListener(OnHide);
      LoggedOutSignal.RemoveListener(OnLoggedOut);
    }

    private void OnLoggedInSuccessful()
    {
        view.Show();
    }

    private void OnHide()
    {
      view.Hide();
    }

    private void OnLoggedOut()
    {
      view.Hide();
    }
}
