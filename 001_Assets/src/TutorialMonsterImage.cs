/*
 * Shows a monster texture on a sprite that stays hidden until the texture arrives. Setup looks up
 * the monster's image name and starts a coroutine. It waits while the package is listed in the
 * shared AssetCacheManager.NowLoading set, then either reuses the cached texture or loads, caches
 * and counts it. SetupImage sizes the sprite to the texture and makes it visible.
 */
using UnityEngine;
using System;
using System.Collections;

public class TutorialMonsterImage : MonoBehaviour 
{
	public SimpleSprite monsterImage = null;

	void Awake()
	{
		if (monsterImage != null)
		{
			monsterImage.Hide(true);
		}
	}
	
	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

	public void Setup(int monsterId)
	{
		GameObject obj = GameObject.Find("AssetCacheManager");

		// Without an AssetCacheManager object in the scene nothing loads and the image stays
		// hidden.
		if (obj == null)
		{
			return;
		}

		AssetCacheManager cacheManager = obj.GetComponent<AssetCacheManager>();

		DataMonsterRow monData = DataTableUtility.GetMonsterData(monsterId);
		AssetLoader assetLoader = AssetLoader.Create();

		// キャッシュから読み込む.
		string packageName = assetLoader.GetPackageName(monData.image);
		StartCoroutine(LoadFromCacheOrAssetPackage(cacheManager, packageName, monData.image));
	}

	private IEnumerator LoadFromCacheOrAssetPackage(AssetCacheManager cacheManager, string packageName, string assetName)
	{
		// The do-while always yields at least one frame, even when the package is not loading.
		do
		{
			yield return null;
		}
		while (cacheManager.NowLoading.Contains(packageName));

		if (cacheManager.Cache.ContainsKey(assetName))
		{
			Texture2D tex = cacheManager.Load<Texture2D>(assetName);
			SetupImage(tex);
			cacheManager.AddUsedCount(assetName);

			yield break;
		}

		// Listing the package makes other loaders of it wait above instead of loading it a second
		// time; it is removed once the load ends.
		cacheManager.NowLoading.Add(packageName);
		yield return StartCoroutine(LoadTexture(cacheManager, packageName, assetName));
		cacheManager.NowLoading.Remove(packageName);

		yield break;
	}

	private IEnumerator LoadTexture(AssetCacheManager cacheManager, string packageName, string assetName)
	{
		AssetLoader assetLoader = AssetLoader.Create();
		yield return StartCoroutine(assetLoader.Load<Texture2D>(assetLoader.monsterAssetPath + assetName));

		// If the load did not finish, nothing is cached and the sprite stays hidden.
		if (assetLoader.isDone)
		{
			var tex = assetLoader.Obj as Texture2D;
			SetupImage(tex);
			cacheManager.Cache.Add(assetName, tex);
			cacheManager.AddUsedCount(assetName);
		}

		yield break;
	}

	private void SetupImage(Texture2D tex)
	{
		monsterImage.renderer.material.mainTexture = tex;
		monsterImage.Setup(
			(float)tex.width,
			(float)tex.height,
			new Vector2(0.0f, (float)tex.height),
			new Vector2((float)tex.width, (float)tex.height));

		// Offsets by half the texture height, for example 128 units for a 256-pixel-tall texture.
		monsterImage.SetOffset(new Vector3(0.0f, tex.height * 0.5f, 0.0f));

		monsterImage.Hide(false);
	}

}
