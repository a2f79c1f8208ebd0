/*
 * Pool growth modes: INCREMENT (0) or DOUBLE (1).
 */
namespace strange.extensions.pool.api
{
    public enum PoolInflationType
    {
        INCREMENT,
        DOUBLE
    }
}
