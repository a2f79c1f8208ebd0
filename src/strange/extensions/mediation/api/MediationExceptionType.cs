/*
 * Five mediation error kinds, numbered 0 to 4.
 */
namespace strange.extensions.mediation.api
{
	public enum MediationExceptionType
	{
		NO_CONTEXT,
		MEDIATOR_VIEW_STACK_OVERFLOW,
		NULL_MEDIATOR,
		IMPLICIT_BINDING_MEDIATOR_TYPE_IS_NULL,
		IMPLICIT_BINDING_VIEW_TYPE_IS_NULL
	}
}
