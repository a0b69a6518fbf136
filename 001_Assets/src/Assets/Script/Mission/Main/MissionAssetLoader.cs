/*
 * Preloads the textures a mission needs, then hands them to the shared asset cache. The Start
 * coroutine builds a list of relative paths for the player's team, every enemy team, the
 * chance-box and guest monster lists, and the background image. It groups those paths into
 * packages and loads each package as Texture2D. When a load finishes, the loaded objects go into
 * the AssetCacheManager found in the scene. Finally it publishes that cache through
 * MissionGlobal.CacheManager, raises Callback and destroys its own GameObject, so each loader runs
 * once.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Ionic;
using Ionic.Zlib;

public class MissionAssetLoader : MonoBehaviour 
{
	/// <summary>
	/// ロード完了コールバック
	/// </summary>
	public event Action Callback;
	
	/// <summary>
	/// 開始
	/// </summary>
	IEnumerator Start()
	{
		// Only monster image paths are deduplicated, with a linear Contains check on the list; the
		// background path is appended later without a check.
		AssetLoader assetLoader = AssetLoader.Create();
		
		// アセットパスの用意
		List<string> relativeAssetPath = new List<string>();
		
		// ロードするモンスターイメージの情報を取得
		foreach (var monster in MissionGlobal.Mission.MyMonsterTeam.Member)
		{
			string path = assetLoader.monsterAssetPath + monster.ImageFile;
			if (!relativeAssetPath.Contains(path)) relativeAssetPath.Add(path);
		}
		
		// ロードする敵ビジュアルの情報を取得
		foreach (var team in MissionGlobal.Mission.EnemyList)
		{
			foreach (var enemy in team.Member)
			{
				string path = assetLoader.monsterAssetPath + enemy.ImageFile;
				if (!relativeAssetPath.Contains(path)) relativeAssetPath.Add(path);
			}
		}
		
		// チャンスボックス、ゲストモンスターの情報を取得
		SetupMonsterImageAssetPath(assetLoader, relativeAssetPath, MissionGlobal.Mission.MissionInfo.ChanceBoxMonsterList);
		// Either list may be null; SetupMonsterImageAssetPath returns without adding anything in
		// that case.
		SetupMonsterImageAssetPath(assetLoader, relativeAssetPath, MissionGlobal.Mission.MissionInfo.GuestMonsterList);
		
		// 背景の情報を取得
		relativeAssetPath.Add(assetLoader.bgAssetPath + MissionGlobal.Mission.MissionInfo.BackGroundImage);
		
		// キャッシュマネージャを取得
		AssetCacheManager cacheManager = GameObject.Find("AssetCacheManager").GetComponent<AssetCacheManager>();
		
		// パッケージをまとめる
		var package = AssetBundleUtility.GetPackageDictionary(assetLoader, relativeAssetPath);
		
		// ロードする
		var result = new Dictionary<string, UnityEngine.Object>();
		foreach (var p in package)
		{
			// The same dictionary is reused for every package, so it is cleared first; otherwise
			// entries from the previous package would be added to the cache a second time.
			result.Clear();
			
			// The coroutine waits here until this package has finished loading before it starts
			// the next one, so packages load one after another and not in parallel.
			yield return StartCoroutine(assetLoader.Load<Texture2D>(result, p.Key, p.Value.A, p.Value.B));
			
			// アセットキャッシュに登録
			if (assetLoader.isDone)
			{
				foreach (var r in result)
				{
					// Entries are cached only when the loader reports isDone; a package that does
					// not reach that state adds nothing, and the loop still moves on to the next
					// package.
					cacheManager.Cache.Add(r.Key, r.Value);
				}
			}
		}

		// グローバル変数にセット
		MissionGlobal.CacheManager = cacheManager;
		
		// 完了コールバック呼び出し
		Callback();
		
		// 自分を削除
		Destroy(gameObject);
	}

	void Update()
	{
	}

	/// <summary>
	/// モンスターの画像ファイル名情報を取得
	/// </summary>
	void SetupMonsterImageAssetPath(AssetLoader assetLoader, List<string> relativeAssetPath, List<MonsterInfo> monsters)
	{
		// A null monster list is treated like an empty one.
		if (monsters == null) return;
		
		foreach (var monster in monsters)
		{
			string path = assetLoader.monsterAssetPath + monster.ImageFile;
			if (!relativeAssetPath.Contains(path)) relativeAssetPath.Add(path);
		}
	}
}
