/*
 * Prepares game data in order: it loads the package index, builds the data tables, fills the
 * material bank with monster icons, and then mounts the streamed scene asset bundle. Each of the
 * last three steps is skipped if it is already done. A failed step sets the result to Download,
 * but the later steps still run. At the end, Callback receives the result and the component
 * destroys its own GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SRPG;

/// <summary>
/// ダウンロードコンポーネント.
/// </summary>
public class DownloadChecker : MonoBehaviour
{
	public enum Result
	{
		/// <summary>
		/// OK
		/// </summary>
		Ok,
		/// <summary>
		/// 再ダウンロード
		/// </summary>
		Download,
		/// <summary>
		/// 不正判定
		/// </summary>
		Error
	}

	Result resultCode;

	public event System.Action<Result> Callback;

	IEnumerator Start()
	{
		// パッケージインデックスファイルを取得
		AssetBundlePackageFileLoader packageLoader = new AssetBundlePackageFileLoader();
		yield return StartCoroutine(packageLoader.Load());
		packageLoader.Setup();

		// Starts as Ok; only the step coroutines below change it, and only to Download.
		resultCode = Result.Ok;
		// DataTableの取得
		yield return StartCoroutine(SetupDataTable());
		// MaterialBankの取得
		yield return StartCoroutine(SetupMaterialBank());
		// StreamedSceneAssetBundleの取得
		yield return StartCoroutine(MountStreamedSceneAsset());

		// Callback is invoked with no null check, so a handler has to be subscribed before Start
		// reaches this point.
		Callback(resultCode);
		Destroy(gameObject);
	}

	IEnumerator MountStreamedSceneAsset()
	{
		if (Observer.AssetBundleState.StreamedSceneAssetBundle == null)
		{
			// URL
			string url = AssetLoader.GetAssetUrl(GameContext.Instance.StreamedSceneName);

			// キャッシュ済みの物を返すか、無ければダウンロードして返す
			WWW download = WWW.LoadFromCacheOrDownload(url, AssetLoader.AssetVersion);

			// 取得完了まで待機
			yield return download;

			// A download error or a missing bundle leaves StreamedSceneAssetBundle null, so a
			// later run tries this step again.
			if (download.error == null)
			{
				AssetBundle assetBundle = download.assetBundle;
				if (assetBundle != null)
				{
					Observer.AssetBundleState.StreamedSceneAssetBundle = assetBundle;
				}
				else
				{
					Debug.LogError("MountStreamedSceneAsset DID NOT GET THE ASSETBUNDLE");
					resultCode = Result.Download;
				}
			}
			else
			{
				Debug.LogError("MountStreamedSceneAsset download error: " + download.error);
				resultCode = Result.Download;
			}

			// Only the WWW is disposed; the bundle stays referenced from Observer.
			download.Dispose();
			download = null;
		}


		yield break;
	}

	IEnumerator SetupDataTable()
	{
		if (DataTableInitializer.IsGameReady)
		{
			yield break;
		}

		// Assetの取得先指定文字列
		var package = GameContext.Instance.DataTablePackageFile;
		var version = 0;
		// ローダー作成
		AssetLoader loader = AssetLoader.Create();
		// アセットリストの生成
		List<string> assets = new List<string>();
		// Eleven data tables are requested under dataAssetPath, with version 0.
		assets.Add(loader.dataAssetPath + "data_monster");
		assets.Add(loader.dataAssetPath + "data_skill");
		assets.Add(loader.dataAssetPath + "data_evolution");
		assets.Add(loader.dataAssetPath + "data_enemy_skill");
		assets.Add(loader.dataAssetPath + "data_leader_skill");
		assets.Add(loader.dataAssetPath + "data_monster_level");
		assets.Add(loader.dataAssetPath + "data_growth");
		assets.Add(loader.dataAssetPath + "data_special_effect");
		assets.Add(loader.dataAssetPath + "data_special_effect_condition");
		assets.Add(loader.dataAssetPath + "data_bgm");
		assets.Add(loader.dataAssetPath + "data_player_rank");

		// OnGameBegin runs while the loaded tables are in DynamicDataTable, and they are unloaded
		// only after it returns.
		var assetDic = new Dictionary<string, UnityEngine.Object>();
		// アセットの取得
		yield return StartCoroutine(loader.Load<TextAsset>(assetDic, package, version, assets));
		// 失敗時はエラー表示
		if (!loader.isDone)
		{
			// On failure the method stops before the tables are loaded or OnGameBegin runs.
			Debug.LogError("datatable load failure");
			resultCode = Result.Download;
			yield break;
		}
		// 動的DataTableのセットアップ
		DynamicDataTable.Load(assetDic);
		// DataTableセットアップ時に必要な処理
		DataTableInitializer.OnGameBegin();
		// 読み込んだDataTableの削除
		DynamicDataTable.Unload();
	}

	IEnumerator SetupMaterialBank()
	{
		if (ResidentModule.Instance.MaterialBank.IsReady)
		{
			yield break;
		}

		// Assetの取得先指定文字列
		var package = GameContext.Instance.MonsterIconPackageFile;
		var version = 0;
		// ローダー作成
		AssetLoader loader = AssetLoader.Create();

		// No failure check follows this load; whatever textures arrive are passed to the material
		// bank.
		var loadResults = new List<Texture2D>();
		// 全てのモンスターアイコンを取得

		yield return StartCoroutine(loader.LoadAll<Texture2D>(loadResults, package, version));
		// MaterialBankのセットアップ
		ResidentModule.Instance.MaterialBank.SetMonsterIconMaterial(loadResults);
	}
}
