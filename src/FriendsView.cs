/*
 * Holds the friends list screen. It spawns one FriendView row per friend into Container and passes
 * the show, close and invite button events to its mediator as signals.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using System.Collections.Generic;

public class FriendsView : BaseView< FriendsView >
{
	public Signal OnShowSignal = new Signal ();
	public Signal OnCloseSignal = new Signal ();
	internal Signal OnClickInvite = new Signal();

	public GameObject InviteButton; 
	public GameObject FbLoginButton; 
	public Transform Container;
	public GameObject Prefab;

	public void UpdateContainer( List< User > friends )
	{
		// Old rows are destroyed first, so each update replaces the list, and an empty list leaves
		// the container empty.
		DestroyChildren ( Container );
		foreach ( User friend in friends )
		{
			GameObject friendGo = SpawnPrefab ( Prefab, Container, true );
			friendGo.GetComponent<FriendView>().Set ( friend );
		}
	}

	public void SetButtonHasFacebookLogin ( bool state )
	{
		InviteButton.SetActive ( state );
		FbLoginButton.SetActive ( !state );
	}

	public override void OnShow()
	{
		OnShowSignal.Dispatch ();
	}

	public void ClickInvite()
	{
		OnClickInvite.Dispatch ();
	}

	public void ClickClose()
	{
		OnCloseSignal.Dispatch();
	}
}
