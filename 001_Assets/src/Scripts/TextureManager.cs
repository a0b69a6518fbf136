/*
 * Loads background and monster textures into a shared asset cache and releases them by use count.
 * Load first waits out images another caller is loading, then loads only the uncached ones through
 * a fresh AssetLoader while marking them in NowLoading, then caches the results and adds a use for
 * each listed image. Release subtracts a use and unloads the texture only when it is neither
 * loading nor still in use. Instance is set in Start.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TextureManager : MonoBehaviour {
	public enum TextureType {
		BACKGROUND,
		MONSTER
	}
	
	public static TextureManager Instance { get; private set; }
	
	public Material blankMaterial;
	
	private AssetCacheManager cm;
	
	/// <summary>
	/// Finds the object named AssetCacheManager on first use and reuses its component afterwards.
	/// </summary>
	private AssetCacheManager FindCacheManager() {
		if(cm == null){
			cm = GameObject.Find("AssetCacheManager").GetComponent<AssetCacheManager>();
		}
		return cm;
	}
	
	public Texture2D GetTexture(string image) {
		AssetCacheManager cm = FindCacheManager();
		if (!cm.Cache.ContainsKey(image)) {
			Debug.LogError("TextureManager: AssetCacheManager does not contain Texture2D [image=" + image + "]");
			return null;
		}
		return cm.Cache[image] as Texture2D;
	}
	
	public IEnumerator Load(List<string> backgrounds, List<int> monsterIds) {
		
		if (backgrounds != null) {
			// Backgrounds finish loading before monsters start.
			yield return StartCoroutine(Load(TextureType.BACKGROUND, backgrounds));
		}
		
		if (monsterIds != null) {
			yield return StartCoroutine(Load(TextureType.MONSTER, GetMonsterImages(monsterIds)));
		}
	}
	
	public IEnumerator Load(TextureType type, List<string> images) {
		var cacheManager = FindCacheManager();
		
		List<string> imagesToLoad = null;
		
		foreach (var image in images) {
			// 他の画面で非同期処理中
			if (cacheManager.NowLoading.Contains(image)) {
				// Waits until the other load ends, so the cache check below can see its result.
				do {
					yield return null;
				} while (cacheManager.NowLoading.Contains(image));
			}
			
			if (!cacheManager.Cache.ContainsKey(image)) {
				if (imagesToLoad == null) {
					imagesToLoad = new List<string>();
				}
				
				// Duplicates in images are requested only once.
				if (!imagesToLoad.Contains(image)) {
					imagesToLoad.Add(image);
				}
			}
		}
		
		Dictionary<string, Texture2D> textures = null;
		
		if (imagesToLoad != null) {
			var assetLoader = AssetLoader.Create();

			string path;
			if (type == TextureType.BACKGROUND) {
				path = assetLoader.bgAssetPath;
			} else if (type == TextureType.MONSTER) {
				path = assetLoader.monsterAssetPath;
			} else {
				path = string.Empty;
			}
			
			List<string> pathsToLoad = new List<string>(imagesToLoad.Count);
			foreach (var image in imagesToLoad) {
				cacheManager.NowLoading.Add(image);
				// Each file path is the type's asset folder followed by the image name.
				pathsToLoad.Add(path + image);
			}
			
			yield return StartCoroutine(assetLoader.Load<Texture2D>(pathsToLoad));
			textures = assetLoader.Obj as Dictionary<string, Texture2D>;
			
			foreach (var image in imagesToLoad) {
				cacheManager.NowLoading.Remove(image);
			}
		}
		
		foreach (var image in images) {
			if (!cacheManager.Cache.ContainsKey(image)) {
				if (textures != null && textures.ContainsKey(image)) {
					cacheManager.Cache.Add(image, textures[image]);
				} else {
					Debug.LogError("TextureManager was unable to load " + image);
				}
			}
			// Each occurrence in images adds one use, whether or not its texture is now cached.
			cacheManager.AddUsedCount(image);
		}
	}
	
	public void Release(IEnumerable<int> monsterIds) {
		var cacheManager = FindCacheManager();
		var images = GetMonsterImages(monsterIds);
		foreach (var image in images) {
			var texture = cacheManager.Load<Texture2D>(image);
			if (texture != null) {
				Release(texture);
			}
		}
	}
	
	public void Release(SimpleSprite sprite) {
		var texture = sprite.renderer.material.mainTexture;
		// Sprites with no texture keep their material untouched.
		if (texture != null) {
			DestroyImmediate(sprite.renderer.material);
			Release(texture);
			sprite.renderer.material = blankMaterial;
		}
	}
	
	public void Release(Texture texture) {
		// The texture's name serves as the cache key, so it must equal the image name it was
		// loaded under.
		var key = texture.name;
		var cacheManager = FindCacheManager();
		
		cacheManager.SubtractUserCount(key);
		
		// A texture still being loaded or still counted as used stays cached.
		if (cacheManager.NowLoading.Contains(key) || cacheManager.TestUsedCount(key)) {
			return;
		}
		cacheManager.Cache.Remove(key);
		AssetLoader.Create().Unload(texture);
		texture = null;
	}
	
	private void Start() {
		Instance = this;
	}

	private void Update () {
	
	}
	
	private List<string> GetMonsterImages(IEnumerable<int> monsterIds) {
		var images = new List<string>();
		foreach (var id in monsterIds) {
			var data = DataTableUtility.GetMonsterData(id);
			// Ids with no monster data are skipped.
			if (data != null) {
				images.Add(data.image);
			}
		}
		return images;
	}
}
