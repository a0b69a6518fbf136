using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ホーム画面 制御基底クラス
/// </summary>
public class HomeMenuBase : MonoBehaviour
{
	/// <summary>
	/// ロードが完了した数
	/// </summary>
	private int loadStep = 0;

	/// <summary>
	/// ステートマシン
	/// </summary>
	private TinyFsmController fsm;

	/// <summary>
	/// 基底クラス用 ロード対象のシーン
	/// </summary>
	protected List<string> sceneName = new List<string>();

	/// <summary>
	/// 基底クラス用 ロード対象のシーン名から子GUIのGameObject取得元を探し、当階層に配置する用
	/// </summary>
	protected List<string> sceneRootName = new List<string>();

	/// <summary>
	/// モーダルの状態  主に入力キャンセル
	/// </summary>
	public static bool IsBusy{ get; set; }

	/// <summary>
	/// 開始処理
	/// </summary>
	/// <returns>コルーチン</returns>
	private IEnumerator Start()
	{
		// The static flag is reset here so a busy state left by an earlier screen does not block
		// input.
		HomeMenu.IsBusy = false;

		// ステートマシン初期化
		this.fsm = new TinyFsmController(this);
		this.fsm.Add(State.LoadScene, delegate()
		                             	{
											return new SceneLoading();
		                             	});
		this.fsm.Add(State.Idle, delegate()
		                         	{
											return null;
		                         	});
		// ステート設定
		this.fsm.SetActivity(State.LoadScene);
		
		yield break;
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	private void Update()
	{
		if (this.fsm != null)
		{
			this.fsm.Update();
		}
	}

	/// <summary>
	/// ステートマシンのステートID
	/// </summary>
	private static class State
	{
		public const int Idle = 0;
		public const int LoadScene = 1;
	}
	
	/// <summary>
	/// シーンのロード状態ステート
	/// </summary>
	private class SceneLoading : TinyFsmState
	{
		/// <summary>
		/// 読み込みシーンとのタスク
		/// </summary>
		private AsyncOperation async;

		/// <summary>
		/// ステートに入った際の処理
		/// </summary>
		public override void Enter()
		{
			var context = this.Context as HomeMenuBase;
			// On the first entry, ResidentModule is loaded if it is absent, without advancing
			// loadStep. The next entry then loads sceneName[0].
			if (context.loadStep == 0)
			{
				// 常駐モジュールが無ければ先に読み込む
				if (GameObject.Find("ResidentModule") == false)
				{
					this.async = Application.LoadLevelAdditiveAsync("ResidentModule");
					return;
				}
			}
			// Each entry loads one scene and advances loadStep. sceneName needs at least one
			// entry.
			this.async = Application.LoadLevelAdditiveAsync(context.sceneName[context.loadStep]);
			++context.loadStep;
		}
		/// <summary>
		/// 更新処理
		/// </summary>
		/// <param name="deltaTime">前回からの経過時間</param>
		public override void Update(float deltaTime)
		{
			if (this.async.isDone == true)
			{
				var context = this.Context as HomeMenuBase;
				if (context.loadStep < context.sceneName.Count)
				{
					// Re-activating LoadScene enters the state again, which starts the next
					// scene's load.
					this.SetActivity(State.LoadScene);
				}
				else
				{
					// GUI objects are moved only after every scene has finished loading. The
					// subclass callback then runs on the arranged hierarchy.
					context.SetupGUI();
					context.CallbackAfterSetupGUI();
					this.SetActivity(State.Idle);
				}
			}
		}
	}

	/// <summary>
	/// GUI のセットアップ処理を開始する
	/// </summary>
	private void SetupGUI()
	{
		GameObject rootObject = GameObject.Find("GUI");
		if (rootObject != null)
		{
			foreach (string name in this.sceneRootName)
			{
				GameObject rootMenu = GameObject.Find(name);
				rootMenu.transform.parent = rootObject.transform;
			}
		}
	}

	/// <summary>
	/// GUIセットアップ完了後の通知
	/// </summary>
	public virtual void CallbackAfterSetupGUI()
	{
	}
}
