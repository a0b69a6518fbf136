/*
 * Loads the asset bundle package list and installs it as the static
 * AssetLoaderAssetBundle.packageFile. Load must run to completion as a coroutine before Setup is
 * called. Setup then parses each text asset whose name matches the internal package file name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class AssetBundlePackageFileLoader
{
    private AssetLoader assetLoader;

    private List<TextAsset> textAssets;

    public AssetBundlePackageFileLoader ()
    {
        assetLoader = AssetLoader.Create ();
    }

    public IEnumerator Load ()
    {
        textAssets = new List<TextAsset> ();
        return assetLoader.LoadAll<TextAsset> (textAssets, GameContext.Instance.AssetBundlePackageFile, Observer.AssetBundleState.AssetVersion);
    }

    public bool Setup ()
    {
        foreach (TextAsset t in textAssets)
        {
            if (t.name.Equals (GameContext.Instance.AssetBundlePackageInternalFile))
            {
                AssetLoaderAssetBundle.packageFile = AssetBundleUtility.ReadAssetPackages (t.text);
            }
            else
            {
                Debug.LogError ("unknown text asset");
            }
        }
        // Returns true whenever packageFile is set, including when an earlier Setup call set it.
        return (AssetLoaderAssetBundle.packageFile != null);
    }
}
