using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps objects by key for reuse. Each object remembers its key; collected objects wait inactive
/// in their key's pool, the others are outstanding. Destroyed objects are dropped.
/// </summary>
public class PoolManager : MonoSingleton<PoolManager>
{
    private Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();
    private Dictionary<string, List<GameObject>> outstanding = new Dictionary<string, List<GameObject>>();
    private Dictionary<GameObject, string> keys = new Dictionary<GameObject, string>();

    /// <summary>
    /// Reuses a pooled object of key as it was left, or makes one from prefab; then puts it under
    /// parent (null for the scene root) and activates it.
    /// </summary>
    public GameObject CreateObject(string key, GameObject prefab, Transform parent)
    {
        List<GameObject> pool = GetList(pools, key);
        DropDestroyed(pool);
        GameObject go;
        if (pool.Count > 0)
        {
            go = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
        }
        else
        {
            go = Instantiate(prefab);
            keys[go] = key;
        }
        go.transform.SetParent(parent, false);
        go.SetActive(true);
        List<GameObject> inUse = GetList(outstanding, key);
        DropDestroyed(inUse);
        inUse.Add(go);
        return go;
    }

    /// <summary>
    /// Deactivates go and puts it under parent. A pooled object goes back to its key's pool, once
    /// however often it is collected.
    /// </summary>
    public void CollectObject(GameObject go, Transform parent)
    {
        if (go == null)
        {
            return;
        }
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        string key;
        if (!keys.TryGetValue(go, out key))
        {
            return;
        }
        GetList(outstanding, key).Remove(go);
        List<GameObject> pool = GetList(pools, key);
        if (!pool.Contains(go))
        {
            pool.Add(go);
        }
    }

    /// <summary>
    /// Collects every outstanding object of key.
    /// </summary>
    public void CollectObjectByKey(string key, Transform parent)
    {
        List<GameObject> list = GetList(outstanding, key);
        DropDestroyed(list);
        foreach (GameObject go in list.ToArray())
        {
            CollectObject(go, parent);
        }
    }

    private List<GameObject> GetList(Dictionary<string, List<GameObject>> lists, string key)
    {
        List<GameObject> list;
        if (!lists.TryGetValue(key, out list))
        {
            list = new List<GameObject>();
            lists.Add(key, list);
        }
        return list;
    }

    private void DropDestroyed(List<GameObject> list)
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i] == null)
            {
                keys.Remove(list[i]);
                list.RemoveAt(i);
            }
        }
    }
}
