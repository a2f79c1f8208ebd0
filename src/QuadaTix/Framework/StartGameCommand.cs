/*
 * Starts a match for the injected challenge. It hides the singleplayer result layer and opens the
 * start layer straight away. It then schedules the later steps on the shared timer, starts the
 * gameplay music, hides the start whale and logs analytics. The later steps are closing the
 * opponent search, opening the game layer, starting the question content, a window sound, closing
 * the start layer, and finally starting the game and resetting its timer. Their order comes from
 * the delays in Config.
 */
using System;
using strange.extensions.command.impl;
using UnityEngine;

namespace QuadaTix.Framework
{
	public sealed class StartGameCommand : strange.extensions.command.impl.Command
	{

		#region --------------------- Properties ---------------------

		[Inject]
		public ChallengeConfig challenge { get; set; }

		[Inject]
		public OpenStartGameLayerSignal OpenStartGameLayer { get; set; }

		[Inject]
		public CloseStartGameLayerSignal CloseStartGameLayer { get; set; }

		[Inject]
		public OpenGameLayerSignal OpenGameLayer { get; set; }

		[Inject]
		public StartQuestionSignal StartQuestionSignal { get; set; }

		[Inject]
		public CloseSearchOpponentSignal CloseSearchOpponentSignal { get; set; }

		[Inject]
		public HideSpGameResultLayerSignal HideSpGameResultLayerSignal { get; set; }

		[Inject]
		public IRequestService RequestService { get; set; }

		[Inject]
		public ICurrentUserModel User { get; set; }

		[Inject]
		public StartGameSignal StartGame { get;set; }

		[Inject]
		public ResetTimerSignal ResetTimerSignal{get;set;}

		#endregion --------------------- Properties ---------------------


		#region --------------------- Methods ---------------------

		public StartGameCommand ()
		{
		}

		#endregion --------------------- Methods ---------------------


		#region  --------------------- Action methods ---------------------

		public override void Execute ()
		{
			Debug.Log(challenge.name + " start");

			// Each signal and the challenge are copied to locals so the timer callbacks capture
			// those values instead of reading the command's properties when they fire.
			OpenGameLayerSignal OpenGameLayerTmp = OpenGameLayer;
			CloseSearchOpponentSignal CloseSearchOpponentSignalTmp = CloseSearchOpponentSignal;
			CloseStartGameLayerSignal CloseStartGameLayerTmp = CloseStartGameLayer;
			StartQuestionSignal StartQuestionTmp = StartQuestionSignal;
			StartGameSignal StartGameTmp = StartGame;
			ResetTimerSignal ResetTimerTmp = ResetTimerSignal;
			ChallengeConfig challengeTmp = challenge;

			HideSpGameResultLayerSignal.Dispatch ();

			OpenStartGameLayer.Dispatch();



			// The opponent search closes after a fixed delay of 1, independent of the Config
			// timings.
			Singleton<Timer>.Instance.Add(1, () => { CloseSearchOpponentSignalTmp.Dispatch(); });
			Singleton<Timer>.Instance.Add(MonoSingleton<Config>.Instance.EnableGameAfter, () => { OpenGameLayerTmp.Dispatch(challengeTmp); });
			Singleton<Timer>.Instance.Add(MonoSingleton<Config>.Instance.StartGameContentGameAfter, () => { StartQuestionTmp.Dispatch(); });
			// The window sound is played 0.5 before the start layer closes, in step with that
			// fade-out.
			Singleton<Timer>.Instance.Add(MonoSingleton<Config>.Instance.StartGameFadeOutAfter - 0.5f, () => { MonoSingleton<SoundManager>.Instance.Play("WindowOpen", SoundManager.SoundType.Soundeffect);});
			Singleton<Timer>.Instance.Add(MonoSingleton<Config>.Instance.StartGameFadeOutAfter, () => { CloseStartGameLayerTmp.Dispatch(); });
			// The game and its timer start GameStartDelay after the question content. For example,
			// with a content delay of 2 and a GameStartDelay of 1, both signals fire at 3. Both
			// are dispatched in one callback, so the timer reset follows the game start directly.
			Singleton<Timer>.Instance.Add(MonoSingleton<Config>.Instance.StartGameContentGameAfter + MonoSingleton<Config>.Instance.GameStartDelay, () => { StartGameTmp.Dispatch(); ResetTimerTmp.Dispatch (); });

			MonoSingleton<BgSound>.Instance.StartGameplayMusic();
			// Found under the Environment, as GameObject.Find misses the whale once it is hidden.
			GameObject.Find("Environment").transform.Find("MainMenu/Container/Ocean/Assets/HumpbackWhalesStart").gameObject.SetActive(false);

			MonoSingleton<Analytics>.Instance.GameplayEvent("SpMatchStarted", 1);
			MonoSingleton<Analytics>.Instance.GameplayEvent("ChallengePoint", challenge.ChallengeID);
		}

		#endregion  --------------------- Action methodss ---------------------
	}
}
