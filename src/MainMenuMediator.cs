/*
 * Listens for login, logout and the end of the intro tutorial to show or hide the main menu view.
 * It forwards the multiplayer button to UserService.GetGames. A failed login result hides the
 * menu, just as a logout does.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

/// <summary>
/// Shows the main menu after login unless the user still has default challenge data, and when the
/// intro tutorial ends.
/// </summary>
public class MainMenuMediator : Mediator
{
  [Inject] public MainMenuView view { get; set; }
  [Inject] public IUserService UserService { get; set; }
  [Inject] public LoggedInSignal LoggedInSignal { get; set; }
  [Inject] public LoggedOutSignal LoggedOutSignal { get; set; }

  [Inject] public IntroTutorialEndSignal IntroTutorialEndSignal { get; set; }

  public override void OnRegister()
  {
    view.OnClickMultiplayerSignal.AddListener(OnClickMp);
    LoggedInSignal.AddListener(OnLoggedIn);
    LoggedOutSignal.AddListener(OnLoggedOut);
    IntroTutorialEndSignal.AddListener(IntroTutorialEnd);
  }

  public override void OnRemove()
  {
    view.OnClickMultiplayerSignal.RemoveListener(OnClickMp);
    LoggedInSignal.RemoveListener(OnLoggedIn);
    LoggedOutSignal.RemoveListener(OnLoggedOut);
    IntroTutorialEndSignal.RemoveListener(IntroTutorialEnd);
  }

  private void IntroTutorialEnd()
  {
    view.Show();
  }

  private void OnLoggedIn(bool status)
  {
    if (status)
    {
      // Returning here leaves the menu as it is; for default data it appears only on the tutorial
      // end signal.
      if(UserService.CurrentUser.challenges.IsDefaultData())
      {
        return;
      }
      IntroTutorialEnd();
    }
    else
    {
      view.Hide();
    }
  }

  private void OnLoggedOut()
  {
    view.Hide();
  }

  private void OnClickMp()
  {
    // The fetched games are not handled here.
    UserService.GetGames();
  }
}
