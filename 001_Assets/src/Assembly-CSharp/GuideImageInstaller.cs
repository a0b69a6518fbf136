using Dorbetor.PELRILIO.DragonFever.Protocol;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// ガイド画像（バナー）を端末のキャッシュから読み、なければダウンロードしてキャッシュに保存し、
/// GuideImageManager に登録する。GuideImageManager が子オブジェクトに作り、終わると消える。
/// </summary>
public class GuideImageInstaller : MonoBehaviour
{
    private GuideImageManager.Callback callback;

    public void Request(List<MessageGuideImageInfo> infos, GuideImageManager.Callback callback)
    {
        this.callback = callback;
        StartCoroutine(Install(infos));
    }

    public void ResetCallback()
    {
        callback = null;
    }

    private IEnumerator Install(List<MessageGuideImageInfo> infos)
    {
        foreach (MessageGuideImageInfo info in infos)
        {
            // GuideImageManager.CleanupStorage と同じくファイル名で保存する
            string path = Path.Combine(FilePathUtility.cacheDataPath, Path.GetFileName(info.ImgUrl));
            byte[] data = null;
            if (File.Exists(path))
            {
                data = File.ReadAllBytes(path);
            }
            else
            {
                WWW www = new WWW(info.ImgUrl);
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    data = www.bytes;
                    Directory.CreateDirectory(FilePathUtility.cacheDataPath);
                    File.WriteAllBytes(path, data);
                }
            }

            if (data != null)
            {
                Texture2D texture = new Texture2D(2, 2);
                texture.LoadImage(data);
                if (info.GuideType == ConstGuideImage.MIRACLE_GACHA)
                {
                    GuideImageManager.Instance.CacheMiracleGuideImages[info.Id] = texture;
                }
                else
                {
                    GuideImageManager.Instance.CacheGuideImages[info.Id] = texture;
                }
                if (callback != null)
                {
                    callback(info);
                }
            }
        }
        Destroy(gameObject);
    }
}
