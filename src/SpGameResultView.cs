/*
 * Result screen view: its buttons forward clicks through plain Signals that SpGameResultMediator
 * listens to, and the mediator calls its public setters for names, avatars, scores, buttons,
 * energy texts and chest reward slots. Scores start at "0" or "?" and count up in a coroutine that
 * ends by playing the FadeInEnd animation. Chest steps are driven by Animator state names, some
 * delayed through Timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using QuadaTix.Framework;
using strange.extensions.signal.impl;
using BitStrap;

public class SpGameResultView : BaseView<SpGameResultView> {
	public GameObject WatchAdButton;
	public GameObject RetryButton;
	public GameObject RetryMissingButton;
	public GameObject NextButton;
	public GameObject CollectButton;
    public GameObject ChestCollectedInfo;

    public GameObject WinText;
    public GameObject LostText;
    public GameObject WaitingText;
    public GameObject DrawText;
    
    public Text PlayerPointCounter;
    public Text OpponentPointCounter;

    public Image PlayerAvatar;
    public Image OpponentAvatar;

    public Text PlayerName;
    public Text OpponentName;

    /// <summary>
    /// Every text in this list receives the same energy cost from SetNeededSpEnergy.
    /// </summary>
    [SerializeField] List<Text> _energyTextList;

	public Signal CloseSpGameSignal = new Signal();
	public Signal ClickStartChallengeSignal = new Signal();
    public Signal ClickWatchAdSignal = new Signal();
	public Signal OpenChestSignal = new Signal();
	public Signal GetRewardSignal = new Signal();

	/// <summary>
	/// Indexed by the chest reward config index; each slot needs an "Amount" child with a Text and
	/// a "Container" child.
	/// </summary>
	[SerializeField] private List<GameObject> RewardSlots;

	public Animator Animator;

	#region Button Clicks

	public void ClickRetry() 
	{
		ClickStartChallengeSignal.Dispatch();
	}

    public void ClickWatchAd() 
    {
        ClickWatchAdSignal.Dispatch();
    }
	
	public void ClickClose() 
	{
		CloseSpGameSignal.Dispatch();	
	}

    public void AnimateFadeOut()
    {
        Animator.Play("FadeOut");
    }

    public void ClickCollectRewards()
    {
    	OpenChestSignal.Dispatch();
    }

    public void ClickGetRewardRewards()
    {
    	GetRewardSignal.Dispatch();
    }

    #endregion

    #region Show / Hide

    public override void Show() 
	{
		// Showing this layer hides the game, main menu and HUD layers; Hide brings the HUD back.
		UIManager.Instance.Switch(layer, UIAction.Show);
		UIManager.Instance.Switch(Layer.Game, UIAction.Hide);
        UIManager.Instance.Switch(Layer.MainMenu, UIAction.Hide);
        UIManager.Instance.Switch(Layer.Hud, UIAction.Hide);
    }
	
	public override void Hide() 
	{
        UIManager.Instance.Switch(layer, UIAction.Hide, 0.2f);
        UIManager.Instance.Switch(Layer.Hud, UIAction.Show);
	}

    #endregion

    

    #region Public methods

    public void SetButtons(SpGameResultStatus status)
    {
    	// Singleplayer overload: Retry appears only for non-wins, Next for everything but
    	// WinWithReward, and Collect only for WinWithReward. The missing-energy button is reset
    	// here, and ShowStartButton may change these buttons later.
    	bool showCollectButton = status == SpGameResultStatus.WinWithReward;
		RetryButton.SetActive(status != SpGameResultStatus.WinWithReward && status != SpGameResultStatus.WinWithoutReward);
		RetryMissingButton.SetActive(false);
		NextButton.SetActive(!showCollectButton);
		CollectButton.SetActive(showCollectButton);
    }

    public void SetButtons(GameResultStatus status)
    {
    	bool showCollectButton = status == GameResultStatus.Win;
		// Multiplayer overload never shows Retry; Collect appears only on Win and Next otherwise.
		RetryButton.SetActive(false);
		RetryMissingButton.SetActive(false);
		NextButton.SetActive(!showCollectButton);
		CollectButton.SetActive(showCollectButton);
    }

    public void SetNames(string myName, string opponentName)
    {
        PlayerName.text = myName;
        OpponentName.text = opponentName;
    }

    public void SetScore(int myScore, int opponentScore) 
    {
		// A score of -1 shows "?", and any other score starts at "0" before the count-up.
		var silentMyScore = myScore == -1 ? "?" : "0";
		var silentOpponentScore = opponentScore == -1 ? "?" : "0";

		// Set them silently
		UpdateScoreText(silentMyScore, silentOpponentScore);
		// Animate up to real score
		StartCoroutine(AnimateScore(myScore, opponentScore));
    }

    public void SetImages(Sprite myImage, Sprite opponentImage)
    {
    	PlayerAvatar.sprite = myImage;
    	OpponentAvatar.sprite = opponentImage;
    }


    private IEnumerator AnimateScore(int myScore, int opponentScore)
    {
        yield return 0;

        // After a one-frame wait and a 2 s delay, one point is added every 0.3 s up to the higher
        // score, with each side capped at its own. Example: 3 vs 5 ticks five times, taking 3.5 s
        // in all, and the left side stops at 3. A -1 side is never written, so its "?" stays.
        float timePerPoint = 0.3f;
        float delay = 2f;
        yield return new WaitForSeconds(delay);

		int highestScore = myScore > opponentScore ? myScore : opponentScore;
		int cur = 0;
        while (cur < highestScore)
        {
            yield return new WaitForSeconds(timePerPoint);
            cur++;
            int myCurScore = cur > myScore ? myScore : cur;
            int opponentCurScore = cur > opponentScore ? opponentScore : cur;
			
            if (myScore != -1)
            {
				UpdateMyScore(myCurScore.ToString());
            }

            if (opponentScore != -1)
            {
				UpdateOpponentScore(opponentCurScore.ToString());
            }

            SoundManager.Instance.Play("ScoreboardClick", SoundManager.SoundType.Soundeffect);
        }

        // Plays after the count-up, and also with no ticks when both scores are 0 or below.
        Animator.Play("FadeInEnd");
       	yield return null;
    }

    public void SetWinLostText(GameResultStatus status)
    {
        WinText.SetActive(status == GameResultStatus.Win);
        LostText.SetActive(status == GameResultStatus.Lost);
        WaitingText.SetActive(status == GameResultStatus.Waiting);
        DrawText.SetActive(status == GameResultStatus.Draw);
    }

    /// <summary>
    /// Hasn't played yet.
    /// </summary>
    public void HideMultiplayerUI()
    {
        WaitingText.SetActive(false);
    }

    // Updates score instantly but does not trigger sounds etc.
    private void UpdateScoreText( string myScore, string opponentScore )
    {
        UpdateMyScore(myScore);
        UpdateOpponentScore(opponentScore);
    }

	private void UpdateMyScore(string myScore)
	{
		PlayerPointCounter.text = myScore;
	}

	private void UpdateOpponentScore(string opponentScore)
	{
        OpponentPointCounter.text = opponentScore;
	}

    public void SetNeededSpEnergy(int neededSpEnergy)
    {
    	for (int i = 0; i < _energyTextList.Count; i++)
    	{
			Text text = _energyTextList[i];
    		text.text = neededSpEnergy.ToString();
    	}
	}

	public void ShowStartButton(bool allowed)
	{
		// Enough energy shows Retry, otherwise the missing-energy button. If the user lacks
		// premium, a free game is left and the game is not multiplayer, only the watch-ad button
		// is shown instead.
		RetryButton.SetActive(allowed);
		RetryMissingButton.SetActive(!allowed);
        WatchAdButton.SetActive(false);
		if (allowed)
		{
			return;
		}

        var hasPremium = UserManager.Instance.currentUser.inApp.HasItem(IAPItem.Premium);
        if (hasPremium || !AdsMediator.HasFreeGame() || CurrentGameModel.Instance.GetGame() is MultiplayerGame)
        {
            return;
        }
        
        WatchAdButton.SetActive(true);
        RetryButton.SetActive(false);
        RetryMissingButton.SetActive(false);
	}

	public void PlayChestAnimationCollect()
	{
		// The collect state plays first, then RewardFadeIn one second later through Timer.
		Animator.Play("CollectReward");

		Timer.Instance.Add(1f, ()=>
    	{
    		Animator.Play("RewardFadeIn");
    	});
	}

	public void PlayChestAnimationFadeOut()
	{
		Animator.Play("CollectRewardFadeOut");
	}

	public void PlayChestAnimationFadeIn()
	{
		Animator.Play("CollectRewardFadeIn");

		Timer.Instance.Add(1f, ()=>
    	{
    		Animator.Play("RewardFadeIn");
    	});
	}

	public void PlayAnimationFadeOutWithReward()
	{
		Animator.Play("FadeOutWithReward");
	}

	public Transform SetChestRewards(int index, GameObject prefab, int amount)
	{
		// The Amount label is hidden when the amount is exactly 1. Old Container content is
		// destroyed, the new prefab is placed at local zero and named "Reward", and its transform
		// is returned for the sprite step.
		Transform amountText = RewardSlots[index].transform.Find("Amount");
		amountText.gameObject.SetActive(amount != 1);
		amountText.GetComponent<Text>().text = amount.ToString();

		Transform t = RewardSlots[index].transform.Find("Container");

		DestroyChildren(t);
		GameObject go = SpawnPrefab(prefab, t, true);

		RectTransform rt = go.GetComponent<RectTransform>();
		rt.localPosition = Vector3.zero;
		go.name = "Reward";
		return go.transform;
	}

	public void SetChestRewardSprite(Transform transform, Sprite sprite)
	{
		// The given transform needs a SpriteSetter component.
		transform.GetComponent<SpriteSetter>().Set(sprite);
	}

	public void HideChestReard(int index)
	{
		RewardSlots[index].SetActive(false);
	}

	public void ShowChestReard(int index)
	{
		RewardSlots[index].SetActive(true);
	}

    public void ShowHideChestAlreadyReceivedInfo(bool status)
    {
        ChestCollectedInfo.SetActive(status);
    }

    #endregion
}
