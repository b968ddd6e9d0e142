using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Object pool keyed by resource path: Get loads the prefab with Resources.Load, hands back an
/// idle instance of it or a new one, placed before it is activated. Recycle hangs an instance up
/// for reuse, or destroys it when its path has enough idle ones already. Popup panels are
/// destroyed on Recycle, so a closed panel compares equal to null and is made afresh (and its
/// one-time _Init runs) the next time it is shown.
/// </summary>
public class Pool
{
    /// <summary>
    /// Set when the app quits; the pool then does nothing more.
    /// </summary>
    public static bool isQuitting;

    private static Pool _instance;
    public static Pool instance
    {
        get { return _instance ?? (_instance = new Pool()); }
    }

    private const int MaxIdlePerPath = 30;

    private readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    private readonly Dictionary<string, List<GameObject>> idle = new Dictionary<string, List<GameObject>>();
    // Source path of every instance the pool made; callers rename instances, so not by name.
    private readonly ConditionalWeakTable<GameObject, string> sources = new ConditionalWeakTable<GameObject, string>();

    /// <summary>
    /// At the root, with the prefab's transform.
    /// </summary>
    public static GameObject Get(string resPath)
    {
        return instance.Take(resPath, null, null, null, false, true);
    }

    /// <summary>
    /// Under the parent, with the prefab's local transform.
    /// </summary>
    public static GameObject Get(string resPath, Transform parent)
    {
        return instance.Take(resPath, parent, null, null, false, true);
    }

    /// <summary>
    /// Under the parent at the given world position and rotation.
    /// </summary>
    public static GameObject Get(string resPath, Vector3 position, Quaternion rotation, Transform parent)
    {
        return instance.Take(resPath, parent, position, rotation, true, true);
    }

    /// <summary>
    /// Under the parent at the given position and rotation, world or local; left inactive unless
    /// active is set.
    /// </summary>
    public static GameObject Get(string resPath, Vector3 position, Quaternion rotation, Transform parent, bool worldSpace, bool active)
    {
        return instance.Take(resPath, parent, position, rotation, worldSpace, active);
    }

    private GameObject Take(string path, Transform parent, Vector3? position, Quaternion? rotation, bool worldSpace, bool active)
    {
        if (isQuitting || string.IsNullOrEmpty(path)) return null;
        GameObject prefab;
        if (!prefabs.TryGetValue(path, out prefab) || prefab == null)
        {
            prefab = Resources.Load(path) as GameObject;
            if (prefab == null)
            {
                Debug.LogError("Pool: no prefab at " + path);
                return null;
            }
            prefabs[path] = prefab;
        }

        List<GameObject> list;
        idle.TryGetValue(path, out list);
        GameObject go = TakeIdle(list);
        if (go == null)
        {
            // Made inactive, so its Awake and OnEnable run only once it is placed.
            bool prefabActive = prefab.activeSelf;
            prefab.SetActive(false);
            go = Object.Instantiate(prefab);
            prefab.SetActive(prefabActive);
            go.name = prefab.name;
            sources.AddOrUpdate(go, path);
        }
        foreach (Recycler recycler in go.GetComponents<Recycler>()) recycler.isPooled = false;

        Transform t = go.transform;
        t.SetParent(parent, false);
        t.localPosition = prefab.transform.localPosition;
        t.localRotation = prefab.transform.localRotation;
        t.localScale = prefab.transform.localScale;
        if (worldSpace)
        {
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
        }
        else
        {
            if (position.HasValue) t.localPosition = position.Value;
            if (rotation.HasValue) t.localRotation = rotation.Value;
        }
        if (active) go.SetActive(true);
        return go;
    }

    /// <summary>
    /// The last idle instance still alive, taken off the list; ones destroyed meanwhile (by a scene
    /// load, say) count as null and are skipped.
    /// </summary>
    internal static GameObject TakeIdle(List<GameObject> list)
    {
        GameObject go = null;
        while (go == null && list != null && list.Count > 0)
        {
            go = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
        }
        return go;
    }

    /// <summary>
    /// Hands an instance back. Recycling one that is already pooled or destroyed does nothing;
    /// one the pool did not make is destroyed.
    /// </summary>
    public void Recycle(GameObject go)
    {
        if (isQuitting || go == null) return;
        string path;
        List<GameObject> list = null;
        if (sources.TryGetValue(go, out path) && !idle.TryGetValue(path, out list)) idle[path] = list = new List<GameObject>();
        if (list != null && list.Contains(go)) return;

        go.SetActive(false);
        if (list == null || list.Count >= MaxIdlePerPath || go.GetComponents<PanelUI_Base>().Length > 0)
        {
            Object.Destroy(go);
            return;
        }
        foreach (Recycler recycler in go.GetComponents<Recycler>()) recycler.isPooled = true;
        list.Add(go);
    }
}
