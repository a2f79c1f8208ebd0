/*
 * Drives the extra-time joker button during a game through the shared JokerMediator lifecycle. A
 * press spends the joker through TryDoUseJoker and dispatches UseJokerSignal with IncreaseTimer.
 * When the count is 0, no premium is owned and a free joker ad is available, the press runs a
 * video ad instead, and its completion credits one joker and uses it. The counter and button are
 * refreshed on game start, game stop, opening of the game layer and on the static
 * UpdateAllJokerButons signal.
 */
using QuadaTix;
using UnityEngine;

public class TimeJokerMediator : JokerMediator
{
    //Injection
    [Inject] public TimeJokerView view { get; set; }

    [Inject] public UseJokerSignal UseJokerSignal { get; set; }
    [Inject] public OpenGameLayerSignal OpenGameLayer { get; set; }
    [Inject] public StartTutorialLifelines StartTutorialLifelines { get; set; }
    [Inject] public StartVideoAdSignal StartVideoAdSignal { get; set; }
    [Inject] public WatchedVideoAdSignal WatchedVideoAdSignal { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();

        // Assigned at registration because UpdateResources, HasJoker and the ad reward all read
        // ResourceType.
        JokerType = JokerType.IncreaseTimer;
        ResourceType = ResourceType.IncreaseTimeJoker;

        view.PressIncreaseTimeJokerSignal.AddListener(OnClick);

        UpdateAllJokerButons.AddListener(UpdateButton);
        OpenGameLayer.AddListener(OnOpenGameLayer);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        view.PressIncreaseTimeJokerSignal.RemoveListener(OnClick);

        UpdateAllJokerButons.RemoveListener(UpdateButton);
        OpenGameLayer.RemoveListener(OnOpenGameLayer);
    }

    protected override void UpdateResources()
    {
        // Premium yields -1, which the view renders as infinity; otherwise the stored count is
        // passed, so 0 may instead show the watch-ad marker.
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
            // Re-adding after removal leaves one subscription if the button is pressed several
            // times before the ad completes.
            WatchedVideoAdSignal.RemoveListener(WatchedAd);
            WatchedVideoAdSignal.AddListener(WatchedAd);
            AdsMediator.SetLastFreeJoker();
            AdsMediator.IsAdAfterResult = false;
            AdsMediator.IsJokerAd = true;
            StartVideoAdSignal.Dispatch();

            return;
        }

        PressIncreaseTimeJoker();
    }

    private void WatchedAd()
    {
        // Removed first so that only this ad completion credits a time joker.
        WatchedVideoAdSignal.RemoveListener(WatchedAd);

        // Credits one joker, uses it, then refreshes all joker buttons, because SetLastFreeJoker
        // changed the shared free-ad state.
        User.currency.increase(ResourceType, 1);
        PressIncreaseTimeJoker();

        UpdateAllJokerButons.Dispatch();
    }

    private void PressIncreaseTimeJoker()
    {
        // A false result means the joker was already used since the last reset, so a second press
        // is ignored; on success StopGame has already hidden the button.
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
        // A newly opened game layer makes the joker usable again but keeps the button hidden until
        // the game starts.
        IsUsed = false;

        view.SetButtonInteractable(UIAction.Hide);
        UpdateResources();
    }

    protected override void OnStartGame()
    {
        // The base call resets IsUsed and marks the game started before the button is shown.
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
