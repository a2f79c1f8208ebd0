/*
 * Runs the pre-game search screen for a single-player challenge. Opening the screen stores the
 * challenge and checks energy against the challenge's cost. With enough energy, or a free ad game
 * available, it sends one preload request; otherwise it shows the missing-energy state and the
 * no-energy tutorial. When the request succeeds, the result is held back until a random minimum
 * wait has passed, and then the opponent and the Start or watch-ad button appear. Start, a
 * finished ad and Close also hide a tutorial layer once the first-login tutorial has run in this
 * session; logging out clears that flag.
 */
using System;
using QuadaTix;
using QuadaTix.Framework;
using strange.extensions.mediation.impl;
using UnityEngine;

public class SearchOpponentMediator : Mediator
{
    //Injection
    [Inject] public SearchOpponentView view { get; set; }
    [Inject] public OpenSearchOpponentSignal OpenSearchOpponentSignal { get; set; }
    [Inject] public CloseSearchOpponentSignal CloseSearchOpponentSignal { get; set; }
    [Inject] public SearchOpponentRequestSucceededSignal SearchOpponentRequestSucceededSignal { get; set; }
    [Inject] public UserUpdatedEnergyAmountSignal UserUpdatedEnergyAmountSignal { get; set; }
    [Inject] public LoggedOutSignal LoggedOutSignal { get; set; }
    [Inject] public StartTutorialNoEnergy StartTutorialNoEnergy { get; set; }
    [Inject] public StartVideoAdSignal StartVideoAdSignal { get; set; }
    [Inject] public WatchedVideoAdSignal WatchedVideoAdSignal { get; set; }
    [Inject] public PreloadSingleplayerGameSignal PreloadSingleplayerGameSignal { get; set; }
    [Inject] public StartGameCommandSignal StartSingleplayerGameSignal { get; set; }
    [Inject] public IUserService UserService { get; set; }
    [Inject] public ICurrentUserModel User { get; set; }

    /// <summary>
    /// ShowView sets this, and the energy check, the preload request and the start dispatch all use
    /// this stored challenge.
    /// </summary>
    private ChallengeConfig _challengeConfig;
    DateTime _timeAtRequestStart;
    /// <summary>
    /// Permits a single preload request per opening of the view; ShowView sets it, and the first
    /// energy check that passes clears it.
    /// </summary>
    bool _doRequestAllowed;

    /// <summary>
    /// Bounds for the random minimum time between sending the request and showing the opponent.
    /// </summary>
    private float minTimeDelay = 0.5f;
    private float maxTimeDelay = 2f;

    /// <summary>
    /// Stays true while the screen is still short of energy; it is cleared once a request can go
    /// out, so later energy updates no longer change the buttons.
    /// </summary>
    private bool _allowToChangeEnergy;
    /// <summary>
    /// Records that the first-login tutorial ran, so it is not repeated and the Start, ad and Close
    /// actions know to hide TutorialStartChallenge03.
    /// </summary>
    private bool _firstLoginAlreadyTriggered;

    public override void OnRegister()
    {
        view.StartSignal.AddListener(OnClickStart);
        view.WatchAd.AddListener(OnClickWatchAd);
        view.CloseSignal.AddListener(OnClickClose);
        OpenSearchOpponentSignal.AddListener(ShowView);
        CloseSearchOpponentSignal.AddListener(HideView);
        SearchOpponentRequestSucceededSignal.AddListener(RequestSucceeded);
        UserUpdatedEnergyAmountSignal.AddListener(OnUpdatedEnergy);
        LoggedOutSignal.AddListener(OnLoggedOut);
    }

    public override void OnRemove()
    {
        view.StartSignal.RemoveListener(OnClickStart);
        view.WatchAd.RemoveListener(OnClickWatchAd);
        view.CloseSignal.RemoveListener(OnClickClose);
        OpenSearchOpponentSignal.RemoveListener(ShowView);
        CloseSearchOpponentSignal.RemoveListener(HideView);
        SearchOpponentRequestSucceededSignal.RemoveListener(RequestSucceeded);
        UserUpdatedEnergyAmountSignal.RemoveListener(OnUpdatedEnergy);
        LoggedOutSignal.RemoveListener(OnLoggedOut);
        WatchedVideoAdSignal.RemoveListener(OnVideoAdWatched);
    }

    private void OnClickStart()
    {
        StartSingleplayerGameSignal.Dispatch(_challengeConfig);

        if (_firstLoginAlreadyTriggered)
        {
            MonoSingleton<UIManager>.Instance.Switch(Layer.TutorialStartChallenge03, UIAction.Hide);
        }
    }

    private void OnClickWatchAd()
    {
        // Removing before adding keeps exactly one subscription if Watch Ad is clicked repeatedly.
        WatchedVideoAdSignal.RemoveListener(OnVideoAdWatched);
        WatchedVideoAdSignal.AddListener(OnVideoAdWatched);
        AdsMediator.IsAdAfterResult = false;
        StartVideoAdSignal.Dispatch();
        AdsMediator.SetLastFreeGame();

        print("clicked watch ad");
    }

    private void OnVideoAdWatched()
    {
        // One finished ad starts one game; only the next Watch Ad click subscribes again.
        WatchedVideoAdSignal.RemoveListener(OnVideoAdWatched);

        StartSingleplayerGameSignal.Dispatch(_challengeConfig);

        if (!_firstLoginAlreadyTriggered)
        {
            return;
        }

        MonoSingleton<UIManager>.Instance.Switch(Layer.TutorialStartChallenge03, UIAction.Hide);
        
    }

    private void OnClickClose()
    {
        if (!_firstLoginAlreadyTriggered)
        {
            return;
        }

        MonoSingleton<UIManager>.Instance.Switch(Layer.TutorialStartChallenge03, UIAction.Hide);
    }

    private void ShowView(ChallengeConfig challengeConfig)
    {
        _challengeConfig = challengeConfig;
      
        _doRequestAllowed = true;
        _allowToChangeEnergy = true;

        UpdatedEnergyResources();

        string name = User.Nickname;
        var sprite = User.profile.Avatar.GetSprite();

        view.SetPlayer(name, sprite);
        view.ShowLoading();
        view.Show();

        // Runs at most once until logout; TutorialStartChallenge02 is further gated by a stored
        // key, so it appears only while that key is absent, even across logins.
        if(IsFirstLogin() && !_firstLoginAlreadyTriggered)
        {
            _firstLoginAlreadyTriggered = true;

            MonoSingleton<UIManager>.Instance.Switch(Layer.TutorialStartChallenge01, UIAction.Hide);

            if (!Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialStartChallenge02))
            {
                Singleton<DataManagement>.Instance.Set(Config.KeyTutorialStartChallenge02, 1);
                MonoSingleton<UIManager>.Instance.Switch(Layer.TutorialStartChallenge02, UIAction.Show);
            } 
        }
    }

    private bool IsFirstLogin()
    {
        return User.challenges.IsDefaultData();
    }

    private void OnLoggedOut()
    {
        _firstLoginAlreadyTriggered = false;
    }

    private void DoRequest(bool isFreeGame = false)
    {
        // The start time lets RequestSucceeded measure how long the preload took.
        _timeAtRequestStart = DateTime.Now;

        PreloadSingleplayerGameSignal.Dispatch(_challengeConfig, isFreeGame);
        }

        private void RequestSucceeded()
        {
            DateTime currentTime = DateTime.Now;
            // If the request took 0.3 seconds and the random minimum is 1.2, the UI update is
            // scheduled after 0.9; if it took 2.5 seconds, above the 2-second upper bound, the
            // update runs at once.
            float durationSeconds = (float)(currentTime - _timeAtRequestStart).TotalSeconds;
            float minTime = Singleton<RandomGenerator>.Instance.NextFloat(minTimeDelay, maxTimeDelay);
            if(durationSeconds <= minTime)
            {
                float delta = minTime - durationSeconds;
                Singleton<Timer>.Instance.Add(delta, DoUIForStartGame);
            }
            else
            {
                DoUIForStartGame();
            }
        }

        private void DoUIForStartGame()
        {
            // A free game shows the watch-ad button unless the user owns the premium in-app item,
            // which shows Start directly; a game that is not free always shows Start.
            if (AdsMediator.CurrentGameIsFree)
            {
                bool isPremium = User.InApp.HasItem(IAPItem.Premium);
                if (isPremium)
                {
                    view.SetButtons(SearchOpponentView.SearchOpponentButtonStatus.Start);
                }
            else
                {
                view.SetButtons(SearchOpponentView.SearchOpponentButtonStatus.FreeGame);
            }
            }
            else
            {
                view.SetButtons(SearchOpponentView.SearchOpponentButtonStatus.Start);
            }

            view.HideLoading();

            Game game = Singleton<CurrentGameModel>.Instance.GetGame();
            string name = game.user2.getNickname();

            Sprite sprite;
            // An empty second user gets the config's placeholder sprite instead of a read of its
            // profile avatar.
            if (game.user2.IsEmpty())
            {
                sprite = MonoSingleton<Config>.Instance.UnknownSprite;
            }
            else
            {
                sprite = game.user2.profile.Avatar.GetSprite();
            }
            view.SetOpponent(name, sprite);
        }

        private void OnUpdatedEnergy()
        {
            // Energy changes matter only while the screen is open and still waiting for enough
            // energy.
            if (!view.IsVisible())
            {
                return;
            }

            if (!_allowToChangeEnergy)
            {
                return;
            }

            UpdatedEnergyResources();
        }

        private void UpdatedEnergyResources()
        {
            int spEnergyNeeded = User.profile.GetSpEnergyConfigCost(_challengeConfig.ChallengeID);
            // A missing cost of -1 is treated as free but logged, so the screen can still go on.
            if (spEnergyNeeded == -1)
            {
                spEnergyNeeded = 0;
                Debug.LogError("Missing SpEnergyCost for Challenge" + _challengeConfig.ChallengeID + "! :'(");
            }

            // Premium overrides the cost before it is displayed, so premium users see and need 0.
            if (User.profile.HasPremium())
            {
                spEnergyNeeded = 0;
            }
            view.SetNeededSpEnergy(spEnergyNeeded);
            int spEnergy = User.currency.get(ResourceType.SpEnergy);

            bool hasEnough = spEnergy >= spEnergyNeeded;

            bool freeRound = false;

            // A free ad round is considered only when energy is short. For example, a cost of 5
            // with 3 energy and a free game available sets freeRound, which leads to Loading and
            // DoRequest(true).
            if (!hasEnough)
            {
               freeRound = AdsMediator.HasFreeGame();
            }

            if (hasEnough || freeRound )
            {
                _allowToChangeEnergy = false;
                view.SetButtons(SearchOpponentView.SearchOpponentButtonStatus.Loading);
                // Both ShowView and later energy updates can reach this point; the flag limits
                // each opening of the view to one request.
                if (_doRequestAllowed)
                {
                    _doRequestAllowed = false;
                    DoRequest(freeRound);
                }
            }
            else
            {
                // No request is sent here; a later energy update repeats this check while the view
                // is visible.
                StartTutorialNoEnergy.Dispatch();
                view.SetButtons(SearchOpponentView.SearchOpponentButtonStatus.Missing);
            }
        }

        private void HideView()
        {
            view.Hide();
        }
    }
