/*
 * Unity UI view that shows a language string in a Text field and turns prev, next and close clicks
 * into strange signals dispatched to whoever subscribes.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using UnityEngine.EventSystems;

public class SwitchLanguagesView : BaseView<SwitchLanguagesView>
{
	#region Public Variables

	public Text Text;

	public Signal OnClickPrev = new Signal ();
	public Signal OnClickNext = new Signal ();
	public Signal OnClickClose = new Signal ();

	#endregion

	#region Consrtuctor

	public SwitchLanguagesView ()
	{
	}

	#endregion

	#region Public Methods

	public void ClickPrev()
	{
		OnClickPrev.Dispatch ();
	}

	public void ClickNext()
	{
		OnClickNext.Dispatch ();
	}

	/// <summary>
	/// Needs Text assigned first, because it writes straight to Text.text.
	/// </summary>
	public void SetText(string language)
	{
		Text.text = language;
	}

	public void ClickClose()
	{
		OnClickClose.Dispatch ();
	}

	#endregion
}
