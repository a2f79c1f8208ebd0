/*
 * A single binder error kind, CONFLICT_IN_BINDER, with value 0.
 */
namespace strange.framework.api
{
	public enum BinderExceptionType
	{
		CONFLICT_IN_BINDER
	}
}
