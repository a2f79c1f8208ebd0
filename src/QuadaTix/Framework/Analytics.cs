using UnityEngine;

namespace QuadaTix.Framework
{
	/// <summary>
	/// Gameplay events; there is no analytics service, so each is logged.
	/// </summary>
	public class Analytics : MonoSingleton<Analytics>
	{
		public void GameplayEvent(string eventName, int value = 1)
		{
			Debug.Log("Analytics: " + eventName + " " + value);
		}
	}
}
