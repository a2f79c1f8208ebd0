/*
 * Fills the opponent's nickname into the tutorial text each time
 * SearchOpponentRequestSucceededSignal fires, taking it from user2 of the current game.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class TutorialStartChallenge02Mediator : Mediator
{
    [Inject]
    public TutorialStartChallenge02View view { get; set; }
    
    [Inject]
    public SearchOpponentRequestSucceededSignal SearchOpponentRequestSucceededSignal { get; set; }

    public override void OnRegister()
    {
        view.OnShowSignal.AddListener(OnShow);
        view.OnHideSignal.AddListener(OnHide);

        // The nickname is set even while the view is hidden, so the text is ready before it shows.
        SearchOpponentRequestSucceededSignal.AddListener(SetOpponentName);
    }

    public override void OnRemove()
    {
        view.OnShowSignal.RemoveListener(OnShow);
        view.OnHideSignal.RemoveListener(OnHide);

        SearchOpponentRequestSucceededSignal.RemoveListener(SetOpponentName);
    }

    private void OnRequestSucceeded()
    {
        if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialStartChallenge02))
        {
            return;
        }

        SetOpponentName();
        ShowLayer();
    }


    private void SetOpponentName()
    {
        // Needs a current game with user2 set when the signal fires.
        Game game = Singleton<CurrentGameModel>.Instance.GetGame();
        string name = game.user2.getNickname();
        view.SetOpponentName(name);
    }

    private void ShowLayer()
    {
        view.Show();
    }

    private void OnShow()
    {
    }

    private void OnHide()
    {
    }
}
