/*
 * Spawns pooled photo cards under a container, tracks them by thumb name, and fills each card's
 * image once its sprite loads. The mediator calls Clear before a batch of SpawnPrefab calls, and
 * clicks on unlocked cards come back out through ClickImageSignal.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using QuadaTix.Framework;


public class BookPagesView : BaseView<BookPagesView>
{
	public GameObject Prefab;
	public Transform Container;

	/// <summary>
	/// Keyed by thumb, and Add throws on a repeated key, so each thumb can be spawned only once
	/// between Clear calls.
	/// </summary>
	private Dictionary<string, Transform> _children;

	public Signal<string, string,bool, GameObject> ClickImageSignal = new Signal<string, string,bool, GameObject>();

	protected override void Start()
	{
		base.Start ();
		_children = new Dictionary<string, Transform> ();
	}

	public void Clear()
	{
		var count = this.Container.childCount;
		for (int i = 0 ; i < count ; i ++)
		{
			MonoSingleton<ObjectPool>.Instance.Deactivate( Container.GetChild(i).gameObject  );
		}

		_children.Clear();
	}

	public GameObject SpawnPrefab( string thumb, string large, bool locked, bool notif )
	{
		var card = MonoSingleton<global::ObjectPool>.Instance.GetInactiveObject( "Card" );
		if (card.transform.parent != Container) {
			card.transform.SetParent (Container, false);
		}

		card.SetActive (true);
		// Cards come from a pool, so old click handlers are dropped before this card is wired;
		// locked cards get no handler and so ignore clicks.
		card.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();

		System.Action resolveLocked = () => {

			ClickImage( thumb, large, notif, card );
		};

		if ( !locked ) {
			card.GetComponent<UnityEngine.UI.Button>().onClick.AddListener ( () => resolveLocked() );

		}

		var lockTransform = card.transform.Find ("Mask/Locked");

		lockTransform.gameObject.SetActive (locked);


		_children.Add( thumb, card.transform );

		Singleton<QuestionImages>.Instance.GetSprite( thumb, ShowImageCallback );
		return card;
	}

	void ShowImageCallback(Sprite sprite)
	{
		// The sprite's name is used as the key, so this finds the card only when the loaded sprite
		// is named after its thumb.
		var cardImage = _children[ sprite.name ].Find( "Mask/Image" ).GetComponent<UnityEngine.UI.Image>();

		// memory mgmt in case not in atlas
		if ( cardImage.sprite != null && !cardImage.sprite.packed && cardImage.sprite.texture != null )
		{
			Destroy( cardImage.sprite.texture );
		}

		cardImage.sprite = sprite;
	}

	public void SetNotif( GameObject obj, bool status )
	{
		var notif = obj.transform.Find( "Notification" );
		notif.gameObject.SetActive( status );
	}

	void ClickImage( string thumb, string large, bool notif, GameObject obj )
	{
		ClickImageSignal.Dispatch( thumb, large, notif, obj );
	}

}
