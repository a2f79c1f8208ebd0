/// <summary>
/// Adds nothing to AchievementEngine, so on iOS every achievement call is the base no-op.
/// </summary>
public class AchievementGameCenterIOS : AchievementEngine {

	public AchievementGameCenterIOS()
	{
	}
}
