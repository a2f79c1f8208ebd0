/*
 * Connects chest signals to ChestView. ShowEnvChestSignal switches to the chest environment,
 * ChestOpenSignal plays the open animation, and ChangeChestColorSignal swaps the chest texture.
 * OnRemove detaches the same three handlers.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class ChestMediator : Mediator
{
    [Inject]
    public ChestView view { get; set; }

    [Inject]
    public ShowEnvChestSignal ShowEnvChestSignal { get; set; }
    [Inject]
    public ChestOpenSignal ChestOpenSignal { get; set; }
    [Inject]
    public ChangeChestColorSignal ChangeChestColorSignal { get; set; }

    public override void OnRegister()
    {
        ShowEnvChestSignal.AddListener(Show);
        ChestOpenSignal.AddListener(PlayOpenAnimation);
        ChangeChestColorSignal.AddListener(ChangeChestColor);
    }

    public override void OnRemove()
    {
        ShowEnvChestSignal.RemoveListener(Show);
        ChestOpenSignal.RemoveListener(PlayOpenAnimation);
        ChangeChestColorSignal.RemoveListener(ChangeChestColor);
    }

    private void ChangeChestColor(ChestColor color)
    {
        view.ChangeColor(color);
    }

    private void Show()
    {
        view.Show();
    }

    private void PlayOpenAnimation()
    {
        view.PlayOpenAnimation();
    }
}
