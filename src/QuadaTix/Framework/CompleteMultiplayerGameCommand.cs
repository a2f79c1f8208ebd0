/*
 * Ends a multiplayer match on the client by firing three payload-free signals in a fixed order:
 * the multiplayer slot refresh, then the game layer fade-out, then the game layer close. It keeps
 * no state; the injected user model is not read by Execute.
 */
using System;
using strange.extensions.command.impl;
using UnityEngine.SocialPlatforms.Impl;

namespace QuadaTix.Framework
{
	public sealed class CompleteMultiplayerGameCommand : strange.extensions.command.impl.Command
	{

		#region --------------------- Properties ---------------------
		
		[Inject]
		public ICurrentUserModel User { get; set; }
		
		[Inject]
		public FadeOutGameLayerSignal FadeOutGameLayerSignal { get; set; }
		
		[Inject]
		public CloseGameLayerSignal CloseGameLayer { get; set; }

		[Inject]
		public RefreshMultiplayerSlotSignal RefreshMultiplayerSlotSignal { get; set; }
		
		#endregion --------------------- Properties ---------------------


		#region --------------------- Methods ---------------------
		
		public CompleteMultiplayerGameCommand () {}
		
		#endregion --------------------- Methods ---------------------
		
		
		#region  --------------------- Action methods ---------------------
		
		public override void Execute ()
		{
			// The slot refresh goes out first, while the game layer is still open and has not
			// started fading.
			RefreshMultiplayerSlotSignal.Dispatch();
			FadeOutGameLayerSignal.Dispatch();
			CloseGameLayer.Dispatch();
		}
		#endregion  --------------------- Action methodss ---------------------
	}
}
