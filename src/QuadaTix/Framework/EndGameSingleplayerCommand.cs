/*
 * Settles a finished singleplayer match. It charges energy unless the game was free and hands out
 * chests. It shows the win, perfect or loss interstitial and unlocks the next challenge point. It
 * stores a higher score and reports the match to the user service. It starts the won or lost
 * tutorial, schedules the game layer close and sends analytics. The private helpers share the four
 * fields cached at the start of Execute, so Execute must fill them before any helper runs.
 */
using System;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

namespace QuadaTix.Framework
{
	public sealed class EndGameSingleplayerCommand : strange.extensions.command.impl.Command
	{
		/// <summary>
		/// _game and _spGame refer to the same object; _spGame is only the typed view of it.
		/// </summary>
		private Game _game;
		private SingleplayerGame _spGame;
		private ChallengeConfig _challengeConfig;
		/// <summary>
		/// This is the user's stored record for the played challenge; its Points hold the best
		/// score before this match.
		/// </summary>
		private Challenge _challenge;

		#region --------------------- Properties ---------------------
		[Inject]
		public ICurrentUserModel User { get; set; }

		[Inject]
		public IUserService UserService { get; set; }

		[Inject]
		public FadeOutGameLayerSignal FadeOutGameLayerSignal { get; set; }

		[Inject]
		public CloseGameLayerSignal CloseGameLayer { get; set; }

		[Inject]
		public UserUpdatedProfileSignal UserUpdatedProfile { get; set; }

		[Inject]
		public UserUpdatedResourcesSignal UserUpdatedResourcesSignal { get; set; }

		[Inject]
		public UserUpdatedEnergyAmountSignal UserUpdatedEnergyAmountSignal { get; set; }

		[Inject]
		public TryUnlockChallengeSignal TryUnlockChallengeSignal { get; set; }

		[Inject]
		public UpdateChallengeProgressSignal UpdateChallengeProgressSignal { get; set; }

		[Inject]
		public UnlockedChallengeSignal UnlockedChallenge { get; set; }

		[Inject]
		public IntroTutorialEndSignal IntroTutorialEndSignal { get; set; }

		[Inject]
		public UserUpdatedHighestSettingSignal UserUpdatedHighestSettingSignal { get; set; }

		[Inject]
		public StartTutorialWon StartTutorialWonSignal { get;set; }

		[Inject]
		public StartTutorialLost StartTutorialLost { get;set; }

		[Inject]
		public WonInterstitialSignal WonInterstitialSignal {get;set;}

		[Inject]
		public LostInterstitialSignal LostInterstitialSignal {get;set;}

		[Inject]
		public PerfectInterstitialSignal PerfectInterstitialSignal {get;set;}

		#endregion --------------------- Properties ---------------------


		#region --------------------- Methods ---------------------

		public EndGameSingleplayerCommand () {}

		#endregion --------------------- Methods ---------------------


		#region  --------------------- Action methods ---------------------

		public override void Execute ()
		{
			_game = CurrentGameModel.Instance.GetGame();
			// The cast throws InvalidCastException if the current game is not a SingleplayerGame.
			_spGame = (SingleplayerGame)_game;
			_challengeConfig = _spGame.ChallengeConfig;

			UserChallenges userChallenges = UserService.CurrentUser.challenges;
			int _challengeID = _challengeConfig.ChallengeID;
			_challenge = userChallenges.GetChallenge(_challengeID);
			
			// Energy is taken only for paid games, at the cost the profile gives for this
			// challenge ID.
			if(!AdsMediator.CurrentGameIsFree) 
			{
				int energyCost = User.profile.GetSpEnergyConfigCost(_challengeConfig.ChallengeID);
				User.currency.decrease(ResourceType.SpEnergy, energyCost);
				UserUpdatedEnergyAmountSignal.Dispatch();
			}

			// gains
			RewardChest();
			FadeOutGameLayerSignal.Dispatch();

			// post question ui
			DoInterstitials();

			// This must run after DoInterstitials, because UnlockChallenge compares against the
			// old stored points. With a target of 7, an old best of 5 and a new score of 8, the
			// unlock happens. If the points were raised to 8 first, the check would see 8 ≥ 7 and
			// skip the unlock.
			UpdateChallengeProgress();

			// Premium users are reported as playing free even when the ad flag is off.
			bool freeGame = AdsMediator.CurrentGameIsFree;
			if (User.InApp.HasItem(IAPItem.Premium))
			{
				freeGame = true;
			}
			UserService.EndSpGame(_challengeID, freeGame);
			// The flag is set per game by the singleplayer preload, so it is cleared here so it
			// cannot carry into the next match.
			AdsMediator.CurrentGameIsFree = false;

			//Tutorial
			if(_game.HasWin(string.Empty))
			{

				User.challenges.CalcWorldCompleteAndPerfect();
				UserUpdatedHighestSettingSignal.Dispatch();
				StartTutorialWonSignal.Dispatch ();

			}else
			{
				StartTutorialLost.Dispatch ();
			}




			MonoSingleton<BgSound>.Instance.OnQuizEnd();

			// With no animation running the close waits 1; if GameMediator is animating it is
			// scheduled with no delay.
			float delay = GameMediator.IsAnimating ? 0 : 1;
			// The lambda captures this local signal instead of reading the property through the
			// command when the timer fires.
			CloseGameLayerSignal closeGameLayerTmp = CloseGameLayer;
			Singleton<Timer>.Instance.Add(delay, () => { closeGameLayerTmp.Dispatch(); });

			MonoSingleton<Analytics>.Instance.GameplayEvent("SpMatchFinished", 1);
			if (_game.HasWin(string.Empty))
			{
				MonoSingleton<Analytics>.Instance.GameplayEvent("SpMatchWon", 1);
			} else
			{
				MonoSingleton<Analytics>.Instance.GameplayEvent("SpMatchLost", 1);
			}
			MonoSingleton<Analytics>.Instance.GameplayEvent("CorrectAnswers", _spGame.GetMyScore());
		}

		/// <summary>
		/// Picks one interstitial per match: perfect, or else won, for a win; lost otherwise. Only
		/// a win goes on to the unlock logic.
		/// </summary>
		private void DoInterstitials()
		{
			if (_game.HasWin(string.Empty))
			{
				if (_game.HasPerfect())
				{
					PerfectInterstitialSignal.Dispatch();
				}
				else
				{
					WonInterstitialSignal.Dispatch();
				}
				RewardWin();
			} else {
				LostInterstitialSignal.Dispatch();
				DoIfNoWin();
			}
		}

		private void RewardWin()
		{
			Print.Log("Has Win", Color.green);
			UnlockChallenge();
		}

		/// <summary>
		/// Chests are granted only for the WinWithReward status. Two rewards give one bronze and
		/// one gold chest. A single reward gives gold when it is the second reward and bronze
		/// otherwise.
		/// </summary>
		private void RewardChest()
		{
			SpGameResultStatus spResult = _spGame.GetSpGameResultStatus();

			if(spResult != SpGameResultStatus.WinWithReward) return;

			bool hasTwoRewards = _spGame.HasTwoRewards();

			if(hasTwoRewards)
			{
				User.profile.CreateChestReward (ChestColor.Bronze);
				User.profile.CreateChestReward (ChestColor.Gold);
			}else
			{
				ChestColor chestColor = _spGame.HasSecondReward()?ChestColor.Gold:ChestColor.Bronze;
				User.profile.CreateChestReward (chestColor);
			}
		}

		private void DoIfNoWin()
		{
			Print.Log("Not Win", Color.red);
		}

		/// <summary>
		/// Unlocks only on the first crossing of the target. The new score must reach
		/// CorrectAnswers and the stored score must still be below it. With a target of 7, a score
		/// of 7 against an old 6 unlocks, while a replay scoring 9 against an old 8 does not.
		/// </summary>
		private void UnlockChallenge()
		{
			int CorrectAnswers = _spGame.ChallengeConfig.CorrectAnswers;
			int currentPoints = _challenge.Points;	//vorher
			int points = _spGame.GetMyScore();	//nachher

			if(points < CorrectAnswers || currentPoints >= CorrectAnswers) return;

			ChallengePointView nextChallengePoint = _spGame.ChallengeConfig.ChallengePointView.NextChallengePoint;

			// A null next point means this challenge point has no successor; UnlockedChallenge is
			// still dispatched, with null as its value.
			if(nextChallengePoint == null)
			{
				UnlockedChallenge.Dispatch (null);
				return;
			}

			ChallengeConfig nextChallengeConfig = nextChallengePoint.ChallengeConfig;

			TryUnlockChallengeSignal.Dispatch(nextChallengeConfig);
		}

		/// <summary>
		/// The stored points only ever rise. An old best of 6 with a new score of 4 leaves 6 and
		/// sends no progress signal.
		/// </summary>
		private void UpdateChallengeProgress()
		{
			int currentPoints = _challenge.Points;	//vorher
			int points = _spGame.GetMyScore();	//nachher
			
			if(points <= currentPoints) return;

			_challenge.Points = points;
			
			int _challengeID = _challengeConfig.ChallengeID;
			UpdateChallengeProgressSignal.Dispatch(_challengeID);
		}
		#endregion  --------------------- Action methodss ---------------------
	}
}
