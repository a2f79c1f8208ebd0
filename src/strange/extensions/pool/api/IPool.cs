/*
 * Extends the non-generic pool and managed list with a typed GetInstance.
 */
using strange.framework.api;

namespace strange.extensions.pool.api
{
    public interface IPool<T>:IPool, IManagedList
    {
        T GetInstance();
    }
}
