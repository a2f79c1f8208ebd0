/*
 * Raises OnShowSignal and plays the "Active" animation on the Active child of the configured start
 * challenge point each time the view is shown.
 */
using UnityEngine;
using strange.extensions.signal.impl;

public class TutorialStartChallenge01View : BaseView<TutorialStartChallenge01View>
{
    public Signal OnShowSignal = new Signal();
    public Signal OnHideSignal = new Signal();

    public override void OnShow()
    {
        OnShowSignal.Dispatch();

        Config.Instance.StartChallengePoint.transform.Find("Active").GetComponent<Animator>().Play("Active");
    }

    public override void OnHide()
    {
        OnHideSignal.Dispatch();
    }
}
