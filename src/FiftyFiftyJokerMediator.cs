/*
 * Drives the fifty-fifty joker button during a game, on top of the shared JokerMediator lifecycle.
 * A press normally spends the joker through TryDoUseJoker and then dispatches UseJokerSignal. If
 * the user has no jokers left, no premium and a free joker ad available, the press starts a video
 * ad instead; finishing the ad grants one joker and uses it at once. Game start, game stop,
 * opening the game layer and the static UpdateAllJokerButons signal all refresh the counter and
 * the button through UpdateResources and UpdateButton.
 */
using QuadaTix;
using UnityEngine;

public class FiftyFiftyJokerMediator : JokerMediator
{
    //Injection
    [Inject] public FiftyFiftyJokerView view { get; set; }

    [Inject] public UseJokerSignal UseJokerSignal { get; set; }
    [Inject] public OpenGameLayerSignal OpenGameLayer { get; set; }
    [Inject] public StartTutorialLifelines StartTutorialLifelines { get; set; }
    [Inject] public StartVideoAdSignal StartVideoAdSignal { get; set; }
    [Inject] public WatchedVideoAdSignal WatchedVideoAdSignal { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();

        // These are assigned during registration because the counter, HasJoker and the ad reward
        // all read ResourceType.
        JokerType = JokerType.FiftyFifty;
        ResourceType = ResourceType.FiftyFiftyJoker;

        view.PressFiftyFiftyJokerSignal.AddListener(OnClick);

        UpdateAllJokerButons.AddListener(UpdateButton);
        OpenGameLayer.AddListener(OnOpenGameLayer);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        view.PressFiftyFiftyJokerSignal.RemoveListener(OnClick);

        UpdateAllJokerButons.RemoveListener(UpdateButton);
        OpenGameLayer.RemoveListener(OnOpenGameLayer);
    }

    protected override void UpdateResources()
    {
        // -1 means premium, and the view shows it as an infinity symbol; otherwise the real count
        // is shown, so 2 jokers displays "2".
        int amount = -1;
        if (!User.profile.HasPremium())
        {
            amount = User.currency.get(ResourceType);
        }
        view.SetCounterText(amount);
    }

    private void OnClick()
    {
        // check for free ad
        if (User.currency.get(ResourceType) == 0 && AdsMediator.HasFreeJoker() && !User.profile.HasPremium())
        {
            // Removing the listener before adding it keeps one subscription even if the button is
            // pressed again before the ad ends, so one watched ad grants only one joker.
            WatchedVideoAdSignal.RemoveListener(WatchedAd);
            WatchedVideoAdSignal.AddListener(WatchedAd);
            AdsMediator.SetLastFreeJoker();
            AdsMediator.IsAdAfterResult = false;
            AdsMediator.IsJokerAd = true;
            StartVideoAdSignal.Dispatch();

            return;
        }

        PressFiftyFiftyJoker();
    }

    private void WatchedAd()
    {
        // Unsubscribing first means a later ad completion does not credit another fifty-fifty
        // joker.
        WatchedVideoAdSignal.RemoveListener(WatchedAd);

        // The joker is credited before use, then the static signal refreshes every registered
        // joker mediator, because SetLastFreeJoker changed the shared free-ad state.
        User.currency.increase(ResourceType, 1);
        PressFiftyFiftyJoker();

        UpdateAllJokerButons.Dispatch();
    }

    private void PressFiftyFiftyJoker()
    {
        // TryDoUseJoker returns false once IsUsed is set, so a second press in the same game does
        // nothing; on success it has already hidden the button through StopGame.
        bool hasMet = TryDoUseJoker();
        if (!hasMet)
        {
            return;
        }

        UseJokerSignal.Dispatch(JokerType);

        view.SetButtonInteractable(false);

        StartTutorialLifelines.Dispatch();
    }

    private void OnOpenGameLayer(ChallengeConfig challenge)
    {
        // Resetting IsUsed here lets the joker be used again in the new challenge, while the
        // button stays hidden until OnStartGame shows it.
        IsUsed = false;

        view.SetButtonInteractable(UIAction.Hide);
        UpdateResources();
    }

    protected override void OnStartGame()
    {
        base.OnStartGame();
        UpdateButton();
    }

    private void UpdateButton()
    {
        UpdateResources();
        view.SetButtonInteractable(HasJoker());
    }

    protected override void StopGame()
    {
        view.SetButtonInteractable(UIAction.Hide);
        UpdateResources();
    }
}
