/*
 * Opens the tutorial's partner-selection screen. It loads the Tutorial scene additively, waits
 * until loading finishes, applies the player settings for the current step and preloads the
 * partner textures into the asset cache. Only after that does it activate the level. At step 5 it
 * also runs the partner-select sequence and continues the tutorial once that sequence closes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class TutorialPartnerSelectMenu : TutorialMenuBase
{

	private IEnumerator Start()
	{
		SceneLoader.Instance.LoadLevelAdditiveAsync("Tutorial");
		
		// The do-while yields at least one frame before isLoadingLevel is first checked.
		do {
			yield return null;
		} while (Application.isLoadingLevel);
		// parameters
		int step = Observer.TutorialStatus.Step;
		Tutorial.Settings.SetPlayerParameter(step);
		
		yield return StartCoroutine(SetupPartnerMonster());
		SceneLoader.Instance.RequestActiveLevel();
		if (step == 5) {
			yield return StartCoroutine(SeqPartnerSelect());
		}
	}

	private void Update()
	{
	}
	
	private IEnumerator SeqPartnerSelect()
	{			
		bool isBusy = true;
		TutorialSeqBase seq = Tutorial.Instance.CreateSeq(typeof(TutorialSeqPartnerSelect));
		// The lambda captures the local flag, which ends the wait loop below when the sequence
		// closes.
		seq.OnClose += () => { isBusy = false; };
		
		do {
			yield return null;
		} while (isBusy);
		TutorialLoadLevel.Continue(Observer.TutorialStatus.Step);
	}

	private IEnumerator SetupPartnerMonster()
	{
		AssetLoader assetLoader = AssetLoader.Create();
		List<string> relativeAssetPath = new List<string>();
		
		foreach (MonsterInfo monster in Observer.TutorialSettings.PartnerMonsterBefore) {
			relativeAssetPath.Add(assetLoader.monsterAssetPath + monster.ImageFile);
		}
		foreach (MonsterInfo monster in Observer.TutorialSettings.PartnerMonsterAfter) {
			relativeAssetPath.Add(assetLoader.monsterAssetPath + monster.ImageFile);
		}

		AssetCacheManager	cacheManager	= FindObjectOfType(typeof(AssetCacheManager)) as AssetCacheManager;
		// Without a cache manager the coroutine ends having loaded nothing, and Start carries on
		// regardless.
		if (cacheManager == null) {
			yield break;
		}

		// Keyed by package, so each package is loaded once with its own list of paths.
		Dictionary<string, GenericPair<int, List<string>>>	package	= AssetBundleUtility.GetPackageDictionary(assetLoader, relativeAssetPath);		
		Dictionary<string, UnityEngine.Object>				result	= new Dictionary<string, UnityEngine.Object>();
		
		foreach (KeyValuePair<string, GenericPair<int, List<string>>> p in package) {
			// result is shared across packages, so it is cleared before each load. Assets are
			// cached only when the loader reports isDone.
			result.Clear();
			yield return StartCoroutine(assetLoader.Load<Texture2D>(result, p.Key, p.Value.A, p.Value.B));
			if (assetLoader.isDone) {
				foreach (KeyValuePair<string, UnityEngine.Object> r in result) {
					cacheManager.Cache.Add(r.Key, r.Value);
				}
			}
		}
	}

}
