/*
 * Keeps every MiscEngine no-op; used in the editor, standalone and unrecognised builds.
 */
using UnityEngine;

public class MiscEngineDefault : MiscEngine
{
	public MiscEngineDefault()
	{
	}
}
