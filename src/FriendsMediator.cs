/*
 * Drives the friends list screen. Showing the view rebuilds the list from the friend manager and
 * toggles the invite and Facebook login buttons by Facebook login state. The same rebuild also
 * runs on the friend list update signal, but only between a successful login and a logout, because
 * those two handlers add and remove that listener. Closing the screen either shows the multiplayer
 * layer or returns the gameplay status to the world map, based on the static CloseToMultiplayer
 * flag.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class FriendsMediator : Mediator
{
	public static bool CloseToMultiplayer = false;
	
	[Inject]
	public FriendsView view { get; set; }
	[Inject]
	public IUserService UserService{ get; set; }
	[Inject]
	public ICurrentUserModel User{ get; set; }
	[Inject]
	public LoginSuccessfulSignal LoginSuccessfulSignal{ get; set; }
	[Inject]
	public LoggedOutSignal LoggedOutSignal{ get; set; }
	[Inject]
	public UpdateFriendsLayerSignal UpdateFriendsLayerSignal{ get; set; }
	[Inject]
	public LoginAccociateFacebookSignal LoginAccociateFacebookSignal{ get; set; }
	[Inject]
	public UserShowProfile UserShowProfile{ get; set; }
	[Inject]
	public PreloadMultiplayerGameSignal StartMultiplayerGameSignal{ get; set; }

	public override void OnRegister() 
	{
		view.OnClickInvite.AddListener ( OnClickInvite );
		view.OnShowSignal.AddListener ( OnUpdateFriendsLayer );
		view.OnCloseSignal.AddListener ( OnClose );
		LoginSuccessfulSignal.AddListener ( OnLoginSuccessful );
		LoggedOutSignal.AddListener ( OnLoggedOut );
	}

	public override void OnRemove() 
	{
		view.OnClickInvite.RemoveListener ( OnClickInvite );
		view.OnShowSignal.RemoveListener ( OnUpdateFriendsLayer );
		view.OnCloseSignal.RemoveListener ( OnClose );
		LoginSuccessfulSignal.RemoveListener ( OnLoginSuccessful );
		LoggedOutSignal.RemoveListener ( OnLoggedOut );
		// This listener is added in OnLoginSuccessful rather than OnRegister, so it is removed
		// here in case no logout came first.
		UpdateFriendsLayerSignal.RemoveListener ( OnUpdateFriendsLayer );
	}

	private void OnLoginSuccessful()
	{
		UpdateFriendsLayerSignal.AddListener ( OnUpdateFriendsLayer );
	}

	private void OnLoggedOut()
	{
		UpdateFriendsLayerSignal.RemoveListener ( OnUpdateFriendsLayer );
	}

	private void OnClose()
	{
		// The flag is static, so every instance shares one value, and it keeps that value until
		// some code changes it.
		if ( CloseToMultiplayer )
		{
			MonoSingleton<UIManager>.Instance.Switch( Layer.Multiplayer, UIAction.Show );
		} 
		else 
		{
			Singleton<Events>.Instance.GameplayStatus = GameplayStatus.WorldMap;
		}
	}

	private void OnUpdateFriendsLayer()
	{
		List<User> friends = UserFriendManager.Instance.Friends;
		view.UpdateContainer ( friends );
		view.SetButtonHasFacebookLogin( MonoSingleton<AuthManager>.Instance.IsFbLoggedIn() );
	}

	private void OnClickInvite()
	{
		// Without a Facebook login, the invite button dispatches the Facebook login signal instead
		// of inviting.
		if ( MonoSingleton<AuthManager>.Instance.IsFbLoggedIn() )
		{
			MonoSingleton<AuthManager>.Instance.InviteFriends();
		} 
		else 
		{
			LoginAccociateFacebookSignal.Dispatch();
		}
	}
}
