/*
 * Shows the won tutorial on StartTutorialWon unless its flag is set or the current game is
 * multiplayer, and hides it when a chest opens. The flag is stored only when the view actually
 * shows, so a signal that is filtered out leaves it unset for the next game.
 */
using UnityEngine;

using strange.extensions.mediation.impl;
using ZenveVik.Utils;
using QuadaTix.Framework;

public class TutorialWonNormalMediator : Mediator
{
    [Inject]
    public TutorialWonNormalView view { get; set; }
    
    [Inject]
    public StartTutorialWon StartTutorialWonSignal { get; set; }

    [Inject]
    public ChestOpenSignal ChestOpenSignal { get; set; }
    
    public override void OnRegister()
    {
        view.OnShowSignal.AddListener(OnShow);
        view.OnHideSignal.AddListener(OnHide);

        StartTutorialWonSignal.AddListener(StartTutorial);
        ChestOpenSignal.AddListener(EndTutorial);
    }

    public override void OnRemove()
    {
        view.OnShowSignal.RemoveListener(OnShow);
        view.OnHideSignal.RemoveListener(OnHide);

        StartTutorialWonSignal.RemoveListener(StartTutorial);
        ChestOpenSignal.RemoveListener(EndTutorial);
    }

    private void StartTutorial()
    {
        if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialWonNormal))
        {
            return;
        }

        if (Singleton<CurrentGameModel>.Instance.GetGame() is MultiplayerGame)
        {
            return;
        }

        view.Show();
    }

    private void EndTutorial()
    {
        // Hides on every chest opening, whether or not the view was shown.
        view.Hide();
    }
    
    private void OnShow()
    {
        // count wounnormal tutorial only once
        if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialWonNormal))
        {
            return;
        }
        // StartTutorial checks the same flag, so after this write no later win shows the view.
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialWonNormal, 1);
    }

    private void OnHide()
    {
    }
}
