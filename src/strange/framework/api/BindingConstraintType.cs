/*
 * Binding constraints ONE, MANY and POOL, numbered 0 to 2.
 */
namespace strange.framework.api
{
	public enum BindingConstraintType
	{
		ONE,
		MANY,
		POOL
	}
}
