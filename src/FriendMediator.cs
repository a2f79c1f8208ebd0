/*
 * Connects one friend row to the rest of the app. A click on the row hides the friends and
 * resource bar layers, sets the gameplay status to submenus and dispatches the profile signal with
 * that friend. A challenge click dispatches the multiplayer preload signal with the friend's id.
 * Each energy update signal refreshes the row's buttons.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;
using UnityEngine;

public class FriendMediator : Mediator 
{
	public static bool CloseToMultiplayer = false;
	
	[Inject]
	public FriendView view { get; set; }
	[Inject]
	public IUserService UserService{ get; set; }
	[Inject]
	public ICurrentUserModel User{ get; set; }
	[Inject] 
	public UserUpdatedEnergyAmountSignal UserUpdatedEnergyAmountSignal { get; set;}
	[Inject]
	public UserShowProfile UserShowProfile { get; set;}
	[Inject]
	public PreloadMultiplayerGameSignal PreloadMultiplayerGameSignal { get; set; }


	/// <summary>
	/// Each listener added here is removed one for one in OnRemove.
	/// </summary>
	public override void OnRegister()
	{
		view.OpenFriendProfile.AddListener ( OpenFriendProfile );
		view.DefyFriendProfile.AddListener ( DefyFriendProfile );
		UserUpdatedEnergyAmountSignal.AddListener ( UpdateButtons );
	}


	public override void OnRemove()
	{
		view.OpenFriendProfile.RemoveListener( OpenFriendProfile );
		view.DefyFriendProfile.RemoveListener ( DefyFriendProfile);
		UserUpdatedEnergyAmountSignal.RemoveListener ( UpdateButtons );
	}

	private void UpdateButtons()
	{
		view.UpdateButtons ();
	}

	private void OpenFriendProfile( User user )
	{
		print ( "open friend profile" );
		MonoSingleton<UIManager>.Instance.Switch ( Layer.Friends, UIAction.Hide );
		MonoSingleton<UIManager>.Instance.Switch ( Layer.ResourceBar, UIAction.Hide );
		Singleton<Events>.Instance.GameplayStatus = GameplayStatus.Submenus;
		// The profile signal is dispatched last, after both layers are hidden and the status is
		// changed.
		UserShowProfile.Dispatch ( user );
	}

	private void DefyFriendProfile( User user )
	{
		print ( "defy friend" );
		PreloadMultiplayerGameSignal.Dispatch ( user.getId () );
	}

	/// <summary>
	/// Calling OnRemove here drops the energy signal listener when this row's object is destroyed.
	/// </summary>
	void OnDestroy()
	{
		OnRemove ();
	}
}
