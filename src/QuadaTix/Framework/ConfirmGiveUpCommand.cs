/*
 * Handles a player giving up. It clears the current game's answers and stops the game. It then
 * ends the game through the singleplayer end signal or the multiplayer end signal, chosen by the
 * game's runtime type.
 */
using strange.extensions.command.impl;
using UnityEngine.SocialPlatforms;

namespace QuadaTix.Framework
{
	public class ConfirmGiveUpCommand : strange.extensions.command.impl.Command
	{

		[Inject]
		public EndSingleplayerGameSignal EndSingleplayerGameSignal { get; set; }

		[Inject]
		public EndMultiplayerGameSignal EndMultiplayerGameSignal { get; set; }

		[Inject]
		public StopGameSignal StopGame { get; set; }

		public ConfirmGiveUpCommand () {}

		
		public override void Execute() 
		{

			Game game = CurrentGameModel.Instance.GetGame();
			game.ResetAnswers();
			StopGame.Dispatch();

			if(game is SingleplayerGame)
			{
				SingleplayerGame spGame = (SingleplayerGame) game;
				// This runs before the end signal, so whatever handles that signal already sees
				// the opponent's raised score.
				spGame.IncreaseOpponentScoreRandom ();
				EndSingleplayerGameSignal.Dispatch();
			}
			else
			{
				EndMultiplayerGameSignal.Dispatch();
			}

		}
	}
}
