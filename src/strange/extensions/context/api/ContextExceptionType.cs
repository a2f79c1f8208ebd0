/*
 * Two context error kinds: missing context view and missing mediation binder.
 */
namespace strange.extensions.context.api
{
	public enum ContextExceptionType
	{
		NO_CONTEXT_VIEW,
        NO_MEDIATION_BINDER
	}
}
