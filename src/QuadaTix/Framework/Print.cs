using UnityEngine;

namespace QuadaTix.Framework
{
	/// <summary>
	/// Console logging; the colour and style only matter in a console that renders them.
	/// </summary>
	public static class Print
	{
		public static void Log(string message, Color color, bool bold = false, bool italic = false)
		{
			Debug.Log(message);
		}
	}
}
