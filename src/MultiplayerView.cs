using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

/// <summary>
/// Multiplayer lobby: a slot per current game and per defy, named after the game id and showing the
/// opponent. The slot prefabs hold a Button and a Text; a defy slot has the child buttons Accept and
/// Decline. The new-game button calls ClickNewGame.
/// </summary>
public class MultiplayerView : BaseView<MultiplayerView>
{
	public Signal ClickNewGameSignal = new Signal();
	public Signal<MultiplayerGame> ClickGameSignal = new Signal<MultiplayerGame>();
	public Signal<string> ClickAcceptSignal = new Signal<string>();
	public Signal<string> ClickDeclineSignal = new Signal<string>();

	public Transform GameContainer;
	public Transform DefyContainer;
	public GameObject GamePrefab;
	public GameObject DefyPrefab;

	public void SetGames(List<Game> games)
	{
		DestroyChildren(GameContainer);
		foreach (MultiplayerGame game in games)
		{
			SpawnSlot(GamePrefab, GameContainer, game).GetComponent<Button>().onClick.AddListener(() => ClickGameSignal.Dispatch(game));
		}
	}

	public void SetDefies(List<Game> defies)
	{
		DestroyChildren(DefyContainer);
		foreach (MultiplayerGame defy in defies)
		{
			string id = defy.getId();
			Transform slot = SpawnSlot(DefyPrefab, DefyContainer, defy).transform;
			slot.Find("Accept").GetComponent<Button>().onClick.AddListener(() => ClickAcceptSignal.Dispatch(id));
			slot.Find("Decline").GetComponent<Button>().onClick.AddListener(() => ClickDeclineSignal.Dispatch(id));
		}
	}

	GameObject SpawnSlot(GameObject prefab, Transform container, MultiplayerGame game)
	{
		GameObject slot = SpawnPrefab(prefab, container, true);
		slot.name = game.getId();
		slot.GetComponent<Text>().text = game.getOpponent().getDisplayName();
		return slot;
	}

	public void ClickNewGame()
	{
		ClickNewGameSignal.Dispatch();
	}
}
