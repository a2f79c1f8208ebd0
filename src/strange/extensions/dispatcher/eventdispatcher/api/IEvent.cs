using UnityEngine;

namespace strange.extensions.dispatcher.eventdispatcher.api
{
	/// <summary>
	/// A simple container that encapsulates a transport payload.
	/// </summary>	
	public interface IEvent
	{
		// the key for the event
		object type {get;set;}

		// the dispatcher that dispatched this event
		IEventDispatcher target {get;set;}

		// the data payload accompanying the event
		object data {get;set;}
	}

	/// <summary>
	/// A callback to invoke when an event is dispatched with Payload
	/// </summary>
	public delegate void EventCallback(IEvent payload);

	/// <summary>
	/// A callback to invoke when an event is dispatched witout a payload
	/// </summary>
	public delegate void EmptyCallback();
}
