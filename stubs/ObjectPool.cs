// Small working replacement for the ObjectPool plug-in (ObjectPoolExtensions): Spawn reuses an inactive
// instance of the prefab or instantiates one, places it at the top of the scene and activates it;
// Recycle deactivates an instance and moves it under the pool.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions
{
    static readonly Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
    static Transform pool;

    public static T Spawn<T>(this T prefab) where T : Component
    {
        return Spawn(prefab, prefab.transform.position);
    }

    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
        GameObject obj;
        if (pooled.TryGetValue(prefab.gameObject, out List<GameObject> list) && list.Count > 0)
        {
            obj = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
        }
        else
        {
            obj = Object.Instantiate(prefab.gameObject);
            prefabOf[obj] = prefab.gameObject;
        }
        obj.transform.SetParent(null);
        obj.transform.position = position;
        obj.SetActive(true);
        return obj.GetComponent<T>();
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        if (pool == null)
            pool = new GameObject("ObjectPool").transform;
        GameObject gameObject = obj.gameObject;
        gameObject.SetActive(false);
        gameObject.transform.SetParent(pool);
        if (!prefabOf.TryGetValue(gameObject, out GameObject prefab))
            return;
        if (!pooled.TryGetValue(prefab, out List<GameObject> list))
            pooled[prefab] = list = new List<GameObject>();
        if (!list.Contains(gameObject))
            list.Add(gameObject);
    }
}
