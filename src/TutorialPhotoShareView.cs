/*
 * Turns the base view's show and hide callbacks into signals that its mediator listens to.
 */
using strange.extensions.signal.impl;

using UnityEngine;
using UnityEngine.UI;

public class TutorialPhotoShareView : BaseView<TutorialPhotoShareView>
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
