/*
 * Three event dispatcher error kinds, numbered 0 to 2.
 */
namespace strange.extensions.dispatcher.eventdispatcher.api
{
	public enum EventDispatcherExceptionType
	{
		EVENT_KEY_NULL,
		EVENT_TYPE_MISMATCH,
		TARGET_INVOCATION
	}
}
