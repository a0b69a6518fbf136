/*
 * Keeps loaded Unity objects by key, a use count per key, and the keys that are still loading. A
 * key counts as in use while its count is above zero or while it is listed in NowLoading. Load
 * returns null for a missing key or for an object of another type.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetCacheManager : MonoBehaviour
{
    public Dictionary<string, UnityEngine.Object> Cache = new Dictionary<string, UnityEngine.Object>();
    public Dictionary<string, int> CacheUsed = new Dictionary<string, int>();
    public List<string> NowLoading = new List<string>();

    public void AddUsedCount(string key)
    {
        int count = UseCount(key) + 1;
        CacheUsed[key] = count;
    }

    public void SubtractUserCount(string key)
    {
        int count = UseCount(key) - 1;
        // When the count is already zero, including for a key that was never counted, the count is
        // kept and only a warning is logged.
        if (count >= 0)
        {
            CacheUsed[key] = count;
        }
        else
        {
            Debug.LogWarning("Attempt to decrement uncached asset [key=" + key + "]");
        }
    }

    public bool TestUsedCount(string key)
    {
        return UseCount(key) > 0 || NowLoading.Contains(key);
    }

    public int UseCount(string key)
    {
        return (CacheUsed.ContainsKey(key))? CacheUsed[key] : 0;
    }

    public T Load<T>(string key) where T : UnityEngine.Object
    {
        UnityEngine.Object obj;
        return Cache.TryGetValue(key, out obj) ? obj as T : null;
    }
}
