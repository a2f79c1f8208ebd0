/*
 * ClickNewGame raises clickNewGameSignal, which ConnectHomeMediator forwards as
 * StartNewGameSignal.
 */
using UnityEngine;
using strange.extensions.signal.impl;

public class ConnectHomeView : BaseView<ConnectHomeView>
{
    internal Signal clickNewGameSignal = new Signal();

    public ConnectHomeView()
    {

    }

    public void ClickNewGame()
    {
        clickNewGameSignal.Dispatch();
    }
}
