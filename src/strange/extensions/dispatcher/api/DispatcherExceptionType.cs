/*
 * Two dispatcher error kinds: null factory and illegal callback handler.
 */
namespace strange.extensions.dispatcher.api
{
	public enum DispatcherExceptionType
	{
        NULL_FACTORY,
        ILLEGAL_CALLBACK_HANDLER
	}
}
