/*
 * Loads assets directly from project paths with Resources.LoadAssetAtPath, behind the same
 * AssetLoader interface as the bundle loader. The requested type chooses the file extension, and
 * only Texture2D, GameObject and TextAsset are handled; any other type logs an error and ends
 * without setting isDone. The four path properties return folder prefixes under
 * Assets/AssetBundle/Package. Loads finish within the coroutine's first step, except for the list
 * overload, which waits one frame before it publishes Obj.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class AssetLoaderStreamingAssets : AssetLoader
{
    bool isDoneInternal = false;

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
            return "Assets/AssetBundle/Package/Textures/MissionBackGround/";
        }
    }

    public override string monsterAssetPath
    {
        get
        {
            return "Assets/AssetBundle/Package/Textures/Monster/";
        }
    }

    public override string audioAssetPath
    {
        get
        {
            return "Assets/AssetBundle/Package/Sound/Prefabs/";
        }
    }

    public override string dataAssetPath
    {
        get
        {
            return "Assets/AssetBundle/Package/DataTable/";
        }
    }

    public override IEnumerator Load<T>(string assetPath)
    {
        string ext = string.Empty;
        var t = typeof(T);
        // Texture2D maps to .psd, GameObject to .prefab and TextAsset to .txt, so
        // "Textures/Monster/m001" requested as a Texture2D reads "Textures/Monster/m001.psd".
        if (t == typeof(Texture2D))
        {
            ext = ".psd";
        }
        else if (t == typeof(GameObject))
        {
            ext = ".prefab";
        }
        else if (t == typeof(TextAsset))
        {
            ext = ".txt";
        }

        if (string.IsNullOrEmpty(ext))
        {
            Debug.LogError("unknown asset type [" + assetPath + "]");
            // Any other type ends the coroutine here, leaving isDone false and Obj unchanged.
            yield break;
        }

        string path = assetPath + ext;
        Obj = Resources.LoadAssetAtPath(path, typeof(T));
        // On failure Obj is null but isDone is still set, so callers have to check Obj.
        if (Obj == null)
        {
            Debug.LogError("Resources.LoadAssetAtPath failed [" + path + "]");
        }

        isDoneInternal = true;

        yield break;
    }

    public override IEnumerator Load<T>(List<string> assetPaths)
    {
        Dictionary<string, T> result = new Dictionary<string, T>();

        string ext = string.Empty;
        var t = typeof(T);
        if (t == typeof(Texture2D))
        {
            ext = ".psd";
        }
        else if (t == typeof(GameObject))
        {
            ext = ".prefab";
        }
        else if (t == typeof(TextAsset))
        {
            ext = ".txt";
        }

        if (string.IsNullOrEmpty(ext))
        {
            Debug.LogError("unknown asset type");
            yield break;
        }

        foreach (string assetPath in assetPaths)
        {
            string path = assetPath + ext;

            Object asset = Resources.LoadAssetAtPath(path, typeof(T));
            if (asset == null)
            {
                Debug.LogError("Resources.LoadAssetAtPath failed [" + path + "]");
                continue;
            }

            // The result is keyed by file name without extension, not by the full path as in the
            // bundle loader, so two paths with the same file name make Add throw.
            result.Add(Path.GetFileNameWithoutExtension(assetPath), (T)asset);
        }

        // Yields one frame, so Obj and isDone become visible on the next step.
        yield return null;

        Obj = result;

        isDoneInternal = true;

        yield break;
    }

    public override IEnumerator Load<T>(Dictionary<string, Object> result, string package, int version, List<string> assetPath)
    {
        string ext = string.Empty;
        var t = typeof(T);
        if (t == typeof(Texture2D))
        {
            ext = ".psd";
        }
        else if (t == typeof(GameObject))
        {
            ext = ".prefab";
        }
        else if (t == typeof(TextAsset))
        {
            ext = ".txt";
        }

        if (string.IsNullOrEmpty(ext))
        {
            Debug.LogError("unknown asset type");
            yield break;
        }

        // Each path is loaded directly and added to the caller's dictionary keyed by file name
        // without extension.
        foreach (string path in assetPath)
        {
            string assetpath = path + ext;

            Object asset = Resources.LoadAssetAtPath(assetpath, typeof(T));
            if (asset == null)
            {
                Debug.LogError("Resources.LoadAssetAtPath failed [" + assetpath + "]");
                continue;
            }

            result.Add(Path.GetFileNameWithoutExtension(path), asset);
        }

        // Obj is cleared because the results live only in the caller's dictionary.
        Obj = null;

        isDoneInternal = true;

        yield break;
    }

    public override IEnumerator LoadAll<T>(List<T> result, string package, int version)
    {
        // LoadAll only logs an error and ends, without setting isDone.
        Debug.LogError("don't use");
        yield break;
    }

    public override void Unload(Object assetToUnload)
    {
        if (assetToUnload != null)
        {
            Resources.UnloadAsset(assetToUnload);
            assetToUnload = null;
        }
    }

    /// <summary>
    /// The file name without extension serves as the package name, with no table lookup.
    /// </summary>
    public override string GetPackageName(string assetPath)
    {
        return Path.GetFileNameWithoutExtension(assetPath);
    }
}
