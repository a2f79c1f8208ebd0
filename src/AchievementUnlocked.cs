/*
 * Persisted list of unlocked achievement ids, kept in DataObject's data under "unlocked". The json
 * constructor restores it, and AchievementLibrary saves it with ToJson.
 */
using System.Collections.Generic;

public class AchievementUnlocked : DataObject
{
	public AchievementUnlocked()
	{
	}

	public AchievementUnlocked(string json) : base(json)
	{
	}

	protected override void setDefaultValues()
	{
		base.setDefaultValues();
		data.Add("unlocked", new List<string>());
	}

	/// <summary>
	/// Returns false for an id already present, so each id is added once.
	/// </summary>
	public bool addUnlocked(string id)
	{
		if (isUnlocked(id))
			return false;

		getUnlockedAchievements().Add(id);

		return true;
	}

	public bool isUnlocked(string id)
	{

		if (getUnlockedAchievements().Contains(id))
			return true;
		return false;
	}

	public List<string> getUnlockedAchievements()
	{
		return getListString("unlocked");
	}
}
