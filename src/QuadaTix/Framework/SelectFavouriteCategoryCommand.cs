/*
 * Sends the chosen favourite category to the server. On success it drops that category's questions
 * from the current multiplayer game and gives the game the multiplayer challenge config. It then
 * hides the category layer and starts the game with that config.
 */
using strange.extensions.command.impl;
using UnityEngine;

namespace QuadaTix.Framework
{
	public class SelectFavouriteCategoryCommand : strange.extensions.command.impl.Command
	{
		public SelectFavouriteCategoryCommand () {}

		[Inject]
		public int idFavouriteCategory {get;set;}

		[Inject]
		public StartGameCommandSignal StartSingleplayerGameSignal {get;set;}
		
		public override void Execute()
		{
			TaskGameSelectFavoriteCategory task = MonoSingleton<RequestManager>.Instance.SelectFavoriteCategory(idFavouriteCategory);

			StartGameCommandSignal startSingleplayerGameSignalTmp = StartSingleplayerGameSignal;
			int idFavouriteCategoryTmp = idFavouriteCategory;
			task.onTaskSucceeded += delegate(Task sender) {

				ChallengeConfig challenge = MonoSingleton<Config>.Instance.MultiplayerChallengeConfig;
				Game game = CurrentGameModel.Instance.GetGame();
				// The as cast yields null for a non-multiplayer game, and the next line would then
				// throw a NullReferenceException.
				MultiplayerGame multiplayerGame = game as MultiplayerGame;
				multiplayerGame.RemoveQuestionsForFavouriteCategory(idFavouriteCategoryTmp);

				// The game takes the multiplayer challenge config before the start signal carries
				// that same config to the game start.
				game.ChallengeConfig = challenge;

				MonoSingleton<UIManager>.Instance.Switch(Layer.FavouriteCategory, UIAction.Hide);
				startSingleplayerGameSignalTmp.Dispatch(challenge);
			};
			task.execute();

		}
	}
}
