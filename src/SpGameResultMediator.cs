/*
 * Drives the game result screen for both singleplayer and multiplayer games. When the game layer
 * fades out, CalcView reads the current game from CurrentGameModel and fills the view with scores,
 * names, avatars, buttons, energy cost and a chest preview; the view itself appears when the game
 * layer closes. The Collect button plays the chest opening, and Get reward consumes the first
 * entry of User.profile.ChestReward. For a two-chest win it then previews the next chest as gold
 * before the layer closes. CalcView sets _curChallengeConfig, _resultStatus, _curChestColor and
 * userWinTwoChests, which later handlers read, so CalcView must run before any button handler.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using strange.extensions.mediation.impl;
using QuadaTix.Framework;
using System.Collections.Generic;

public class SpGameResultMediator : Mediator {

	[Inject] public SpGameResultView view { get; set;}
	[Inject] public FinishGameSignal FinishGameSignal { get; set;}
	[Inject] public UserUpdatedResourcesSignal UserUpdatedResourcesSignal { get; set;}
	[Inject] public PreloadSingleplayerGameSignal PreloadSingleplayerGameSignal { get; set;}
	[Inject] public ChestOpenSignal ChestOpenSignal { get; set;}
	[Inject] public UserUpdatedEnergyAmountSignal UserUpdatedEnergyAmountSignal { get; set;}
	[Inject] public FadeOutGameLayerSignal FadeOutGameLayerSignal { get; set;}
	[Inject] public CloseGameLayerSignal CloseGameLayerSignal { get; set;}
	[Inject] public HideSpGameResultLayerSignal HideSpGameResultLayerSignal { get; set;}
	[Inject] public StartVideoAdSignal StartVideoAdSignal { get; set;}
	[Inject] public WatchedVideoAdSignal WatchedVideoAdSignal { get; set;}
    [Inject] public ChangeChestColorSignal ChangeChestColorSignal { get; set;}

    [Inject] public ResourceBarAnimateResourceSignal ResourceBarAnimateResourceSignal { get; set;}
    [Inject] public RewardNotificationsChangedSignal RewardNotificationsChangedSignal { get; set;}
    [Inject] public DoNotificationsSignal DoNotificationsSignal { get; set;}

    [Inject] public ShowEnvChestSignal ShowEnvChestSignal { get; set;}
	[Inject] public ShowEnvDefaultSignal ShowEnvDefaultSignal { get; set;}
    [Inject] public UpdateNonFriendAvatarSignal UpdateNonFriendAvatarSignal { get; set;}

    [Inject] public IUserService UserService {get;set;}
    [Inject] public ICurrentUserModel User {get;set;}



	/// <summary>
	/// Challenge of the last evaluated game, set in CalcView for every game type. Retry and ad
	/// replay pass it to PreloadSingleplayerGameSignal, and UpdatedResources reads its ChallengeID
	/// for the energy cost.
	/// </summary>
	private ChallengeConfig _curChallengeConfig;
	/// <summary>
	/// True while a second chest is still waiting to be shown. GetReward clears it after the first
	/// chest, so the next Get reward press closes the layer.
	/// </summary>
	private bool userWinTwoChests = false;

	private SingleplayerGame _spGame;
	private SpGameResultStatus _resultStatus;
	private ChestColor _curChestColor;

	/// <summary>
	/// Slot transform handed from SetChestRewardSprite to ShowChestRewardCallback, because the
	/// photo sprite arrives later through a callback.
	/// </summary>
	private Transform _chestRewardTransform;

	#region Overrides
	public override void OnRegister () {
		base.OnRegister();

		view.CloseSpGameSignal.AddListener(OnCloseSpGame);
        view.ClickStartChallengeSignal.AddListener(ClickStartButton);
        view.ClickWatchAdSignal.AddListener(OnClickWatchAd);
        view.OpenChestSignal.AddListener(OpenChest);
		view.GetRewardSignal.AddListener(GetReward);

		// CalcView runs on the game layer fade-out and ShowView on its close, so the view is
		// filled before it appears.
		FadeOutGameLayerSignal.AddListener(CalcView);
        CloseGameLayerSignal.AddListener(ShowView);
        UserUpdatedEnergyAmountSignal.AddListener(OnUpdatedEnergy);
        HideSpGameResultLayerSignal.AddListener(HideSpGameResult);
        UpdateNonFriendAvatarSignal.AddListener(UpdateNonFriendAvatar);
	}

	public override void OnRemove () {
		base.OnRemove();

		view.CloseSpGameSignal.RemoveListener(OnCloseSpGame);
		view.ClickStartChallengeSignal.RemoveListener(ClickStartButton);
        view.ClickWatchAdSignal.RemoveListener(OnClickWatchAd);
		view.OpenChestSignal.RemoveListener(OpenChest);
		view.GetRewardSignal.RemoveListener(GetReward);

		FadeOutGameLayerSignal.RemoveListener(CalcView);
		CloseGameLayerSignal.RemoveListener(ShowView);
		UserUpdatedEnergyAmountSignal.RemoveListener(OnUpdatedEnergy);
		HideSpGameResultLayerSignal.RemoveListener(HideSpGameResult);
		UpdateNonFriendAvatarSignal.RemoveListener(UpdateNonFriendAvatar);
		// The ad listener is only added on a watch-ad click, so it is removed here in case no
		// watched-ad signal came back.
		WatchedVideoAdSignal.RemoveListener(OnVideoAdWatched);
	}

	#endregion

    void OnClickWatchAd()
    {
        // Removing before adding keeps a single registration if the button is pressed more than
        // once, so one watched ad triggers one preload.
        WatchedVideoAdSignal.RemoveListener(OnVideoAdWatched);
        WatchedVideoAdSignal.AddListener(OnVideoAdWatched);

        AdsMediator.IsAdAfterResult = true;
        AdsMediator.IsJokerAd = true;

        StartVideoAdSignal.Dispatch();
        AdsMediator.SetLastFreeGame();
        view.WatchAdButton.SetActive(false);

        print("clicked watch ad");
    }

    void OnVideoAdWatched()
    {
        // Unsubscribes itself first, so the replay is requested once per watched ad.
        WatchedVideoAdSignal.RemoveListener(OnVideoAdWatched);
        // The true flag is what differs from a plain retry, which sends false from
        // ClickStartButton.
        PreloadSingleplayerGameSignal.Dispatch(_curChallengeConfig, true);
    }

    void OpenChest()
    {
    	ChestOpenSignal.Dispatch();
    	view.PlayChestAnimationCollect();
    	PlayChestSound();
    }

    void PlayChestSound()
    {
    	// Bronze chests use the plain crate sound; gold and every other color use the perfect one.
    	if(_curChestColor == ChestColor.Bronze)
    	{
    		SoundManager.Instance.Play("CrateOpen", SoundManager.SoundType.Soundeffect);
    	}
    	else
    	{
    		SoundManager.Instance.Play("PerfectCrateOpen", SoundManager.SoundType.Soundeffect);
    	}
    }

    void GetReward()
    {
    	// The callback runs one second after the fade-out starts. Consume runs on the first chest
    	// entry before ConsumeChestReward removes that entry from the list.
    	view.PlayChestAnimationFadeOut();
    	Timer.Instance.Add(1f, ()=>
    	{
    		if(User.profile.ChestReward.Count == 0)
			{
				Debug.LogError("WARNING CHEST IS EMPTY!!!");
			}
			else
			{
    			User.profile.ChestReward[0].Consume();
			}

    		// Two-chest case: ConsumeChestReward drops the first chest, so SetChestReward then
    		// previews the new first entry, shown as gold, and the chest opens again instead of
    		// the layer closing.
    		if(userWinTwoChests)
			{
	    		userWinTwoChests = false;
		    	ConsumeChestReward();
		    	_curChestColor = ChestColor.Gold;
				SetChestReward();
                ChangeChestColorSignal.Dispatch(_curChestColor);
				view.PlayChestAnimationFadeIn();
				PlayChestSound();
				ChestOpenSignal.Dispatch();
			}
			else
			{
				// Single chest or last chest: the layer fades out with the reward, the chest is
				// consumed and CloseLayer finishes the game.
				view.PlayAnimationFadeOutWithReward();
				ConsumeChestReward();
    			StartCoroutine(CloseLayer());
			}
    	});
    }

    IEnumerator CloseLayer()
    {
        // The finish signal and the multiplayer layer switch happen at once; the hide starts half
        // a second later.
        FinishGameSignal.Dispatch();
        ShowMultiplayerLayerIfNeeded();
        yield return new WaitForSeconds(0.5f);
        view.Hide(0.2f);
        yield return null;
    }

    #region Callbacks
    private static void ShowMultiplayerLayerIfNeeded()
    {
        Game game = CurrentGameModel.Instance.GetGame();
        if (game is MultiplayerGame)
        {
            UIManager.Instance.Switch(Layer.Multiplayer, UIAction.Show);
        }
    }

	/// <summary>
	/// Close path without collecting: the same switch and finish as CloseLayer, but the hide starts
	/// immediately through HideSpGameResult.
	/// </summary>
	private void OnCloseSpGame()
    {
        ShowMultiplayerLayerIfNeeded();
        HideSpGameResult();
        FinishGameSignal.Dispatch();
    }

	private void CalcView()
	{
		Game game = CurrentGameModel.Instance.GetGame();
		_curChallengeConfig = game.ChallengeConfig;

        if (game is SingleplayerGame)
        {
            CalcSpGame();
        }
        else if (game is MultiplayerGame)
        {
            CalcMpGame();
        }

		// The default environment is always dispatched first, then the chest environment only for
		// a win with reward.
		ShowEnvDefaultSignal.Dispatch();

		if(game.HasWinWithReward())
		{
			ShowEnvChestSignal.Dispatch();
		}
	}

	void CalcSpGame()
	{
		Game game = CurrentGameModel.Instance.GetGame();
		_spGame = (SingleplayerGame)game;
		bool hasWin = game.HasWin();
		int myScore = game.GetMyScore();
		int opponentScore = game.GetOpponentScore();
		string myName = User.Nickname;
		string opponentName = game.user2.getNickname();
		Sprite myImage = User.profile.Avatar.GetSprite();
		Sprite opponentImage = game.user2.profile.Avatar.GetSprite();

        // The result status drives the buttons, the chest preview and the energy display; only
        // WinWithReward fills the chest slots here.
        _resultStatus = _spGame.GetSpGameResultStatus();

        userWinTwoChests = _spGame.HasTwoRewards();

        // Gold only for a single-reward win with a second reward; every other case, including
        // losses, uses bronze. Two-chest wins start bronze and switch to gold later in GetReward.
        _curChestColor = (_resultStatus == SpGameResultStatus.WinWithReward && !userWinTwoChests && _spGame.HasSecondReward()) ? ChestColor.Gold : ChestColor.Bronze;
		if(_resultStatus == SpGameResultStatus.WinWithReward)
		{
			SetChestReward();
		}

		// For WinWithoutReward the already-received info is shown instead of a chest.
		bool showChestAlreadyReceived = _resultStatus == SpGameResultStatus.WinWithoutReward;

		view.ShowHideChestAlreadyReceivedInfo(showChestAlreadyReceived);
		view.SetButtons(_resultStatus);
		view.SetScore(myScore, opponentScore);
		view.SetNames(myName, opponentName);
		// Only two outcomes exist here: any game where HasWin is false shows Lost.
		GameResultStatus status = hasWin ? GameResultStatus.Win : GameResultStatus.Lost;
		view.SetWinLostText(status);
		view.SetImages(myImage, opponentImage);

        ChangeChestColorSignal.Dispatch(_curChestColor);

        view.HideMultiplayerUI();
    	// Runs after SetButtons, since UpdatedResources may replace the retry buttons through
    	// ShowStartButton.
    	UpdatedResources();
	}

	void CalcMpGame()
	{
        Game game = CurrentGameModel.Instance.GetGame();

        MultiplayerGame mpGame = (MultiplayerGame)game;
        mpGame.CalculateOverallOpponentScore();

        User user1 = mpGame.user1;
        User user2 = mpGame.user2;
        int myScore = mpGame.GetMyScore();
        // Stays 0 unless the game has ended. A value of -1 marks an opponent still to play and
        // makes the view show "?".
        int opponentScore = 0;
        string myName = mpGame.user1.getDisplayName();
        Sprite myImage = user1.profile.Avatar.GetSprite();
        bool hasWinMp = mpGame.HasEnded() && game.HasWin();
        bool isDraw = mpGame.HasEnded() && mpGame.IsDraw();
        string opponentName = string.Empty;
        Sprite opponentImage = null;
        if (!user2.IsEmpty())
        {
            opponentName = user2.getDisplayName();
            opponentImage = user2.profile.Avatar.GetSprite();
        }
        GameResultStatus status = GameResultStatus.Waiting;

        // First player whose opponent can still play: the status stays Waiting and the opponent
        // score is -1. For games other than Defy, the opponent's name and avatar become "?" and
        // the unknown sprite.
        if (mpGame.IsCurrentUserFirstPlayer() && mpGame.CanPlay(mpGame.user2.getId()))
        {
            if(mpGame.GetType() != GameType.Defy)
            {
            	// Simulate the other player is potentially online.
            	opponentName = "?";
            	opponentImage = Config.Instance.UnknownSprite;
            }
            opponentScore = -1;
        }
        else if (mpGame.HasEnded())
        {
            opponentScore = mpGame.GetOpponentScore();
            status = GameResultStatus.Lost;
            ChestColor chestColor = ChestColor.Multiplayer;
            if(mpGame.GetType() == GameType.Defy)
            {
            	chestColor = ChestColor.MultiplayerFriend;
            }
            User.profile.CreateChestReward(chestColor);
        }

        // For the second player the two scores are swapped before display, e.g. myScore 5 and
        // opponentScore 3 show as 3 vs 5.
        int tempMyPoints = myScore;
		int tempOpponentPoints = opponentScore;
		if(!mpGame.IsCurrentUserFirstPlayer())
		{
			tempMyPoints = opponentScore;
			tempOpponentPoints = myScore;
		}

        // Both flags require HasEnded, so a running game keeps Waiting. A draw shows Draw with no
        // chest; a win previews the chest in gold and shows Win, which brings the Collect button.
        if (hasWinMp || isDraw)
        {
            status = GameResultStatus.Draw;

            if (hasWinMp)
            {
                userWinTwoChests = false;
                SetChestReward();
                ChangeChestColorSignal.Dispatch(ChestColor.Gold);

            	status = GameResultStatus.Win;
            }
        }

        view.SetButtons(status);
		view.SetScore(tempMyPoints, tempOpponentPoints);
		view.SetNames(myName, opponentName);
		view.SetImages(myImage, opponentImage);
		view.ShowHideChestAlreadyReceivedInfo(false);
        view.SetWinLostText(status);
	}

    /// <summary>
    /// Refreshes avatars only while visible; the current game is read as a MultiplayerGame.
    /// </summary>
    void UpdateNonFriendAvatar()
    {
        if (!view.IsVisible())
        {
            return;
        }

        MultiplayerGame mpGame = (MultiplayerGame) CurrentGameModel.Instance.GetGame();
        Sprite myImage = mpGame.user1.profile.Avatar.GetSprite();
        Sprite opponentImage = mpGame.user2.profile.Avatar.GetSprite();

        view.SetImages(myImage, opponentImage);
    }

	private void ShowView()
	{
		view.Show();
	}

	void OnUpdatedEnergy()
	{
		// An energy change refreshes the cost and retry buttons only while the view is visible.
		if(!view.IsVisible())
		{
			return;
		}
		UpdatedResources();
	}

    void SetChestReward()
    {	
		// With an empty chest list this logs an error and leaves the reward slots as they were.
		if(User.profile.ChestReward.Count == 0)
		{
			Debug.LogError("No ChestReward set :'(");
			return;
		}

    	// PreConsume runs on the first chest before its configs and rewards are read. Rewards are
    	// indexed by the config index, so the rewards list needs at least as many entries as the
    	// configs list.
    	User.profile.ChestReward[0].PreConsume();
    	ChestReward chestReward = User.profile.ChestReward[0];
		List<ChestRewardConfig> chestRewardConfigs = chestReward.GetRewardConfigs();
		List<Reward> rewards = chestReward.GetRewards();

		for (int i = 0; i < chestRewardConfigs.Count; i++)
		{
			Reward reward = rewards[i];
			// A reward failing Check hides its slot. A passing reward shows its slot, and a type
			// with no RewardConfig leaves that slot shown but not filled.
			if(!reward.Check())
			{
				view.HideChestReard(i);
				continue;
			}

			view.ShowChestReard(i);

			RewardType rewardType = chestRewardConfigs[i].RewardType;
			RewardConfig rewardConfig = Config.Instance.RewardConfigs.FirstOrDefault(c => c.RewardType == rewardType);
            if (rewardConfig == null)
            {
                Debug.Log("Missing RewardConfig in Config for " + rewardType);
                continue;
            }
			GameObject prefab = rewardConfig.Prefab;
			int amount = chestRewardConfigs[i].Amount;
			// The spawned reward then gets its sprite for photo, banner and avatar rewards; other
			// types keep the prefab as it is.
			Transform rewardTransform = view.SetChestRewards(i, prefab, amount);
			SetChestRewardSprite(rewardTransform, rewardType);
		}
    }

    private void SetChestRewardSprite(Transform rewardTransform, RewardType rewardType) 
    {
    	// Photo sprites load through QuestionImages with a callback, so the target transform is
    	// kept in _chestRewardTransform until the callback runs.
    	if(rewardType == RewardType.Photo)
    	{
    		string lastAddedPhoto = User.profile.Photo.GetLastAdded();
			_chestRewardTransform = rewardTransform;
    		QuestionImages.Instance.GetSprite(lastAddedPhoto, ShowChestRewardCallback);
    		return;
    	}
    	if(rewardType == RewardType.Banner)
    	{
    		// Banner and avatar rewards show the most recently added item; a null sprite leaves
    		// the prefab image unchanged.
    		string banner = User.profile.Banner.GetLastAdded();
    		var sprite = User.profile.Banner.GetSprite(banner);
    		if(sprite == null)
			{
				return;
			}
			view.SetChestRewardSprite(rewardTransform, sprite);
			return;
    	}
		if(rewardType == RewardType.Avatar)
    	{
    		string avatar = User.profile.Avatar.GetLastAdded();
    		var sprite = User.profile.Avatar.GetSprite(avatar);
    		if(sprite == null)
			{
				return;
			}
			view.SetChestRewardSprite(rewardTransform, sprite);
			return;
    	}
    }

	private void ShowChestRewardCallback(Sprite sprite) 
    {
		view.SetChestRewardSprite(_chestRewardTransform, sprite);
    }

    void ConsumeChestReward()
    {
    	if(User.profile.ChestReward.Count == 0)
		{
			Debug.LogError("No ChestReward set :'(");
			return;
		}
    	
    	// Order matters: the signals and the resource animation read ChestReward[0] before
    	// RemoveAt drops it. UpdateUser runs only when this is the last chest (Count 1), before it
    	// is removed.
    	UserUpdatedResourcesSignal.Dispatch();
    	TriggerResourcesAnimation();
		TriggerNotificationsChanged();
		if(User.profile.ChestReward.Count == 1)
		{
			UserService.UpdateUser();
		}
    	User.profile.ChestReward.RemoveAt(0);
    }

	void TriggerResourcesAnimation()
	{
        // Reads the resource types of the chest about to be removed; this needs a non-empty list,
        // which ConsumeChestReward checks first.
        List<ResourceType> resourceTypes = User.profile.ChestReward[0].GetResourceTypes();
		ResourceBarAnimateResourceSignal.Dispatch(resourceTypes);
	}

	void TriggerNotificationsChanged()
	{
		DoNotificationsSignal.Dispatch();
	}

    void ClickStartButton()
    {
        PreloadSingleplayerGameSignal.Dispatch(_curChallengeConfig, false);
    }

    void UpdatedResources()
    {
    	if(_resultStatus == SpGameResultStatus.WinWithReward)
		{
		    // no play button, no spenergy cost
			return;
		}

        // A challenge ID of -1 skips the whole energy display and leaves the buttons from
        // SetButtons.
        int challengeId = _curChallengeConfig.ChallengeID;
        if (challengeId == -1)
        {
            return;
        }

        // A missing cost (-1) becomes 0 and logs an error; premium also makes it 0. Example: a
        // cost of 3 with 2 SpEnergy gives the missing-energy or watch-ad button, while 3 SpEnergy
        // gives Retry.
        int energyCost = User.profile.GetSpEnergyConfigCost(challengeId);
        if (energyCost == -1)
        {
            energyCost = 0;
            Debug.LogError("Missing SpEnergyCost for Challenge" + challengeId + "! :'(");
        }

        if (User.profile.HasPremium())
        {
            energyCost = 0; // unlimited energy
        }

  		int curSpEnergy = User.currency.get(ResourceType.SpEnergy);
		view.SetNeededSpEnergy(energyCost);
        
        // WinWithoutReward shows the cost but keeps the buttons that SetButtons chose.
        if (_resultStatus == SpGameResultStatus.WinWithoutReward)
        {
            return;
        }

		view.ShowStartButton(curSpEnergy >= energyCost);
    }

    void HideSpGameResult()
    {
        // An ad asked for here and not watched to its end no longer replays this challenge.
        WatchedVideoAdSignal.RemoveListener(OnVideoAdWatched);
        view.Hide(0.7f);
        view.AnimateFadeOut();
    }

	#endregion
}
