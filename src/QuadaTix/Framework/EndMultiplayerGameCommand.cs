/*
 * Ends the local player's turn in a multiplayer match. It gathers the answers given so far and
 * marks the player's answer state in the last round as finished. It marks the whole game finished
 * if it has ended, then sends the answers to the server. The completion signal fires at once.
 * Resetting the free-game flag, ending the quiz music and the delayed close all wait for the
 * server to confirm the answers.
 */
using System;
using System.Collections.Generic;
using strange.extensions.command.impl;
using UnityEngine.SocialPlatforms.Impl;

namespace QuadaTix.Framework
{
	public sealed class EndMultiplayerGameCommand : strange.extensions.command.impl.Command
	{

		#region --------------------- Properties ---------------------

		[Inject]
		public IUserService UserService { get; set; }

		[Inject]
		public CloseSingleplayerGameSignal CloseSingleplayerGameSignal { get; set; }

		[Inject]
		public CompleteMultiplayerGameSignal CompleteMultiplayerGameSignal { get; set; }
		
		#endregion --------------------- Properties ---------------------


		#region --------------------- Methods ---------------------
		
		public EndMultiplayerGameCommand () {}
		
		#endregion --------------------- Methods ---------------------
		
		
		#region  --------------------- Action methods ---------------------
		
		public override void Execute ()
		{
			Game game = CurrentGameModel.Instance.GetGame();
			MultiplayerGame multiplayerGame = (MultiplayerGame) game;

			CloseSingleplayerGameSignal closeSingleplayerGameTmp = CloseSingleplayerGameSignal;
			float delay = GameMediator.IsAnimating ? 0 : 1;
			// Maps question ID to the chosen answer for each question before CurrentQuestionIndex.
			// An index of 3 sends questions 0, 1 and 2. Dictionary.Add throws if two of those
			// questions share an ID.
			Dictionary<int, int> answerData = new Dictionary<int, int>();
			int currentQuestionIndex = multiplayerGame.CurrentQuestionIndex;
			for (int i = 0; i < currentQuestionIndex; i++) 
			{
				int questionId = game.Questions[i].getId();
				int userAnswer = game.UserAnswers[i];
				answerData.Add(questionId, (userAnswer));
			}


			int index = multiplayerGame.GetMyIndex();
			// The local player's slot in the last round is marked Finished before HasEnded is
			// asked, so that check includes this player.
			multiplayerGame.GetLastRound().SetAnswerState(index, GameAnswerState.Finished);
			if(multiplayerGame.HasEnded())
			{
				multiplayerGame.SetState(GameState.Finished);
			}

			// The second argument is the ID of the first last-round question on which this player
			// used the gambling joker, or -1 when there is none.
			TaskGameAnswerQuestions task = MonoSingleton<RequestManager>.Instance.AnswerQuestions(answerData, multiplayerGame.GetLastRound().questions.Find(q => q.hasUsedJokerGambling(index))?.getId() ?? -1);
			task.onTaskSucceeded += delegate(Task sender) {
				AdsMediator.CurrentGameIsFree = false;
				MonoSingleton<BgSound>.Instance.OnQuizEnd();
				// The close waits 1 unless GameMediator is animating, in which case it is
				// scheduled with no delay.
				Singleton<Timer>.Instance.Add(delay, () => { closeSingleplayerGameTmp.Dispatch(); });
			};
			task.execute();

			// This is dispatched right after the request starts and does not wait for the server's
			// reply.
			CompleteMultiplayerGameSignal.Dispatch();
		}
		#endregion  --------------------- Action methodss ---------------------
	}
}
