using System;

namespace QuadaTix.Framework
{
	/// <summary>
	/// A pair of ints for the inspector.
	/// </summary>
	[Serializable]
	public struct Vector2i
	{
		public int x;
		public int y;
	}
}
