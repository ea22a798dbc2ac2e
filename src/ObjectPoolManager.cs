using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps inactive copies of prefabs for reuse, one pool per prefab.
/// </summary>
public static class ObjectPoolManager
{
    static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
    static Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    /// <summary>
    /// Activates a pooled copy of the prefab, passing over copies destroyed with their scene, or
    /// instantiates a new one.
    /// </summary>
    public static GameObject createPooled(GameObject prefab)
    {
        List<GameObject> pool;
        if (!pools.TryGetValue(prefab, out pool))
        {
            pool = new List<GameObject>();
            pools.Add(prefab, pool);
        }
        while (pool.Count > 0)
        {
            GameObject pooled = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
            if (pooled != null)
            {
                pooled.SetActive(true);
                return pooled;
            }
            prefabOf.Remove(pooled);
        }
        GameObject obj = Object.Instantiate(prefab);
        prefabOf.Add(obj, prefab);
        return obj;
    }

    /// <summary>
    /// Deactivates the object and keeps it in its prefab's pool; an object the pool did not make
    /// is destroyed.
    /// </summary>
    public static void destroyPooled(GameObject obj)
    {
        GameObject prefab;
        if (!prefabOf.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
            return;
        }
        obj.SetActive(false);
        if (!pools[prefab].Contains(obj))
        {
            pools[prefab].Add(obj);
        }
    }
}
