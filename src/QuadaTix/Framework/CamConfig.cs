using UnityEngine;

namespace QuadaTix.Framework
{
	/// <summary>
	/// Access to the active camera (the latest CamMovement awoken) and its drag control.
	/// </summary>
	public static class CamConfig
	{
		/// <summary>
		/// Does nothing when the scene has no camera movement.
		/// </summary>
		public static void SetEnable(bool enable)
		{
			CamMovement cam = CamMovement.Active;
			if (cam == null)
			{
				return;
			}
			if (enable)
			{
				cam.DoEnable();
			}
			else
			{
				cam.DoDisable();
			}
		}

		public static GameObject GetActive()
		{
			return CamMovement.Active.gameObject;
		}
	}
}
