using System;
using UnityEngine;

namespace QuadaTix.Framework
{
	/// <summary>
	/// Raises OnKeyDown in each frame where a key went down; listeners ask Input which one.
	/// </summary>
	public class Inputs : MonoSingleton<Inputs>
	{
		public event Action OnKeyDown;

		private void Update()
		{
			if (OnKeyDown == null)
			{
				return;
			}
			foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
			{
				if (Input.GetKeyDown(key))
				{
					OnKeyDown();
					return;
				}
			}
		}
	}
}
