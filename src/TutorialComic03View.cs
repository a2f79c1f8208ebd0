/*
 * On show, switches the UI to the main-menu environment. On hide, resets the active camera's
 * animator to normal speed, plays its JumpToWater state, and only then signals listeners.
 */
using strange.extensions.signal.impl;
using QuadaTix.Framework;
using UnityEngine;

public class TutorialComic03View : BaseView<TutorialComic03View>
{
	// Fields
	public Signal OnHideSignal = new Signal();

	// Methods
	public override void OnShow ()
	{
		MonoSingleton<UIManager>.Instance.Switch(GameEnvironment.MainMenu, -1f);
	}

	public override void OnHide ()
	{
		CamConfig.GetActive().GetComponent<Animator>().speed = 1f;
		CamConfig.GetActive().GetComponent<Animator>().Play("JumpToWater");
		OnHideSignal.Dispatch();
	}
}
