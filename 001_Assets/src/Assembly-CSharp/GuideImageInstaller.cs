using Dorbetor.PELRILIO.DragonFever.Protocol;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 案内画像を GuideImageManager のキャッシュに入れる. 端末に保存済みの画像はそれを読み、無ければダウンロードして保存する.
/// 全部終わったら自分のゲームオブジェクトを消す(GuideImageManager は残っている間は次の要求を受けない).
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
        GuideImageManager manager = GuideImageManager.Instance;
        foreach (MessageGuideImageInfo info in infos)
        {
            string path = Path.Combine(FilePathUtility.cacheDataPath, Path.GetFileName(info.ImgUrl));
            bool saved = File.Exists(path);
            WWW www = new WWW(saved ? "file://" + path : info.ImgUrl);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarning("GuideImage load error : " + info.ImgUrl + " " + www.error);
                continue;
            }
            if (!saved)
            {
                Directory.CreateDirectory(FilePathUtility.cacheDataPath);
                File.WriteAllBytes(path, www.bytes);
            }

            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(www.bytes);
            if (info.GuideType == (int)GUIDE_TYPE.MIRACLE_SUMMON)
            {
                manager.CacheMiracleGuideImages[info.Id] = texture;
            }
            else
            {
                manager.CacheGuideImages[info.Id] = texture;
            }

            if (callback != null)
            {
                callback(info);
            }
        }
        Destroy(gameObject);
    }
}
