/*
 * Holds one current Game; SetGame stores it and returns the same instance.
 */
using UnityEngine;

using QuadaTix.Framework;

public class CurrentGameModel : Singleton<CurrentGameModel>
{
	private Game _currentGame;

	public Game GetGame()
	{
		return _currentGame;
	}

	public Game SetGame(Game game)
	{
		_currentGame = game;
		return game;
	}
}
