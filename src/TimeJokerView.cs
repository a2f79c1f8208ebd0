/*
 * Button view for the extra-time joker: a click dispatches PressIncreaseTimeJokerSignal to the
 * mediator and plays a brief animation, while SetCounterText shows infinity, a watch-ad marker or
 * the remaining count.
 */
using QuadaTix;
using QuadaTix.Framework;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using UnityEngine;

public class TimeJokerView : BaseView<TimeJokerView> {
    public Text CounterText;
    public GameObject Infinity;
    public GameObject Animation;
    public GameObject WatchAd;

    public Signal PressIncreaseTimeJokerSignal = new Signal();

    protected override void Awake()
    {
        base.Awake();
        // Connects the sibling Button component so each click runs OnJokerClicked.
        GetComponent<Button>().onClick.AddListener(OnJokerClicked);
    }

    public void OnJokerClicked()
    {
        PressIncreaseTimeJokerSignal.Dispatch();

        // The animation runs whether or not the mediator accepts the press, and Timer hides it
        // after a delay of 1.
        Animation.SetActive(true);
        Singleton<Timer>.Instance.Add(1, () => { Animation.SetActive(false); });
    }

    public void SetCounterText(int amount)
    {
        WatchAd.SetActive(false);
        // -1 hides the counter and shows infinity; 0 with a free joker ad shows WatchAd and
        // returns before writing text; any other count, including 0 without an ad, is written as
        // text.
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
