using System.Collections.Generic;
using UnityEngine;
using QuadaTix.Framework;

/// <summary>
/// Reusable objects per pool. A pool's template is the inactive child named after it; copies are
/// made from it when no object of the pool is inactive.
/// </summary>
public class ObjectPool : MonoSingleton<ObjectPool>
{
    private readonly Dictionary<string, List<GameObject>> _pools = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// The object stays inactive and where it was; the caller places and activates it.
    /// </summary>
    public GameObject GetInactiveObject(string pool)
    {
        List<GameObject> objects;
        if (!_pools.TryGetValue(pool, out objects))
        {
            objects = _pools[pool] = new List<GameObject>();
        }
        GameObject pooled = objects.Find(o => o != null && !o.activeSelf);
        if (pooled == null)
        {
            pooled = (GameObject)Instantiate(transform.Find(pool).gameObject, transform, false);
            pooled.SetActive(false);
            objects.Add(pooled);
        }
        return pooled;
    }

    /// <summary>
    /// The object keeps its parent, so a caller can walk a container's children while returning them.
    /// </summary>
    public void Deactivate(GameObject pooled)
    {
        pooled.SetActive(false);
    }
}
