/*
 * Accepts the multiplayer challenge named by the injected gameId. Once the server confirms, it
 * registers the current game as accepted with the user manager. It then starts loading the
 * favourite category content, which leads into the category choice before play.
 */
using System;
using strange.extensions.command.impl;
using UnityEngine;
 
namespace QuadaTix.Framework 
{

	public sealed class StartAcceptDefyGameCommand : strange.extensions.command.impl.Command
	{

		#region --------------------- Properties ---------------------
		
		[Inject]
		public LoadFavouriteCategoryContentSignal LoadFavouriteCategoryContentSignal { get;set; }

		[Inject]
		public string gameId { get; set; }
		
		#endregion --------------------- Properties ---------------------


		#region --------------------- Methods ---------------------
		
		public StartAcceptDefyGameCommand () {}
		
		#endregion --------------------- Methods ---------------------
		
		
		#region  --------------------- Action methods ---------------------
		
		public override void Execute ()
		{
			TaskGameDefyAccept task = MonoSingleton<RequestManager>.Instance.DefyMultiplayerAccept(gameId);

			// Copied to a local so the success callback holds this signal instance instead of
			// reading the command's property later.
			LoadFavouriteCategoryContentSignal loadFavouriteCategoryContentSignalTmp = LoadFavouriteCategoryContentSignal;
			task.onTaskSucceeded += delegate(Task sender) {
				// This uses whatever game CurrentGameModel holds when the callback runs, not a
				// game looked up by gameId.
				MonoSingleton<UserManager>.Instance.defyAccept(CurrentGameModel.Instance.GetGame());
				loadFavouriteCategoryContentSignalTmp.Dispatch();
			};
			task.execute();
		}
		#endregion  --------------------- Action methodss ---------------------
	}
}
