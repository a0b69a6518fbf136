/*
 * Abstract base for asset loaders. It exposes coroutine loading of single assets, asset lists and
 * whole packages, along with progress, completion and result state. Create always returns an
 * AssetLoaderAssetBundle. It also supplies a lazily read asset version and a streaming-assets URL
 * builder.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public abstract class AssetLoader
{
    private static int internalAssetVersion = -1;

    public static AssetLoader Create ()
    {
        return new AssetLoaderAssetBundle ();
    }

    public static int AssetVersion
    {
        get
        {
            // A value of -1 marks the version as unread. A failed read leaves it at -1, so the
            // lookup is retried on the next access and -1 is returned until then.
            if (internalAssetVersion < 0)
            {
                try
                {
                    // If the resource is missing, the cast yields null and .text throws. The catch
                    // handles that the same way as a parse failure.
                    internalAssetVersion = int.Parse ((Resources.Load("assetbundle_version") as TextAsset).text);
                }
                catch (Exception e)
                {
                    Debug.LogError ("Version resource not found (" + e + ")");
                }
            }
            return internalAssetVersion;
        }
    }

    public static string GetAssetUrl (string assetPath)
    {
        string url = string.Empty;
        // For example, assetPath "bg/stage1" becomes the streaming assets path followed by
        // "/bg/stage1.unity3d".
        url += Application.streamingAssetsPath + "/" + assetPath + ".unity3d";
        return url;
    }

    public virtual Result result { get { return Result.OK; } }
    public virtual float progress { get; protected set; }
    public abstract bool isDone { get; }
    public abstract object Obj { get; set; }
    public virtual bool isReady ()
    {
        return true;
    }

    public virtual IEnumerator Setup (Action<float> Callback)
    {
        yield break;
    }

    public abstract string bgAssetPath { get; }
    public abstract string monsterAssetPath { get; }
    public abstract string audioAssetPath { get; }
    public abstract string dataAssetPath { get; }

    public enum Result
    {
        OK,             // 成功
        Timeout,        // タイムアウト
        DownloadError,  // ダウンロード失敗
    }


    public abstract IEnumerator Load<T> (string assetPath) where T : UnityEngine.Object;
    public abstract IEnumerator Load<T> (List<string> assetPaths) where T : UnityEngine.Object;
    public abstract IEnumerator Load<T> (Dictionary<string, UnityEngine.Object> result, string package, int version, List<string> assets) where T : UnityEngine.Object;
    public abstract IEnumerator LoadAll<T> (List<T> result, string package, int version) where T : UnityEngine.Object;
    public abstract void Unload (UnityEngine.Object assetToUnload);

    public abstract string GetPackageName (string assetPath);

    protected string GetAssetName (string assetPath)
    {
        // Drops the folder and the extension: "monster/m01.png" gives "m01".
        return System.IO.Path.GetFileNameWithoutExtension(assetPath);
    }
}
