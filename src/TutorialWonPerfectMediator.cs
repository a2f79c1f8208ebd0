/*
 * Shows the perfect-win tutorial when ChangeChestColorSignal reports a gold chest in a
 * singleplayer game and its flag is unset, and hides it when CloseSingleplayerGameSignal fires.
 * The flag is written in OnShow, so it is stored only when the view really appears.
 */
using UnityEngine;

using strange.extensions.mediation.impl;
using ZenveVik.Utils;
using QuadaTix.Framework;

public class TutorialWonPerfectMediator : Mediator
{
    [Inject]
    public TutorialWonPerfectView view { get; set; }
    
    [Inject]
    public StartTutorialWon StartTutorialWonSignal { get; set; }

    [Inject]
    public CloseSingleplayerGameSignal CloseSingleplayerGameSignal { get; set; }

    [Inject]
    public ChangeChestColorSignal ChangeChestColorSignal { get; set; }

    [Inject]
    public ChestOpenSignal ChestOpenSignal { get; set; }
    
    public override void OnRegister()
    {
        view.OnShowSignal.AddListener(OnShow);
        view.OnHideSignal.AddListener(OnHide);

        ChangeChestColorSignal.AddListener(StartTutorial);
        CloseSingleplayerGameSignal.AddListener(EndTutorial);
    }

    public override void OnRemove()
    {
        view.OnShowSignal.RemoveListener(OnShow);
        view.OnHideSignal.RemoveListener(OnHide);

        ChangeChestColorSignal.RemoveListener(StartTutorial);
        CloseSingleplayerGameSignal.RemoveListener(EndTutorial);
    }

    private void StartTutorial(ChestColor color)
    {
        // Any other color returns first, so a non-gold chest change never reaches the flag or game
        // checks.
        if (color != ChestColor.Gold)
        {
            return;
        }

        if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialWonPerfect))
        {
            return;
        }

        // A gold chest in a multiplayer game is skipped without setting the flag, so a later
        // singleplayer gold win can still show it.
        if (Singleton<CurrentGameModel>.Instance.GetGame() is MultiplayerGame)
        {
            return;
        }

        view.Show();
    }

    private void EndTutorial()
    {
        view.Hide();
    }

    private void OnShow()
    {
        // count wounPerfect tutorial only once
        if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialWonPerfect))
        {
            return;
        }
        Singleton<DataManagement>.Instance.Set(Config.KeyTutorialWonPerfect, 1);
    }

    private void OnHide()
    {
    }
}
