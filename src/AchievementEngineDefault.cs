/*
 * Used in the editor and in standalone builds; authenticate reports success at once, without any
 * service.
 */
using UnityEngine;

public class AchievementEngineDefault : AchievementEngine
{
	public AchievementEngineDefault()
	{
	}

	public override void authenticate()
	{
		Debug.Log("authenticate Default");
		authenticateSucceeded();
	}
}
