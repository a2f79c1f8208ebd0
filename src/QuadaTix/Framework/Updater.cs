using System;
using System.Collections;
using UnityEngine;

namespace QuadaTix.Framework
{
	/// <summary>
	/// Raises OnUpdate every frame and runs actions one frame later.
	/// </summary>
	public class Updater : MonoSingleton<Updater>
	{
		public event Action OnUpdate;

		public void ExecuteNextFrame(Action action)
		{
			StartCoroutine(NextFrame(action));
		}

		private IEnumerator NextFrame(Action action)
		{
			yield return null;
			action();
		}

		private void Update()
		{
			if (OnUpdate != null)
			{
				OnUpdate();
			}
		}
	}
}
