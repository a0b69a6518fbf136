using UnityEngine;

// アセットバンドルの取得先と版 (service の応答で決まる)
public class AssetBundleState
{
    public string Url = string.Empty;

    public int AssetVersion = 1;

    public AssetBundle StreamedSceneAssetBundle;
}
