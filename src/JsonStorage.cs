/*
 * For one user and one cosmetic kind, stores the current choice and a JSON object of unlocked
 * names in profile strings, with the sprite list supplied by the subclass. Get and Set manage the
 * current choice and fall back to a random name when none is usable. UnlockRandom records a random
 * locked name with the value false, which HasUnlocked reports as a new reward and
 * CountUnlockedNewReward counts. An entry with the value true, or the current name, counts as
 * already rewarded.
 */
using System;
using System.Collections.Generic;
using Prime31;
using QuadaTix.Framework;
using UnityEngine;

public abstract class JsonStorage
{
	public User User;

	protected abstract List<Sprite> GetSpritesFromConfig();
	private string _lastAdded;
	protected string prefix = string.Empty;

	public string Get()
	{
		string current = GetCurrent();
		if (!string.IsNullOrEmpty(current))
		{
			return current;
		}

		// Avatars may stay unset, so callers get an empty name instead of a random pick.
		if (prefix == "Avatar")
		{
			return string.Empty;
		}

		// The random name is made current and also recorded as unlocked with the value true.
		string random = Set(GetRandom(), string.Empty);
		AddUnlocked(random);
		return random;
	}

	public string Set(string fileName, string excludeFileName = "")
	{
		// An empty name, the "[Random]" marker or the excluded name is replaced by a random name
		// that differs from excludeFileName where possible, and that name is recorded as unlocked.
		if (string.IsNullOrEmpty(fileName) || fileName == "[Random]" || fileName == excludeFileName)
		{
			fileName = GetRandom(excludeFileName);
			AddUnlocked(fileName);
		}

		SetCurrent(fileName);
		return fileName;
	}

	#region CurrentFileName
	private string GetCurrent()
	{
		return GetString("current");
	}

	private void SetCurrent(string fileName)
	{
		SetString("current", fileName);
	}
	#endregion

	private string GetRandom(string excludeString)
	{
		string random = string.Empty;
		// Draws at most ten times; if every draw matches the excluded name, as with a one-sprite
		// list, that name is returned anyway.
		for (int i = 0; i < 10; i++)
		{
			random = GetRandom();
			if (random != excludeString)
			{
				break;
			}
		}
		return random;
	}

	private string GetRandom()
	{
		return GetSpritesFromConfig().GetRandom().name;
	}

	public virtual Sprite GetSprite(string name)
	{
		List<Sprite> fullSpriteList = GetSpritesFromConfig();
		foreach (Sprite sprite in fullSpriteList)
		{
			if (sprite.name == name)
			{
				return sprite;
			}
		}

		return null;
	}

	public virtual Sprite GetSprite()
	{
		string spriteName = Get();
		return GetSprite(spriteName);
	}

	#region Unlocking

	public bool UnlockRandom()
	{
		string random;

		if (!Check(out random))
		{
			return false;
		}

		AddUnlocked(random, false);
		return true;
	}

	public bool Check(out string random)
	{
		random = Get1RandomNotAlreadyUnlocked();
		return random != null;
	}

	private string Get1RandomNotAlreadyUnlocked()
	{
		List<string> lockedFiles = GetListNotAlreadyUnlocked();

		if (lockedFiles.Count == 0)
		{
			Debug.LogWarning("No available Avatar/Banner/Photo found to unlock");
			return null;
		}

		return lockedFiles.GetRandom();
	}

	private List<string> GetListNotAlreadyUnlocked()
	{
		var fullSpriteList = GetSpritesFromConfig();
		var result = new List<string>();

		for (int i = 0; i < fullSpriteList.Count; i++)
		{
			string fileName = fullSpriteList[i].name;
			// Both unlocked statuses are skipped, so only names that were never recorded and are
			// not current remain.
			if (HasUnlocked(fileName) != UnlockedStatus.Locked)
			{
				continue;
			}

			result.Add(fileName);
		}

		return result;
	}
	#endregion

	#region UnlockedNamesJson

	public string GetUnlockedJson()
	{
		string json = GetString("unlocked");
		// An empty stored string becomes "{}" so that it parses as an empty object.
		return json == string.Empty ? "{}" : json;
	}

	public void SetUnlockedJson(string newJson)
	{
		SetString("unlocked", newJson);
	}

	public void AddUnlocked(string newName, bool unlocked = true)
	{
		// Stored for GetLastAdded, including names added by UnlockRandom.
		_lastAdded = newName;
		SetJsonEntry(newName, unlocked);
	}

	public UnlockedStatus HasUnlocked(string searchedName)
	{
		var unlockedNames = GetUnlockedList();
		foreach (var nameToBool in unlockedNames)
		{
			if (nameToBool.Key != searchedName)
			{
				continue;
			}

			//is unlocked:
			if (!Convert.ToBoolean(nameToBool.Value))
			{
				return UnlockedStatus.UnlockedNewReward;
			}

			return UnlockedStatus.UnlockedRewarded;
		}

		// The current choice counts as rewarded even when it has no entry in the unlocked JSON.
		if (GetCurrent() == searchedName)
		{
			return UnlockedStatus.UnlockedRewarded;
		}

		return UnlockedStatus.Locked;
	}

	private void SetJsonEntry(string newName, bool unlocked)
	{
		var unlockedNames = GetUnlockedList();

		//remove first, so if item already exist just update value
		unlockedNames.Remove(newName);

		// Dictionary.Add would throw on a key that is still present, which the Remove above
		// prevents.
		unlockedNames.Add(newName, unlocked);
		string unlockedNamesJson = unlockedNames.toJson();
		SetUnlockedJson(unlockedNamesJson);
	}
	#endregion

	#region Helper
	protected string GetString(string key)
	{
		// The key is the name followed by the prefix, e.g. "current" + "Banner" gives
		// "currentBanner", the reverse of Energy's key order.
		return User.profile.getString(key + prefix);
	}

	protected void SetString(string key, string amount)
	{
		User.profile.setString(key + prefix, amount);
	}

	protected Dictionary<string, object> GetUnlockedList()
	{
		string unlockedJson = GetUnlockedJson();
		if (!string.IsNullOrEmpty(unlockedJson))
		{
			// If parsing yields null, an empty dictionary is used instead.
			Dictionary<string, object> unlockedDict = unlockedJson.dictionaryFromJson();
			if (unlockedDict != null)
			{
				return unlockedDict;
			}
		}
		return new Dictionary<string, object>();
	}
	#endregion

	#region CountUnlockedNewReward

	public int CountUnlockedNewReward()
	{
		int result = 0;
		var resultDict = GetUnlockedList();
		foreach (var pair in resultDict)
		{
			// Entries with the value false are unlocked but not yet rewarded.
			if (!Convert.ToBoolean(pair.Value))
			{
				result++;
			}
		}

		return result;
	}
	#endregion

	public string GetLastAdded()
	{
		return _lastAdded;
	}
}
