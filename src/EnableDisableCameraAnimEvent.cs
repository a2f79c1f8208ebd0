/*
 * Enables CamConfig when passed 1 and disables it for any other integer.
 */
using UnityEngine;
using QuadaTix.Framework;

public class EnableDisableCameraAnimEvent : MonoBehaviour
{
	public void EnableDisableCamera (int enabledNo)
	{
		var enabled = enabledNo == 1;
		CamConfig.SetEnable (enabled);
	}
}
