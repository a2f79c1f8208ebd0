/*
 * Holds the opponent tutorial text and relays show and hide as signals.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

public class TutorialStartChallenge02View : BaseView<TutorialStartChallenge02View>
{
    public Text TutorialText;

    public Signal OnShowSignal = new Signal();
    public Signal OnHideSignal = new Signal();

    public void SetOpponentName(string name)
    {
        // Replaces "{0}" in the current text, so after the first call no placeholder is left and
        // later names change nothing.
        TutorialText.text = TutorialText.text.Replace("{0}", name);
    }

    public override void OnShow()
    {
        OnShowSignal.Dispatch();
    }

    public override void OnHide()
    {
        OnHideSignal.Dispatch();
    }
}
