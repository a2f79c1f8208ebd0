/*
 * A clickable lock element that, when clicked, broadcasts its SettingId through the OnClick signal
 * to any listeners.
 */
using UnityEngine;
using strange.extensions.signal.impl;

public class SettingLockView : BaseView<SettingLockView>, UnityEngine.EventSystems.IPointerClickHandler
{
	public int SettingId;

	public Signal<int> OnClick = new Signal<int>();

	public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
	{
		this.OnClick.Dispatch(this.SettingId);
	}

	public override void Hide()
	{
		// Deactivating the GameObject also stops it from receiving pointer clicks.
		base.gameObject.SetActive(false);
	}
}
