/*
 * Each time the library view shows, dispatches LibraryCalculatePhotoCounter, so book mediators
 * listening to it refresh their unlocked/total counters; hiding does nothing.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using QuadaTix.Framework;

public class LibraryMediator : Mediator
{
	[Inject]
	public LibraryView view { get; set; }

	[Inject]
	public LibraryCalculatePhotoCounter LibraryCalculatePhotoCounter { get; set; }

	public override void OnRegister()
	{
		view.OnShowSignal.AddListener( OnShow );
		view.OnHideSignal.AddListener( OnHide );
	}

	public override void OnRemove()
	{
		view.OnShowSignal.RemoveListener( OnShow );
		view.OnHideSignal.RemoveListener( OnHide );
	}

	void OnShow()
	{
		LibraryCalculatePhotoCounter.Dispatch();
	}

	void OnHide()
	{

	}
}
