namespace strange.extensions.dispatcher.api
{
	/// <summary>
	/// eventType is typed as object, so enum values work as keys as well as strings; the payload
	/// overload adds a data argument.
	/// </summary>
	public interface IDispatcher
	{
		/// <summary>
		/// Dispatch an event that has no payload.
		/// </summary>
		/// <param name="eventType">Usually a string describing the event type</param>
		void Dispatch(object eventType);

		/// <summary>
		/// Dispatch an event that has a payload.
		/// </summary>
		/// <param name="eventType">Usually a string describing the event type</param>
		/// <param name="data">A data payload to deliver to the receiver. This may be any object, though IEvent is recommended.</param>
		void Dispatch(object eventType, object data);
	}
}
