/*
 * Overflow responses: EXCEPTION (0), WARNING (1) or IGNORE (2).
 */
namespace strange.extensions.pool.api
{
	public enum PoolOverflowBehavior 
	{
		EXCEPTION,
		WARNING,
		IGNORE
	}
}
