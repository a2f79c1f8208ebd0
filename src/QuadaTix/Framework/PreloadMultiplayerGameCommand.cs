/*
 * Creates a new multiplayer game against the injected opponent. When the server accepts, it hides
 * the friends layer and starts loading the favourite category content. It then replaces the
 * current user's profile with the one in the response. The profile object is rebuilt from the
 * server data, initialised with its owning user and stored back on the user manager.
 */
using System;
using System.Collections.Generic;
using strange.extensions.command.impl;
using UnityEngine;
 
namespace QuadaTix.Framework 
{

	public sealed class PreloadMultiplayerGameCommand : strange.extensions.command.impl.Command
	{

		#region --------------------- Properties ---------------------
		
		[Inject]
		public LoadFavouriteCategoryContentSignal LoadFavouriteCategoryContentSignal { get;set; }

		[Inject]
		public string opponentID { get; set; }
		
		#endregion --------------------- Properties ---------------------


		#region --------------------- Methods ---------------------
		
		public PreloadMultiplayerGameCommand () {}
		
		#endregion --------------------- Methods ---------------------
		
		
		#region  --------------------- Action methods ---------------------

		public override void Execute()
		{

			TaskGameNewGame task = MonoSingleton<RequestManager>.Instance.NewMultiplayerGame(opponentID);

			// Copied to a local so the success callback uses this signal instance without going
			// back through the command's property.
			LoadFavouriteCategoryContentSignal loadFavouriteCategoryContentSignalTmp = LoadFavouriteCategoryContentSignal;
			task.onTaskSucceeded += delegate(Task sender) {
	
				MonoSingleton<UIManager>.Instance.Switch(Layer.Friends, UIAction.Hide);
				loadFavouriteCategoryContentSignalTmp.Dispatch();

				Dictionary<string, object> data = DictionaryUtils.getDictionary(task.request.dataJSON as Dictionary<string, object>, "user");
				// The indexer throws KeyNotFoundException if the user data has no "profile" entry.
				Dictionary<string, object> profileData = data["profile"] as Dictionary<string, object>;
				UserProfile userProfile = DataObject.create<UserProfile>(profileData);
				User currentUser = MonoSingleton<UserManager>.Instance.currentUser;
				currentUser.profile = userProfile;
				// Init is given the owning user only after the new profile is attached to it.
				currentUser.profile.Init(currentUser);
				MonoSingleton<UserManager>.Instance.currentUser = currentUser;
			};
			task.execute();
		}
		
		#endregion  --------------------- Action methodss ---------------------
	}
}
