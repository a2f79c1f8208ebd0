/*
 * Passes the base view's show and hide callbacks on as OnShowSignal and OnHideSignal, which the
 * won tutorial mediator uses to store its flag.
 */
using UnityEngine;
using UnityEngine.UI;
using QuadaTix.Framework;
using strange.extensions.signal.impl;

using ZenveVik.Utils;

public class TutorialWonNormalView : BaseView<TutorialWonNormalView>
{
    public Signal OnShowSignal = new Signal();
    public Signal OnHideSignal = new Signal();

    public override void OnShow()
    {
        OnShowSignal.Dispatch();
    }

    public override void OnHide()
    {
        OnHideSignal.Dispatch();
    }
}
