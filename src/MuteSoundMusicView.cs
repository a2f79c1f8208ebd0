/*
 * Holds a toggle's on and off objects and the sound type it controls. A click dispatches
 * OnMuteUnmute, and EnableDisable(true) shows On and hides Off.
 */
using strange.extensions.signal.impl;
using QuadaTix.Framework;
using UnityEngine;

public class MuteSoundMusicView : BaseView<MuteSoundMusicView>
{
	public SoundManager.SoundType SoundStatus;
	public GameObject Off;
	public GameObject On;

	public Signal OnMuteUnmute = new Signal();

	public void ClickMuteUnmute()
	{
		OnMuteUnmute.Dispatch();
	}

	public void EnableDisable(bool status)
	{
		On.SetActive(status);
		Off.SetActive(!status);
	}
}
