/*
 * Book button view that forwards its Button clicks as ClickBookSignal and shows an unlocked/total
 * text counter.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using QuadaTix.Framework;


public class LibraryBookView : BaseView<LibraryBookView>
{
	public World World;
	public Text UnlockCounter;


	public void ClickBook()
	{
		ClickBookSignal.Dispatch();
	}

	public Signal ClickBookSignal = new Signal();

	protected override void Start()
	{
		base.Start ();

		// Tags the view with the Library layer before subscribing to layer changes.
		layer = Layer.Library;

		Singleton<Events>.Instance.OnLayerChange += OnLayerChange;

		GetComponent<Button> ().onClick.AddListener ( ClickBook );
	}

	public void UpdateCounter( int unlocked, int max )
	{
		string text = unlocked + "/" + max;
		UnlockCounter.text = text;
	}
}
