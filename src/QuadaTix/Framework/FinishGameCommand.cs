/*
 * Leaves a finished game. A multiplayer game whose result can be shown is finished through the
 * request service and dropped from the local game list. A multiplayer game whose result cannot yet
 * be shown only triggers a game list reload. Any other game sends the UI back to the world map and
 * main menu. In every case the singleplayer close signal fires afterwards.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using UnityEngine.SocialPlatforms;

namespace QuadaTix.Framework
{
	public class FinishGameCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public IRequestService RequestService { get; set; }
	
		[Inject]
		public IUserService UserService { get; set; }

		[Inject]
		public CloseSingleplayerGameSignal CloseSingleplayerGameSignal { get; set; }

		[Inject]
		public RefreshMultiplayerSlotSignal RefreshMultiplayerSlotSignal { get; set; }

		public override void Execute() 
		{

			Game game = CurrentGameModel.Instance.GetGame();
			if(game is MultiplayerGame)
			{
				MultiplayerGame multiplayerGame = game as MultiplayerGame;
				if(multiplayerGame.CanShowResult())
				{
					RequestService.FinishMultiplayerGame(game);
					RemoveGame(game);
				}else{
					UserService.GetGames();
				}
			}else
			{
				// The gameplay status is set to WorldMap before the UI switches to the main menu
				// environment and shows the HUD and main menu layers.
				Events.Instance.GameplayStatus = GameplayStatus.WorldMap;
				UIManager.Instance.Switch(GameEnvironment.MainMenu);
				UIManager.Instance.Switch(Layer.Hud, UIAction.Show);
				UIManager.Instance.Switch(Layer.MainMenu, UIAction.Show);
			}


			// This is dispatched for multiplayer games as well, after either branch.
			CloseSingleplayerGameSignal.Dispatch();
		}

		/// <summary>
		/// Removes the first entry, searching from the end, whose ID matches the given game. The
		/// slot refresh fires only when something was removed. If no ID matches, the list is
		/// unchanged and no signal is sent.
		/// </summary>
		private void RemoveGame(Game searchedGame)
		{
			List<Game> currentGames = MonoSingleton<UserManager>.Instance.currentGames;
			for(int i = currentGames.Count-1; i >= 0; i--)
			{
				Game game = currentGames[i];
				if(game.getId() == searchedGame.getId())
				{
					MonoSingleton<UserManager>.Instance.currentGames.RemoveAt(i);
					RefreshMultiplayerSlotSignal.Dispatch();
					return;
				}
			}
		}
	}
}
