/*
 * Pauses the running game for the time tutorial the first time TimerTriggerTimeTutorial fires, and
 * resumes it when the view closes. The flag is set before showing, so the tutorial appears once.
 * The view raises OnCloseSignal on every hide, so every hide restarts the game except the one done
 * at game end.
 */
using UnityEngine;

using strange.extensions.mediation.impl;
using ZenveVik.Utils;
using QuadaTix.Framework;

public class TutorialTimeMediator : Mediator
{
    [Inject]
    public TutorialTimeView view { get; set; }

    [Inject]
    public TimerTriggerTimeTutorial TimerTriggerTimeTutorial { get; set; }

    [Inject]
    public EndSingleplayerGameSignal EndSingleplayerGameSignal { get; set; }

    [Inject]
    public StopGameSignal StopGame { get; set; }

    [Inject]
    public StartGameSignal StartGame { get; set; }

    public override void OnRegister()
    {
        view.OnCloseSignal.AddListener(OnClose);

        TimerTriggerTimeTutorial.AddListener(OnShow);
        EndSingleplayerGameSignal.AddListener(Hide);
    }

    public override void OnRemove()
    {
        view.OnCloseSignal.RemoveListener(OnClose);

        TimerTriggerTimeTutorial.RemoveListener(OnShow);
        EndSingleplayerGameSignal.RemoveListener(Hide);
    }

    private void OnShow()
    {
        if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialTimeJoker))
        {
            return;
        }

        // The flag is set before the game is stopped, so a second trigger during the same pause
        // returns early.
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialTimeJoker, 1);

        view.Show();
        StopGame.Dispatch();
    }

    private void OnClose()
    {
        StartGame.Dispatch();
    }

    /// <summary>
    /// Hiding at game end also fires the close signal through the view; it is not heard then, so
    /// the finished game is not started again.
    /// </summary>
    private void Hide()
    {
        view.OnCloseSignal.RemoveListener(OnClose);
        view.Hide();
        view.OnCloseSignal.AddListener(OnClose);
    }
}
