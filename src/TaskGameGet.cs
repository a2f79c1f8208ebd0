/*
 * Fetches games through a secured request, optionally limited to a list of game IDs. One
 * constructor builds that list from a single Game and keeps the Game as a fallback result.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskGameGet : TaskSecure<RestRequestGameGet, ErrorRequestGameGet>
{
	public User user;
	public List<string> gameIDs;
	public Game linkedGame;

	public TaskGameGet(User _user)
	{
		user = _user;
	}

	public TaskGameGet(User _user, List<string> _gameIDs)
	{
		user = _user;
		gameIDs = _gameIDs;
	}

	public TaskGameGet(User _user, Game game)
	{
		user = _user;
		linkedGame = game;
		gameIDs = new List<string>();
		gameIDs.Add(game.getId());
	}

	protected override void doTask()
	{
		base.doTask();

		// With neither a user nor IDs, the task fails before any request is sent.
		if (user == null && gameIDs == null)
		{
			setFatalError(new ErrorRequest("REQUEST_FAILED"));
			return;
		}

		if (gameIDs != null)
		{
			request.addField("gameIDs", gameIDs);
		}

		setupRequest();
		request.execute();
	}

	public Game getFirstGame()
	{
		// If no games came back, linkedGame is returned, and it is null unless the Game
		// constructor was used.
		if (request.games.Count > 0)
		{
			return request.games[0];
		}
		return linkedGame;
	}
}
