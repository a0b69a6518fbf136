using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class AssetLoaderAssetBundle : AssetLoader
{
    /// <summary>
    /// Set true at the end of each Load or LoadAll coroutine and not reset in this class, so once
    /// one load completes, isDone stays true.
    /// </summary>
    bool isDoneInternal = false;

    /// <summary>
    /// Maps an asset name without extension to a pair whose A field is the package name; while the
    /// table is null, every lookup here misses.
    /// </summary>
    public static Dictionary<string, GenericPair<string,int>> packageFile = null;

    /// <summary>
    /// Packages that Setup downloads and isReady requires; every one must be cached at AssetVersion
    /// for isReady to return true.
    /// </summary>
    static readonly string[] ASSET_PACKAGES = new string[] {
        "a000",
        "a001",
        "mission_bg_00",
        "monster_l_00",
        "monster_m_00",
        "p000",
        "s000",
    };

    public override bool isDone
    {
        get
        {
            return isDoneInternal;
        }
    }

    public override System.Object Obj
    {
        get;
        set;
    }

    public override string bgAssetPath
    {
        get
        {
            return string.Empty;
        }
    }

    public override string monsterAssetPath
    {
        get
        {
            return string.Empty;
        }
    }

    public override string audioAssetPath
    {
        get
        {
            return string.Empty;
        }
    }

    public override string dataAssetPath
    {
        get
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Returns false at the first package not cached at AssetVersion, so a single missing package
    /// makes the whole check false.
    /// </summary>
    public override bool isReady()
    {
        foreach (string package in ASSET_PACKAGES)
        {
            string assetUrl = GetAssetUrl (package);
            if (Caching.IsVersionCached(assetUrl, AssetVersion) == false)
            {
                return false;
            }
        }
        return true;
    }

    public override IEnumerator Setup (System.Action<float> Callback)
    {
        // Progress is the number of finished packages plus the current download's fraction,
        // divided by the package count. With 7 packages, 2 done and the third at 0.5, the callback
        // gets 2.5 / 7, about 0.36.
        float completedProgress = 0;
        float totalProgress = ASSET_PACKAGES.Length;
        var startedAt = System.DateTime.Now.Ticks;

        foreach (string package in ASSET_PACKAGES)
        {
            string assetUrl = GetAssetUrl(package);
            if (Caching.IsVersionCached(assetUrl, AssetVersion) == false)
            {
                WWW download = WWW.LoadFromCacheOrDownload(assetUrl, AssetVersion);

                while (!download.isDone)
                {
                    yield return null;
                    // The callback runs only after a frame yield. Packages that were already
                    // cached never add to completedProgress, so the reported value can stay below
                    // 1.
                    Callback((completedProgress + download.progress) / totalProgress);
                }

                // A download counts as a success only when there is no error and the bundle is not
                // null. Unloading with false then drops the bundle from memory while the download
                // stays in the cache.
                bool success = string.IsNullOrEmpty(download.error) && download.assetBundle != null;

                if (success)
                {
                    download.assetBundle.Unload(false);
                }

                download.Dispose();
                download = null;

                if (success)
                {
                    ++completedProgress;
                }
                else
                {
                    // A failed package ends the loop and leaves the later packages undownloaded;
                    // the isReady check below then fails, and no analytics event is sent.
                    break;
                }
            }
        }

        // check already-downloaded-files-situation
        if (isReady())
        {
            // The time is measured from startedAt, so it covers every download wait, and it is
            // reported only when all packages end up cached.
            AnalyticsManager.DecompressionCompleted (new System.TimeSpan (System.DateTime.Now.Ticks - startedAt));
        }
    }

    public override IEnumerator Load<T>(string assetPath)
    {
        // This is null when the name is neither the internal package file nor in packageFile. In
        // that case nothing loads, Obj keeps its previous value, and isDone is still set.
        string assetPackageUrl = GetAssetPackageUrl(assetPath);
        if (assetPackageUrl != null)
        {
            string package_asset = GetAssetName(assetPath);

            WWW download = WWW.LoadFromCacheOrDownload(assetPackageUrl, AssetLoader.AssetVersion);
            yield return download;

            if (string.IsNullOrEmpty(download.error))
            {
                var result = download.assetBundle;
                if (result != null)
                {
                    // An empty asset name loads the bundle's main asset; otherwise the named
                    // object is loaded as T.
                    if (package_asset == null || package_asset == string.Empty)
                        Obj = result.mainAsset;
                    else
                        Obj = result.Load(package_asset, typeof(T));

                    // Unloading with false frees the bundle but keeps the object already stored in
                    // Obj.
                    result.Unload(false);
                }
                else
                {
                    Debug.LogError("AssetLoaderAssetBundle.Load DID NOT GET THE " + package_asset + " ASSETBUNDLE");
                }
            }
            else
            {
                Debug.LogError("AssetLoaderAssetBundle.Load " + package_asset + " download error: " + download.error);
            }

            download.Dispose();
            download = null;
        }

        isDoneInternal = true;
    }

    public override IEnumerator Load<T>(List<string> assetPaths)
    {
        // Requested paths are grouped by package URL, so each bundle is downloaded and opened once
        // however many of its assets are asked for. Paths with no package are dropped after
        // GetAssetPackageUrl logs them.
        Dictionary<string, List<string>> assets = new Dictionary<string, List<string>>();
        foreach (string assetPath in assetPaths)
        {
            // パッケージを取得。
            string assetPackageUrl = GetAssetPackageUrl(assetPath);
            if (assetPackageUrl != null
                && assetPackageUrl.Length > 0)
            {
                if (assets.ContainsKey(assetPackageUrl) == false)
                    assets.Add(assetPackageUrl, new List<string>());

                assets[assetPackageUrl].Add(assetPath);
            }
        }

        Dictionary<string, T> ret = new Dictionary<string, T>();
        foreach (string packagePath in assets.Keys)
        {
            WWW download = WWW.LoadFromCacheOrDownload(packagePath, AssetLoader.AssetVersion);
            yield return download;
            if (string.IsNullOrEmpty(download.error))
            {
                var package = download.assetBundle;
                if (package != null)
                {
                    foreach (string assetPath in assets[packagePath])
                    {
                        // Each asset is loaded by the full path the caller gave, and the result is
                        // keyed by that same path, so a path repeated in the input makes Add
                        // throw.
                        T asset = (T)package.Load(assetPath, typeof(T));
                        if (asset != null)
                        {
                            ret.Add(assetPath, asset);
                        }
                    }
                    package.Unload(false);
                    package = null;
                }
                else
                {
                    Debug.LogError("AssetLoaderAssetBundle.Load");
                }
            }
            else
            {
                Debug.LogError("AssetLoaderAssetBundle.Load");
            }

            download.Dispose();
            download = null;
        }

        // Obj ends up as a Dictionary<string, T> that may hold fewer entries than were requested,
        // because missing or failed assets are skipped with only a log message.
        Obj = ret;
        isDoneInternal = true;
    }

    public override IEnumerator Load<T>(Dictionary<string, Object> result, string package, int version, List<string> assetPath)
    {
        // The given package name is used directly instead of being resolved through packageFile.
        string assetPackageUrl = GetAssetUrl(package);

        WWW download = WWW.LoadFromCacheOrDownload(assetPackageUrl, AssetLoader.AssetVersion);
        yield return download;

        if (string.IsNullOrEmpty(download.error))
        {
            var package_asset = download.assetBundle;
            if (package_asset != null)
            {
                foreach (string path in assetPath)
                {
                    Object asset = package_asset.Load(path, typeof(T));
                    if (asset != null)
                    {
                        // Results go into the caller's dictionary keyed by path, and a key already
                        // present there makes Add throw.
                        result.Add(path, asset);
                    }
                }
                
                package_asset.Unload(false);
                package_asset = null;
            }
            else
            {
                Debug.LogError("AssetLoaderAssetBundle.Load DID NOT GET THE " + package + " ASSETBUNDLE");
            }
        }
        else
        {
            Debug.LogError("AssetLoaderAssetBundle.Load " + package + " download error: " + download.error);
        }

        download.Dispose();
        download = null;

        // Obj is left untouched here; results go only into the caller's dictionary.
        isDoneInternal = true;
    }

    public override IEnumerator LoadAll<T>(List<T> result, string package, int version)
    {
        string assetPackageUrl = GetAssetUrl(package);

        WWW download = WWW.LoadFromCacheOrDownload(assetPackageUrl, AssetLoader.AssetVersion);
        yield return download;

        if (string.IsNullOrEmpty(download.error))
        {
            var assetBundle = download.assetBundle;
            if (assetBundle != null)
            {
                // Loads every object of type T in the bundle, casts each one to T, and appends the
                // non-null ones to the caller's list.
                var objects = assetBundle.LoadAll(typeof(T));
                foreach(Object obj in objects)
                {
                    T t = (T)obj;
                    if (t != null)
                    {
                        result.Add(t);
                    }
                }
                assetBundle.Unload(false);
            }
            else
            {
                Debug.LogError("AssetLoaderAssetBundle.Load DID NOT GET THE " + package + " ASSETBUNDLE");
            }
        }
        else
        {
            Debug.LogError("AssetLoaderAssetBundle.Load " + package + " download error: " + download.error);
        }

        download.Dispose();
        download = null;

        isDoneInternal = true;
    }

    /// <summary>
    /// Releases one loaded asset through Resources.UnloadAsset; null input does nothing.
    /// </summary>
    public override void Unload(Object assetToUnload)
    {
        if (assetToUnload != null)
        {
            Resources.UnloadAsset(assetToUnload);
            assetToUnload = null;
        }
    }

    /// <summary>
    /// Looks up the file name without extension in packageFile. On a hit it returns the package
    /// name, and otherwise the input path unchanged; for example, "Textures/m001.png" is looked up
    /// as "m001".
    /// </summary>
    public override string GetPackageName(string assetPath)
    {
        string path = Path.GetFileNameWithoutExtension(assetPath);
        if (packageFile != null
            && packageFile.ContainsKey (path))
            return packageFile [path].A;

        return assetPath;
    }

    string GetAssetPackageUrl(string assetPath)
    {
        string asset_name = GetAssetName(assetPath);
        // The internal package file name is checked first and maps to the configured
        // AssetBundlePackageFile package, without going through packageFile.
        if (asset_name.Equals(GameContext.Instance.AssetBundlePackageInternalFile))
        {
            return GetAssetUrl(GameContext.Instance.AssetBundlePackageFile);
        }
        else if (packageFile != null
            && packageFile.ContainsKey(asset_name))
        {
            return GetAssetUrl(packageFile[asset_name].A);
        }
        else
        {
            // A miss is logged and returns null, which every caller here treats as nothing to
            // load.
            Debug.LogError("not found asset [" + asset_name + "]");
        }

        return null;
    }
}
