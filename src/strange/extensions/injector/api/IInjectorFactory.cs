namespace strange.extensions.injector.api
{
	/// <summary>
	/// Provides a class instance Get() function.
	/// </summary>
	/// <remarks>
	/// This interface provides a way to fulfill injection requests
	/// without knowing the underlying pooling mechanism.
	/// </remarks>
    public interface IInjectorFactory
	{
        /// <summary>
        /// Gets the specified binding.
        /// </summary>
        /// <returns>The specified binding.</returns>
        /// <param name="binding">Binding.</param>
		object Get (IInjectionBinding binding);

		/// <summary>
		/// Gets the specified binding.
		/// </summary>
		/// <returns>The specified binding.</returns>
		/// <param name="binding">Binding.</param>
		object Get (IInjectionBinding binding, object[] args);
	}
}
