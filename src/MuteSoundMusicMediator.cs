/*
 * Toggles one sound type in SoundManager, chosen by the view's SoundStatus. It keeps the view's
 * on/off graphics matching SoundManager's status and refreshes them whenever the settings open.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;
using UnityEngine;

public class MuteSoundMusicMediator : Mediator
{	
	[Inject]
	public MuteSoundMusicView view { get; set; }
	
	[Inject]
	public OpenSettingsSignal OpenSettingsSignal { get; set; }

	public override void OnRegister()
	{
		view.OnMuteUnmute.AddListener(MuteUnmute);
		OpenSettingsSignal.AddListener(OnOpenSettings);
	}

	public override void OnRemove()
	{
		view.OnMuteUnmute.RemoveListener(MuteUnmute);
		OpenSettingsSignal.RemoveListener(OnOpenSettings);
	}

	private void OnOpenSettings()
	{
		ChangeUI();
	}
	
	/// <summary>
	/// The toggle happens first, so ChangeUI reads the new status.
	/// </summary>
	private void MuteUnmute()
	{
		MonoSingleton<SoundManager>.Instance.EnableDisableSound(view.SoundStatus);
		
		ChangeUI();
	}

	private void ChangeUI()
	{
		bool mute = MonoSingleton<SoundManager>.Instance.GetStatus(view.SoundStatus);
		view.EnableDisable(mute);
	}
}
