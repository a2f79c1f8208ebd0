/*
 * OnCloseSignal is raised both by ClickClose and by every hide, after the base class's hide logic
 * has run.
 */
using UnityEngine;
using UnityEngine.UI;
using QuadaTix.Framework;
using strange.extensions.signal.impl;

using ZenveVik.Utils;

public class TutorialTimeView : BaseView<TutorialTimeView>
{
    public Signal OnCloseSignal = new Signal();

    public override void OnHide()
    {
        base.OnHide();

        ClickClose();
    }

    public void ClickClose()
    {
        OnCloseSignal.Dispatch();
    }
}
