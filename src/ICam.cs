/*
 * Declares a camera contract with paired enable and disable calls.
 */
using UnityEngine;

public interface ICam
{
	void DoEnable();
	void DoDisable();
}
