/*
 * Three command error kinds, numbered 0 to 2.
 */
namespace strange.extensions.command.api
{
	public enum CommandExceptionType
	{
        EXECUTE_OVERRIDE,
		NULL_BINDING,
        BAD_CONSTRUCTOR
	}
}
