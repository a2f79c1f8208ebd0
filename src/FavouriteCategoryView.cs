using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

/// <summary>
/// Favourite category choice: one slot per category of the round, spawned from Prefab (a Button
/// with a Text); a click passes the category id on.
/// </summary>
public class FavouriteCategoryView : BaseView<FavouriteCategoryView>
{
	public Signal<int> ClickCategorySignal = new Signal<int>();

	public Transform Container;
	public GameObject Prefab;

	public void SetCategories(List<int> categories)
	{
		DestroyChildren(Container);
		foreach (int category in categories)
		{
			GameObject slot = SpawnPrefab(Prefab, Container, true);
			slot.GetComponent<Text>().text = ((Topic)category).ToString();
			slot.GetComponent<Button>().onClick.AddListener(() => ClickCategorySignal.Dispatch(category));
		}
	}
}
