using System;

namespace QuadaTix.Framework
{
	/// <summary>
	/// Reflection helpers.
	/// </summary>
	public static class CodeHelper
	{
		/// <summary>
		/// A new instance of the type with that name, or null if there is none.
		/// </summary>
		public static T CreateInstance<T>(string typeName) where T : class
		{
			Type type = Type.GetType(typeName);
			return type == null ? null : Activator.CreateInstance(type) as T;
		}
	}
}
