/*
 * Fills in one staff credit entry from a credit row. Setup finds the shared AssetCacheManager and
 * starts loading the monster image. The image comes from the cache if it is there, or else it is
 * loaded and stored in the cache. Entries that need the same package wait on the NowLoading set,
 * so only one of them loads it. Once the texture is ready, SetupImage sets the sprite, the part
 * and name text, and the entry's position from the row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StaffMonster : MonoBehaviour
{
	public SimpleSprite 				Image;
	public SpriteText					Part;
	public SpriteText					Name;
	public GameObject					Credit;
	public SimSprite					textBG;
	
	DataStaffcreditRow					StaffRow;
	
	
	/// <summary>
	/// If the cache object is missing the entry keeps no row and never gets an image; the monster
	/// data looked up here is used without a null check.
	/// </summary>
	public void Setup(DataStaffcreditRow staffRow)
	{
		GameObject obj = GameObject.Find("AssetCacheManager");
		if (obj == null) {
			Debug.LogError("not found asset cache manager.");
			return;
		}
		
		AssetCacheManager cacheManager = obj.GetComponent<AssetCacheManager>();
		DataMonsterRow monster = DataTableUtility.GetMonsterData(staffRow.monster_data_id);

		AssetLoader loader = AssetLoader.Create();
		string packageName = loader.GetPackageName(monster.image);
		
		StaffRow = staffRow;

		StartCoroutine(LoadFromCacheOrAssetPackage(cacheManager, packageName, monster.image));
	}

	/// <summary>
	/// Waits at least one frame, then until no other entry is loading the package; a cache hit is
	/// used and counted, and otherwise the package is marked, loaded and unmarked.
	/// </summary>
	IEnumerator LoadFromCacheOrAssetPackage(AssetCacheManager cacheManager, string packageName, string assetName)
	{
		do {
			yield return null;
		} while (cacheManager.NowLoading.Contains(packageName));

		if (cacheManager.Cache.ContainsKey(assetName)) {
			Texture2D tex = cacheManager.Load<Texture2D>(assetName);
			SetupImage(tex);
			cacheManager.AddUsedCount(assetName);
			yield break;
		}

		cacheManager.NowLoading.Add(packageName);
		yield return StartCoroutine(LoadTexture(cacheManager, packageName, assetName));
		cacheManager.NowLoading.Remove(packageName);
	}

	/// <summary>
	/// If the load does not finish, nothing is shown or cached and the entry stays blank.
	/// </summary>
	IEnumerator LoadTexture(AssetCacheManager cacheManager, string packageName, string assetName) {

		var loader = AssetLoader.Create();

		yield return StartCoroutine(loader.Load<Texture2D>(loader.monsterAssetPath + assetName));
		if (loader.isDone) {
			Texture2D tex = loader.Obj as Texture2D;
			SetupImage(tex);
			cacheManager.Cache.Add( assetName, tex );
			cacheManager.AddUsedCount(assetName);
		}
	}
	
	void SetupImage(Texture2D tex)
	{
		Image.renderer.material.mainTexture = tex;
		Image.Setup(128, 128, new Vector2(0, tex.height), new Vector2(tex.width, tex.height));
		Part.Text = StaffRow.part;
		Name.Text = StaffRow.name;
		// The credit text sits below the image by half of the two heights combined; for example an
		// image at y 0 with heights 128 and 32 gives -80.
		Credit.transform.localPosition = new Vector3(0.0f, Image.transform.localPosition.y - (Image.height+textBG.height)/2, 0);
		this.gameObject.transform.localPosition = new Vector3(StaffRow.x,
                                                              StaffRow.y,
                                                              StaffRow.z);
	}
}
