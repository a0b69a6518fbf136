/*
 * Preloads monster textures into the scene's AssetCacheManager, then calls Callback once and
 * destroys its own GameObject. Start runs as a coroutine. It collects the image paths of the
 * monsters in Ids that are not cached yet, groups them by bundle package, and loads each package
 * in turn. Every returned object is added to the cache with a use count of one. Ids and Callback
 * must be set before Start runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AssetCacheUtility : MonoBehaviour
{
    public System.Action Callback = null;
    public List<int> Ids { get; set; }

    // Use this for initialization
    private IEnumerator Start()
    {
        AssetCacheManager cacheManager = FindObjectOfType(typeof(AssetCacheManager)) as AssetCacheManager;
        // With no cache manager nothing is loaded, but the callback still fires and the object is
        // still destroyed.
        if(cacheManager == null)
        {
            if(Callback != null)
            {
                Callback();
            }
            UnityEngine.Object.Destroy(gameObject);
            yield break;
        }

        var assetLoader = AssetLoader.Create();

        List<string> relativeAssetPath = new List<string>();
        foreach(int id in Ids)
        {
            DataMonsterRow mons = DataTableUtility.GetMonsterData(id);
            if(mons != null && cacheManager.Cache.ContainsKey(mons.image) == false)
            {
                string assetPath = assetLoader.monsterAssetPath + mons.image;
                if (relativeAssetPath.Contains(assetPath) == false)
                {
                    relativeAssetPath.Add(assetPath);
                }
            }
        }
        Dictionary<string, GenericPair<int, List<string>>> package = AssetBundleUtility.GetPackageDictionary(assetLoader, relativeAssetPath);

        var result = new Dictionary<string, UnityEngine.Object>();
        foreach (var p in package)
        {
            result.Clear();
            // The one result dictionary is cleared for each package. Objects from a load that did
            // not finish are skipped. Cache.Add throws if a returned key is already cached.
            yield return StartCoroutine(assetLoader.Load<Texture2D>(result, p.Key, p.Value.A, p.Value.B));
            if (assetLoader.isDone)
            {
                foreach(var r in result)
                {
                    cacheManager.Cache.Add(r.Key, r.Value);
                    cacheManager.AddUsedCount(r.Key);
                }
            }
        }

        if(Callback != null)
        {
            Callback();
        }
        UnityEngine.Object.Destroy(gameObject);
    }
	
    // Update is called once per frame
    private void Update()
    {
    }
}
