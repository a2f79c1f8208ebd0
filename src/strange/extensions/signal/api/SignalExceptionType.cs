/*
 * Three signal error kinds, numbered 0 to 2.
 */
namespace strange.extensions.signal.api
{
	public enum SignalExceptionType
	{
		COMMAND_VALUE_CONFLICT,
		COMMAND_VALUE_NOT_FOUND,
		COMMAND_NULL_INJECTION
	}
}
