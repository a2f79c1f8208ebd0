/*
 * Photo variant of JsonStorage whose names come from the library images data rather than from
 * config sprites. It builds placeholder sprites that carry only each image's Thumb name, filtered
 * to the world of the current single-player game, and keeps them cached until that world changes.
 * CountUnlockedNewReward counts, for one world, the images recorded as unlocked but not yet
 * rewarded.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using QuadaTix.Framework;
using UnityEngine;

public class PhotoStorage : JsonStorage
{
	private List<Sprite> _spriteCache;
	private int _lastWorldId;

	public PhotoStorage(User user)
	{
		User = user;
		prefix = "Photo";
	}

	protected override List<Sprite> GetSpritesFromConfig()
	{
		int currentWorldId = GetCurrentWorldId();

		// The null check forces the first build, because _lastWorldId starts at 0 and could
		// already match world 0.
		if (_lastWorldId != currentWorldId || _spriteCache == null)
		{
			_lastWorldId = currentWorldId;
			_spriteCache = GenerateSpriteList(_lastWorldId);
		}

		return _spriteCache;
	}

	private List<Sprite> GenerateSpriteList(int searchedWorldId)
	{
		List<Sprite> fullSpriteList = new List<Sprite>();
		string imagesJson = Singleton<DataManagement>.Instance.Get(Config.DatakeyLibraryImages).Value;
		var imageList = Json.Deserialize(imagesJson) as List<object>;
		foreach (Dictionary<string, object> image in imageList)
		{
			string imageName = image["Thumb"] as string;
			int worldId = Convert.ToInt32(image["WorldID"]);
			// A searched id of -1, used outside single-player games, keeps the images of every
			// world.
			if (worldId != searchedWorldId && searchedWorldId != -1)
			{
				continue;
			}

			// The textures are empty because only the name matters, both for random picks and for
			// unlock tracking.
			Sprite sprite = Sprite.Create(new Texture2D(0, 0), Rect.zero, Vector2.zero);
			sprite.name = imageName;
			fullSpriteList.Add(sprite);
		}
		return fullSpriteList;
	}

	private List<string> GenerateImagesList(int searchedWorldId)
	{
		List<string> filteredImageList = new List<string>();
		string imagesJson = Singleton<DataManagement>.Instance.Get(Config.DatakeyLibraryImages).Value;
		var imageList = Json.Deserialize(imagesJson) as List<object>;
		foreach (Dictionary<string, object> image in imageList)
		{
			string imageName = image["Thumb"] as string;
			int worldId = Convert.ToInt32(image["WorldID"]);
			// Unlike GenerateSpriteList, there is no -1 wildcard here; only an exact world match
			// is kept.
			if (worldId != searchedWorldId)
			{
				continue;
			}

			filteredImageList.Add(imageName);
		}
		return filteredImageList;
	}

	private int GetCurrentWorldId()
	{
		var game = Singleton<CurrentGameModel>.Instance.GetGame();
		if (game is SingleplayerGame)
		{
			var singleGame = game as SingleplayerGame;
			ChallengeConfig config = singleGame.ChallengeConfig;
			return (int) config.InsideWorld;
		}

		// Any game that is not single-player yields -1, which means all worlds.
		return -1;
	}

	/// <returns>
	///  0 = no images or no new image found
	///  > 0 new images found
	/// </returns>
	public int CountUnlockedNewReward(int worldId)
	{
		bool hasImages = Singleton<DataManagement>.Instance.CheckItem(Config.DatakeyLibraryImages);
		if (!hasImages)
		{
			return 0;
		}

		int result = 0;
		var imageList = GenerateImagesList(worldId);
		var dict = GetUnlockedList();

		// Example: images a, b and c in the world, with unlocked entries a false and b true, give
		// 1; c has no entry and is not counted.
		foreach (var imageFileName in imageList)
		{
			foreach (var entry in dict)
			{
				var key = entry.Key;
				if (key == imageFileName)
				{
					if (!Convert.ToBoolean(entry.Value))
					{
						result++;
					}

					break;
				}
			}
		}

		return result;
	}
}
