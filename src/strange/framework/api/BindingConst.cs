/*
 * A single constant, NULLOID, with value 0.
 */
namespace strange.framework.api
{
	public enum BindingConst
	{
		NULLOID
	}
}
