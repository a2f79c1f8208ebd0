/*
 * Drives the ad SDK for the game. OnRegister installs display listeners for rewarded and
 * interstitial ads, then subscribes to game signals. Won, lost and perfect results may then show
 * an interstitial, and StartVideoAd shows a rewarded video. The rewarded listener turns SDK states
 * into analytics events, WatchedVideoAdSignal and timer restarts, guided by the static IsJokerAd
 * and IsAdAfterResult flags that callers set before StartVideoAd. Static helpers keep free-game
 * and free-joker cooldowns as timestamps in DataManagement, and premium or no-ads purchases
 * suppress interstitials and free jokers.
 */
using UnityEngine;
using System;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using QuadaTix.Framework;
using System.Collections.Generic;

public class AdsMediator : Mediator
{
	[Inject]
	public AdsView view{ get; set; }
    [Inject]
    public ICurrentUserModel User { get; set; }

	[Inject]
	public OpenStartGameLayerSignal OpenStartGameLayerSignal{ get; set; }
	[Inject]
	public WonInterstitialSignal WonInterstitialSignal{ get; set; }
	[Inject]
	public LostInterstitialSignal LostInterstitialSignal{ get; set; }
	[Inject]
	public PerfectInterstitialSignal PerfectInterstitialSignal{ get; set; }
	[Inject]
	public StartVideoAdSignal StartVideoAdSignal{ get; set; }
	[Inject]
	public WatchedVideoAdSignal WatchedVideoAdSignal{ get; set; }
    [Inject]
    public StopTimerSignal StopTimerSignal{ get; set; }
    [Inject]
    public StartTimerSignal StartTimerSignal{ get; set; }
	[Inject]
	public StartGameCommandSignal StartSingleplayerGameSignal { get; set; }

    /// <summary>
    /// Static flags read by the rewarded-ad listener on "hide": IsAdAfterResult holds back the
    /// timer resume, IsJokerAd resumes the paused timer.
    /// </summary>
    public static bool IsAdAfterResult = false;
    public static bool IsJokerAd;

	public static bool CurrentGameIsFree = false;

	/// <summary>
	/// The SDK listeners are installed before the signal subscriptions, so a rewarded ad started by
	/// the first StartVideoAdSignal already reports its states.
	/// </summary>
	public override void OnRegister()
	{
		InitVideoAds ();

		WonInterstitialSignal.AddListener (WonInterstitial);
		LostInterstitialSignal.AddListener (LostInterstitial);
		PerfectInterstitialSignal.AddListener (PerfectInterstitial);
		StartVideoAdSignal.AddListener (StartVideoAd);
		OpenStartGameLayerSignal.AddListener (Show);
	}

	/// <summary>
	/// Only the signal handlers are removed; the SDK display listeners set in InitVideoAds stay
	/// installed.
	/// </summary>
	public override void OnRemove()
	{
		WonInterstitialSignal.RemoveListener (WonInterstitial);
		LostInterstitialSignal.RemoveListener (LostInterstitial);
		PerfectInterstitialSignal.RemoveListener (PerfectInterstitial);
		StartVideoAdSignal.RemoveListener (StartVideoAd);
		OpenStartGameLayerSignal.RemoveListener (Show);
	}

	private void InitVideoAds()
	{
#region Video Ads
		// Set up an incentivized ad listener to reward the user for watching an ad.
		Heyzap.HZIncentivizedAd.AdDisplayListener adListener = delegate(string adState, string adTag) {
			// The SDK reports states as strings, and each if is tested on its own; states not
			// named here are ignored.
			if ( adState.Equals("show") ) 
			{
				Analytics.Instance.GameplayEvent("RewardedAdsStarted");
			}
			if( adState.Equals("hide") ){ 
				// An after-result ad's game is started by SpGameResultMediator once the reward is
				// granted. A joker ad resumes the timer one frame later instead.
				if(IsJokerAd && !IsAdAfterResult){
					QuadaTix.Framework.MonoSingleton<Updater>.Instance.ExecuteNextFrame(() => {
						StartTimerSignal.Dispatch();
					});
				}
                IsJokerAd = false;
                // A rewarded video plays once; the next one is fetched now.
                Heyzap.HZIncentivizedAd.Fetch();
			}
			// Only a completed view dispatches WatchedVideoAdSignal; incomplete, failed and
			// fetch-failed views only log an event.
			if( adState.Equals("incentivized_result_complete") ){ 
				WatchedVideoAdSignal.Dispatch();
				Analytics.Instance.GameplayEvent("RewardedAdsComplete");
			}
			if( adState.Equals("incentivized_result_incomplete") ){ 
				Analytics.Instance.GameplayEvent("RewardedAdsIncomplete");
			}
			if( adState.Equals("failed") ){ 
				Analytics.Instance.GameplayEvent("RewardedAdsShowFailed");
			}
			if( adState.Equals("fetch_failed") ){ 
				Analytics.Instance.GameplayEvent("RewardedAdsFetchFailed");
			}
		};
		Heyzap.HZIncentivizedAd.SetDisplayListener(adListener);
#endregion
#region B_WorldAds
		// Interstitial states only feed analytics; the click, available and audio states are
		// matched but do nothing.
		Heyzap.HZInterstitialAd.AdDisplayListener interstitialAdListener = delegate(string adState, string adTag) {
			if ( adState.Equals("show") ) 
			{
				Analytics.Instance.GameplayEvent("InterstitialAdsStarted");
			}
			if( adState.Equals("hide") )
			{
				Analytics.Instance.GameplayEvent("InterstitialAdsComplete");
			}
			if( adState.Equals("click") ){ 
			}
			if( adState.Equals("failed") ){
				Analytics.Instance.GameplayEvent("InterstitialAdsFailed");
			}
			
			if( adState.Equals("available") ){
			}
			
			if( adState.Equals("fetch_failed") ){
				Analytics.Instance.GameplayEvent("InterstitialAdsFetchFailed");
			}
			
			if( adState.Equals("audio_starting") ){
			}
			
			if( adState.Equals("audio_finished") ){
			}

		};
		// Set the listener for interstitial ads.
		Heyzap.HZInterstitialAd.SetDisplayListener(interstitialAdListener);
#endregion
	}

	/// <summary>
	/// Stops the gameplay timer before a rewarded video unless the video follows a result screen.
	/// If no video is available, nothing is shown and, outside the editor, no signal fires.
	/// </summary>
	private void StartVideoAd(){
		print ("start video ad");
		if(Heyzap.HZIncentivizedAd.IsAvailable())
        {
            if (!IsAdAfterResult)
            {
                StopTimerSignal.Dispatch();
            }
            Heyzap.HZIncentivizedAd.Show();
        }

		// In the editor a completed view is simulated after 2 Timer units. The timer is stopped,
		// then WatchedVideoAdSignal fires, the timer restarts for a joker ad and IsJokerAd is
		// cleared, as the hide handler does on device.
		if (Application.isEditor)
		{
			StopTimerSignal.Dispatch();
			Singleton<Timer>.Instance.Add(2,()=>{
				  WatchedVideoAdSignal.Dispatch();
                if (IsJokerAd)
                {
                    StartTimerSignal.Dispatch();
                }
                IsJokerAd = false;
			});
		}
	}

	private void WonInterstitial()
	{
		CheckInterstitial ("WonInterstitialCounter",Config.Instance.InterstitialWonMin,Config.Instance.InterstitialWonMax);
	}

	private void LostInterstitial()
	{
		CheckInterstitial ("LostInterstitialCounter",Config.Instance.InterstitialLostMin,Config.Instance.InterstitialLostMax);
	}

	private void PerfectInterstitial()
	{
		CheckInterstitial ("PerfectInterstitialCounter",Config.Instance.InterstitialPerfectMin,Config.Instance.InterstitialPerfectMax);
	}

	/// <summary>
	/// Shows an interstitial after a random number of result events. The counter under saveKey
	/// defaults to 1, and rand is drawn from min to max inclusive (Random.Range excludes its int
	/// upper bound, hence max+1); the ad shows once rand &lt;= count. Example with min 2 and max 4:
	/// the first event has count 1, so there is no ad and count becomes 2. The second event shows
	/// with a 1 in 3 chance, and by count 4 it always shows. Showing removes the key, so counting
	/// restarts at 1.
	/// </summary>
	private void CheckInterstitial(string saveKey,int min,int max)
	{
        UserInApp iap = User.InApp;
        bool isPremium = iap.HasItem(IAPItem.Premium);
        bool hasNoAds = iap.HasItem(IAPItem.NoAds);
        if (isPremium || hasNoAds)
        {
            return;
        }
        int count = Singleton<DataManagement>.Instance.Get(saveKey,1).Int;

		int rand = UnityEngine.Random.Range (min,max+1);

		if(rand<=count)
		{
			Heyzap.HZInterstitialAd.Show();
			Singleton<DataManagement>.Instance.Remove(saveKey);
		}else{
			count++;
			Singleton<DataManagement>.Instance.Set(saveKey,count);
		}
	}

	/// <summary>
	/// AdsView overrides Show with an empty body, so this switches nothing.
	/// </summary>
	private void Show()
	{
		view.Show ();
	}

	/// <summary>
	/// True when no free game was ever recorded, or when at least FreeGameMinutes have passed since
	/// the stored DateTime.ToBinary value. For example, with 60 minutes and a game 30 minutes ago,
	/// it returns false. The stored string must parse as Int64, else Convert throws.
	/// </summary>
	public static bool HasFreeGame()
	{
		if(!Singleton<DataManagement>.Instance.CheckItem("lastFreeGame"))
		{
			return true;
		}

		Int64 last = Convert.ToInt64 (Singleton<DataManagement>.Instance.Get ("lastFreeGame").Value);

		DateTime time = DateTime.FromBinary (last);

		if ((DateTime.Now - time).TotalMinutes >= Config.Instance.FreeGameMinutes) {
			return true;
		}

		return false;
	}

	public static void SetLastFreeGame()
	{
		Singleton<DataManagement>.Instance.Set ("lastFreeGame",DateTime.Now.ToBinary().ToString());
	}

    /// <summary>
    /// Uses UserManager because a static method cannot reach the injected User. Returns true only
    /// for users without premium or no-ads, once the FreeJokerMinutes cooldown has passed and a
    /// rewarded video is available (the editor always counts as available).
    /// </summary>
    public static bool HasFreeJoker()
    {
        UserInApp iap = UserManager.Instance.currentUser.inApp;
        bool isPremium = iap.HasItem(IAPItem.Premium);
        bool hasNoAds = iap.HasItem(IAPItem.NoAds);
        if (isPremium || hasNoAds)
        {
            return false;
        }

        bool isFreeJoker = false;
        if (!Singleton<DataManagement>.Instance.CheckItem("lastFreeJoker"))
        {
            isFreeJoker = true;
        }
        else
        {
            Int64 last = Convert.ToInt64(Singleton<DataManagement>.Instance.Get("lastFreeJoker").Value);
            DateTime time = DateTime.FromBinary(last);
            if ((DateTime.Now - time).TotalMinutes >= Config.Instance.FreeJokerMinutes)
            {
                isFreeJoker = true;
            }
        }


        if (isFreeJoker)
        {
            if (Heyzap.HZIncentivizedAd.IsAvailable() || Application.isEditor)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Starts the cooldown that HasFreeJoker checks, stored in the same binary-string form.
    /// </summary>
    public static void SetLastFreeJoker()
    {
        Singleton<DataManagement>.Instance.Set("lastFreeJoker", DateTime.Now.ToBinary().ToString());
    }
}
