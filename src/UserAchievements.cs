/*
 * Wraps achievement data. UserAchievements turns the achievements list in its data into
 * UserAchievement objects, each of which reads its value, goal and text fields from its own data,
 * and it can find one by class.
 */
using System.Collections.Generic;

public class UserAchievement : DataObject
{
	public UserAchievement() : base()
	{
	}

	public int getValue()
	{
		return this.getInt("value");
	}

	public int getGoal()
	{
		return this.getInt("goal");
	}

	public string getClass()
	{
		return this.getString("class");
	}

	public string getName()
	{
		return this.getString("name");
	}

	public string getDescription()
	{
		return this.getString("description");
	}

	public bool isFinish()
	{
		// Finished once the value reaches the goal, e.g. 10 of 10 or more.
		if(this.getValue() >= this.getGoal())
		{
			return true;
		}

		return false;
	}
}

public class UserAchievements : DataObject
{
	public List<UserAchievement> achievements = new List<UserAchievement>();

	public UserAchievements() : base()
	{
	}

	protected override void buildData()
	{
		base.buildData();
		
		List<object> achievements = DictionaryUtils.getList(this.data, "achievements");
		foreach (object achievement in achievements)
		{
			// Entries are appended to the existing list, and each element is cast to a dictionary
			// before it is wrapped.
			this.achievements.Add(DataObject.create<UserAchievement>(achievement as Dictionary<string, object>));
		}
	}

	public UserAchievement getAchievementByClass(string className)
	{
		// The first achievement with a matching class is returned; null if none match.
		foreach(var achievement in this.achievements)
		{
			if(achievement.getClass() == className)
			{
				return achievement;
			}
		}

		return null;
	}
}
