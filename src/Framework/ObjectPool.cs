using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Prefab-keyed pool behind the GameObject.Spawn() / Recycle() extensions used by the scrolling
/// tables: Spawn hands back a pooled copy of the prefab or a new one, at the root; Recycle
/// deactivates a spawned copy and moves it under the pool's own object, off its old parent.
/// </summary>
public static class ObjectPool
{
    private static readonly Dictionary<GameObject, List<GameObject>> idle = new Dictionary<GameObject, List<GameObject>>();
    private static readonly ConditionalWeakTable<GameObject, GameObject> spawnedFrom = new ConditionalWeakTable<GameObject, GameObject>();
    private static GameObject holder;

    public static GameObject Spawn(this GameObject prefab)
    {
        List<GameObject> list;
        idle.TryGetValue(prefab, out list);
        GameObject obj = Pool.TakeIdle(list);
        if (obj == null)
        {
            obj = Object.Instantiate(prefab);
            spawnedFrom.AddOrUpdate(obj, prefab);
            return obj;
        }
        obj.transform.SetParent(null, false);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// A copy that Spawn did not make is destroyed instead.
    /// </summary>
    public static void Recycle(this GameObject obj)
    {
        GameObject prefab;
        if (obj == null) return;
        if (!spawnedFrom.TryGetValue(obj, out prefab) || prefab == null)
        {
            Object.Destroy(obj);
            return;
        }
        List<GameObject> list;
        if (!idle.TryGetValue(prefab, out list)) idle[prefab] = list = new List<GameObject>();
        if (list.Contains(obj)) return;
        if (holder == null)
        {
            holder = new GameObject("ObjectPool");
            Object.DontDestroyOnLoad(holder);
        }
        obj.SetActive(false);
        obj.transform.SetParent(holder.transform, false);
        list.Add(obj);
    }
}
