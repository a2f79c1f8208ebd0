/*
 * Turns the multiplayer button handler into a signal that MainMenuMediator answers by fetching
 * games.
 */
using UnityEngine.UI;
using strange.extensions.signal.impl;
using UnityEngine;
using QuadaTix.Framework;

public class MainMenuView : BaseView<MainMenuView>
{
    public Signal OnClickMultiplayerSignal = new Signal();

    public void ClickMultiplayer()
    {
        OnClickMultiplayerSignal.Dispatch();
    }

}
