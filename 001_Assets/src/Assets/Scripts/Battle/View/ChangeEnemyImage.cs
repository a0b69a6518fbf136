/*
 * On tap, loads the texture named in the text field and applies it to every enemy icon. LoadImage
 * runs as a coroutine. It checks the cache first, and on a miss it loads from the monster asset
 * path and caches the result. Then it sets up each enemy panel's icon by file name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChangeEnemyImage : MonoBehaviour {
	public UIButton button;
	public AnimationObject animTest;
	public SpriteText txt;

	private void Start() {
		button.AddInputDelegate(OnInputTestButton);
	}

	public void OnInputTestButton(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			animTest.StartAnimation(AnimationObject.SimpleSmall);

			StartCoroutine(LoadImage(txt.Text));
		}
	}

	private IEnumerator LoadImage(string filename) {

		// キャッシュにモンスター画像が存在するか調べる
		Texture2D tex = MissionGlobal.CacheManager.Load<Texture2D>( filename );

		// キャッシュに存在していない
		if ( tex == null ) {

			// Assetから読み込む
			AssetLoader loader = AssetLoader.Create();
			yield return StartCoroutine( loader.Load<Texture2D>( loader.monsterAssetPath + filename ) );
			// Only a finished load is cached; the icon setup below runs either way and passes the
			// file name, not the texture.
			if ( loader.isDone ) {
				MissionGlobal.CacheManager.Cache.Add( filename, loader.Obj as UnityEngine.Object );
			}
		}

		List<EnemyPanel2D> panels = MissionGlobal.Stage.GUI2D.EnemyPanels;
		
		for(int i = 0; i < panels.Count; i++) {
			panels[i].GetEnemyIcon().SetupImages(filename);
		}
		
		yield break;
	}
}
