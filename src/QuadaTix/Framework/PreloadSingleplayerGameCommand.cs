/*
 * Requests the questions for a singleplayer challenge and, on success, either signals that the
 * opponent search succeeded or starts the game directly. Premium users always get a free game. The
 * final free flag is stored in AdsMediator.CurrentGameIsFree. EndGameSingleplayerCommand later
 * reads that flag to decide whether to charge energy, and clears it.
 */
using System;
using strange.extensions.command.impl;
using UnityEngine;
 
namespace QuadaTix.Framework 
{
	public class PreloadSingleplayerGameCommand : strange.extensions.command.impl.Command
	{

		#region --------------------- Properties ---------------------

		[Inject]
		public ICurrentUserModel User { get; set; }

		[Inject]
		public IRequestService RequestService { get; set; }
		
		[Inject]
		public SearchOpponentRequestSucceededSignal SearchOpponentRequestSucceededSignal { get;set; }

		[Inject]
		public StartGameCommandSignal StartSingleplayerGameSignal {get;set;}

		[Inject]
		public ChallengeConfig challengeConfig { get; set; }
		
		[Inject]
		public bool freeGame { get; set; }

		#endregion --------------------- Properties ---------------------


		#region --------------------- Methods ---------------------
		
		public PreloadSingleplayerGameCommand () {}
		
		#endregion --------------------- Methods ---------------------
		
		
		#region  --------------------- Action methods ---------------------

		public override void Execute()
		{
			bool isPremium = User.InApp.HasItem(IAPItem.Premium);
			// This overrides the injected freeGame before it is used both for the request and for
			// the ad flag.
			if (isPremium)
			{
				freeGame = true;
			}
			// The player counts as on the world map when the singleplayer result layer's action is
			// Hide, which means a match is not being replayed from the result screen.
			bool playerOnWorldMap = Singleton<LayerManager>.Instance.GetAction(Layer.SpGameResult) == UIAction.Hide;

			TaskQuestionsGet task = RequestService.QuestionsGet(challengeConfig, freeGame);
			if(playerOnWorldMap)
			{
				// A request started from the world map runs silently, and its success goes to the
				// opponent search flow instead of starting the game.
				task.Silent = true;
			}
			task.execute();
			SearchOpponentRequestSucceededSignal searchOpponentRequestSucceededSignalTmp = SearchOpponentRequestSucceededSignal;
			StartGameCommandSignal startSingleplayerGameSignalTmp = StartSingleplayerGameSignal;
			ChallengeConfig challengeConfigTmp = challengeConfig;
			// The flag is set when the request is sent, not when it succeeds.
			AdsMediator.CurrentGameIsFree = freeGame;
			task.onTaskSucceeded += delegate(Task sender)
			{
				if (playerOnWorldMap)
				{
					searchOpponentRequestSucceededSignalTmp.Dispatch();
				}
				else
				{
					startSingleplayerGameSignalTmp.Dispatch(challengeConfigTmp);
				}
			};
		}
		
		#endregion  --------------------- Action methodss ---------------------
	}
}
