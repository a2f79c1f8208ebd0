/*
 * Two sequencer error kinds, numbered 0 and 1.
 */
namespace strange.extensions.sequencer.api
{
	public enum SequencerExceptionType
	{
		EXECUTE_OVERRIDE,
		COMMAND_USED_IN_SEQUENCE
	}
}
