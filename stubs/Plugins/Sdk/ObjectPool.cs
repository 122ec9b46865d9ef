// Stand-in for the ObjectPool script the shooter code uses (CreatePool/Spawn/Recycle/Count): real
// pooling over Instantiate and SetActive. Idle copies wait inactive; Spawn reuses one or makes a new
// one; Recycle deactivates a pooled copy and destroys anything that did not come from a pool.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class ObjectPool
{
    static readonly Dictionary<GameObject, List<GameObject>> idle = new Dictionary<GameObject, List<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
    static ObjectPool() { StandIn.ResetHooks += () => { idle.Clear(); prefabOf.Clear(); }; }

    public static void CreatePool<T>(T prefab) where T : Component { CreatePool(prefab, 0); }

    // Makes the pool of the prefab if there is none and fills it to initialPoolSize idle copies.
    public static void CreatePool<T>(T prefab, int initialPoolSize) where T : Component
    {
        if (prefab == null) return;
        Prune();
        GameObject key = prefab.gameObject;
        List<GameObject> list;
        if (!idle.TryGetValue(key, out list)) idle[key] = list = new List<GameObject>();
        while (list.Count < initialPoolSize)
        {
            GameObject copy = Object.Instantiate(key);
            copy.SetActive(false);
            prefabOf[copy] = key;
            list.Add(copy);
        }
    }

    public static T Spawn<T>(T prefab, Vector3 position) where T : Component { return Spawn(prefab, position, Quaternion.identity); }

    public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        GameObject key = prefab.gameObject;
        List<GameObject> list;
        if (!idle.TryGetValue(key, out list)) return Object.Instantiate(prefab, position, rotation);
        list.RemoveAll(go => go == null);
        GameObject copy;
        if (list.Count > 0)
        {
            copy = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
        }
        else
        {
            copy = Object.Instantiate(key, position, rotation);
            prefabOf[copy] = key;
        }
        copy.SetActive(true);
        return copy.GetComponent<T>();
    }

    public static void Recycle<T>(T obj) where T : Component
    {
        if (obj == null) return;
        GameObject go = obj.gameObject, key;
        if (!prefabOf.TryGetValue(go, out key) || key == null || !idle.ContainsKey(key))
        {
            Object.Destroy(go);
            return;
        }
        go.SetActive(false);
        if (!idle[key].Contains(go)) idle[key].Add(go);
    }

    // Idle copies waiting in the prefab's pool.
    public static int Count<T>(T prefab) where T : Component
    {
        List<GameObject> list;
        return prefab != null && idle.TryGetValue(prefab.gameObject, out list) ? list.Count(go => go != null) : 0;
    }

    // Forgets pools and copies that were destroyed (a scene load, or a stand-in reset).
    static void Prune()
    {
        foreach (var key in idle.Keys.Where(k => k == null).ToList()) idle.Remove(key);
        foreach (var copy in prefabOf.Keys.Where(k => k == null).ToList()) prefabOf.Remove(copy);
    }
}
