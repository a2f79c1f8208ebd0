using System;
using strange.framework.api;

namespace strange.extensions.reflector.api
{
    /// <summary>
    /// Apply reflection to classes based on their knowledge
    /// </summary>
	public interface IReflectionBinder
	{
        /// <summary>
        /// Gets the <see cref="strange.extensions.reflector.api.IReflectedClass"/> for the specified type.
        /// </summary>
        /// <returns>The <see cref="strange.extensions.reflector.api.IReflectedClass"/>reflected class containing the items a given type needs.</returns>
        /// <param name="type">Type to be searched.</param>
		IReflectedClass Get(Type type);

		/// <summary>
		/// Generic form of Get(Type), taking the type as T instead of as an argument.
		/// </summary>
		IReflectedClass Get<T>();
	}
}
