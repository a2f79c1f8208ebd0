/*
 * Turns the main-menu humpback whale object on and off. Any login hides it. Hiding the third comic
 * tutorial shows it again, clears the intro-tutorial flag and stops the tutorial music.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;
using UnityEngine;

public class TutorialComic03Mediator : Mediator
{
	// Properties
	[Inject]
	public TutorialComic03View view { get; set; }

	[Inject]
	public LoggedInSignal LoggedInSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnHideSignal.AddListener(OnHide);
		LoggedInSignal.AddListener(OnLoggedIn);
	}

	public override void OnRemove ()
	{
		view.OnHideSignal.RemoveListener(OnHide);
		LoggedInSignal.RemoveListener(OnLoggedIn);
	}

	/// <summary>
	/// The bool argument is ignored, so every login hides the whale whatever its value.
	/// </summary>
	private void OnLoggedIn (bool obj)
	{
		SetWhale(false);
	}

	private void OnHide ()
	{
		// The flag is cleared before the music is stopped.
		BgSound.IsInIntroTutorial = false;
		MonoSingleton<BgSound>.Instance.StopTutorialMucke();
		SetWhale(true);
	}

	private void SetWhale (bool status)
	{
		// Found under the Environment, as GameObject.Find misses the whale once it is hidden.
		GameObject.Find("Environment").transform.Find("MainMenu/Container/Ocean/Assets/HumpbackWhalesStart").gameObject.SetActive(status);
	}
}
