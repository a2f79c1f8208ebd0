/*
 * Button view for the fifty-fifty joker: a click dispatches PressFiftyFiftyJokerSignal to the
 * mediator and plays a short animation, and SetCounterText chooses between an infinity symbol, a
 * watch-ad marker and the joker count.
 */
using strange.extensions.signal.impl;
using QuadaTix;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.UI;

public class FiftyFiftyJokerView : BaseView<FiftyFiftyJokerView>
{
    public Text CounterText;
    public GameObject Infinity;
    public GameObject Animation;
    public GameObject WatchAd;

    public Signal PressFiftyFiftyJokerSignal = new Signal();

    protected override void Awake()
    {
        base.Awake();
        // Hooks the Button on the same GameObject, so every click reaches OnJokerClicked.
        GetComponent<Button>().onClick.AddListener(OnJokerClicked);
    }

    public void OnJokerClicked()
    {
        PressFiftyFiftyJokerSignal.Dispatch();

        // The animation plays even when the mediator ignores the press, and Timer turns it off
        // after a delay of 1.
        Animation.SetActive(true);
        Singleton<Timer>.Instance.Add(1, () => { Animation.SetActive(false); });
    }

    public void SetCounterText(int amount)
    {
        WatchAd.SetActive(false);
        // -1 shows infinity; 0 with a free joker ad shows WatchAd and leaves the old text; 0
        // without one writes "0".
        if (amount == -1)
        {
            CounterText.gameObject.SetActive(false);
            Infinity.SetActive(true);
        }
        else
        {
            if (amount == 0)
            {
                bool freeJoker = AdsMediator.HasFreeJoker();
                CounterText.gameObject.SetActive(!freeJoker);
                WatchAd.SetActive(freeJoker);
                if (freeJoker)
                {
                    return;
                }
            }
            CounterText.text = amount.ToString();
        }
    }
}
