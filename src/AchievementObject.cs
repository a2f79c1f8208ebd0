/// <summary>
/// Fluent description of one achievement, where each setter returns this. setAndroidId also writes
/// the same value into iosId, so setIosId must be called after it to give iOS a different id.
/// </summary>
public class AchievementObject
{
	public string id;
	public string image;
	public string androidId;
	public string iosId;

	public AchievementObject()
	{
	}

	public AchievementObject setId(string value)
	{
		id = value;
		return this;
	}

	public AchievementObject setImage(string value)
	{
		image = value;
		return this;
	}

	public AchievementObject setAndroidId(string value)
	{
		setIosId(value);
		androidId = value;
		return this;
	}

	public AchievementObject setIosId(string value)
	{
		iosId = value;
		return this;
	}
}
