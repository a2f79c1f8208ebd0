/*
 * A single key, COMMAND_POOL, with value 0.
 */
namespace strange.extensions.command.api
{
	public enum CommandKeys
	{
        COMMAND_POOL
	}
}
