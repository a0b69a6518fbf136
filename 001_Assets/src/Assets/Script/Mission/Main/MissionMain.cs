/*
 * Drives the mission scene. Awake creates the mission log and registers this object for
 * back-button handling. Start builds every subsystem into MissionGlobal and loads the GUI and
 * stage scenes additively. Update then runs a state machine that moves, in order, through
 * WaitForLoadLevel, Preloading, Initialize, Play, SendLog, SendLogWait, Finalize and End, and
 * finally hands over to a result scene. Exceptions thrown during start-up are only logged.
 * Exceptions thrown during an update are logged and sent to the server once.
 */
using UnityEngine;
using System;

public class MissionMain : MonoBehaviour, BackButtonHandler
{
	/// <summary>
	/// StartとUpdateを分ける
	/// </summary>
	void Awake()
	{
		// The log is created in Awake so it exists before any Start or Update, and before any
		// other code writes to it.
		MissionGlobal.Log = new MissionLog();
		MissionGlobal.Log.Log("Mission Error Log.");

		// Registration is paired with PopHandler in OnDestroy, so back presses reach OnBackButton
		// only while this object exists.
		ResidentModule.Instance.PushHandler(this);
	}

	void OnDestroy()
	{
		ResidentModule.Instance.PopHandler(this);
	}

	void Start()
	{
		MissionGlobal.Log.Log("MissionMain Start()");

		try
		{
			ProcStart();
		}
		catch (Exception e)
		{
			MissionGlobal.Log.Exception(e);
		}
	}

	void Update()
	{
		try
		{
			ProcUpdate();
		}
		catch (Exception e)
		{
			// EndSend becomes true on the first send, so only the first update exception is
			// recorded and sent; later ones are swallowed without being logged.
			if (!MissionGlobal.Log.EndSend)
			{
				MissionGlobal.Log.Exception(e);
				MissionGlobal.Log.SendToServer();
			}
		}
	}

	void ProcStart()
	{
		DebugStopWatch.watch.StartWatch("Mission Initialize");

		DebugStopWatch.watch.StartWatch("Mission System.GC.Collect");
		System.GC.Collect();
		DebugStopWatch.watch.StopWatch("Mission System.GC.Collect");

		DebugStopWatch.watch.StartWatch("Mission Components New");

		// The sound-effect cache built here is released again in the Finalize state.
		SeHandler.Instance.CreateCache();

		MissionGlobal.Main       = this;
		MissionGlobal.Mission    =
			GameObject.Find("CurrentMissionData").GetComponent<CurrentMissionData>();
		MissionGlobal.Stage      = new StageComponents();

		// The tutorial checks come first and test the tutorial step. If the tutorial is on but the
		// step matches none of the three battle steps, selection falls through to the raid, PvP
		// and normal checks. Raid wins over PvP when both flags are set.
		if (MissionGlobal.Mission.IsTutorialOn &&MissionGlobal.Mission.TutorialSeqInfo.Step == (int)TutorialManager.Type.BatteProc)
		{
			MissionGlobal.Controller = new MissionControllerTutorial();
			MissionGlobal.Log.Log("new MissionControllerTutorial()");
		}
		else if (MissionGlobal.Mission.IsTutorialOn &&MissionGlobal.Mission.TutorialSeqInfo.Step == (int)TutorialManager.Type.BossBatteProc)
		{
			MissionGlobal.Controller = new MissionControllerTutorialBoss();
			MissionGlobal.Log.Log("new MissionControllerTutorialBoss()");
		}
		else if (MissionGlobal.Mission.IsTutorialOn &&MissionGlobal.Mission.TutorialSeqInfo.Step == (int)TutorialManager.Type.SkillBatteProc)
		{
			MissionGlobal.Controller = new MissionControllerTutorialSkill();
			MissionGlobal.Log.Log("new MissionControllerTutorialSkill()");
		}
		else
		{
			if (MissionGlobal.Mission.MissionInfo.IsRaidEvent)
			{
				MissionGlobal.Controller = new MissionControllerRaid();
				MissionGlobal.Log.Log("new MissionControllerRaid()");
			}
			else if (MissionGlobal.Mission.MissionInfo.IsPvpEvent)
			{
				MissionGlobal.Controller = new MissionControllerPvp();
				MissionGlobal.Log.Log("new MissionControllerPvp()");
			}
			else
			{
				MissionGlobal.Controller = new MissionControllerNormal();
				MissionGlobal.Log.Log("new MissionControllerNormal()");
			}
		}
		MissionGlobal.Skill      = new SkillManager();
		MissionGlobal.LeaderSkill      = new LeaderSkillManager();
		MissionGlobal.Attack     = new AttackController();
		MissionGlobal.EnemySkill = new EnemySkillManager();
		MissionGlobal.Gimmick    = new GimmickManager();
		MissionGlobal.Auditor    = new MissionAuditor();
		MissionGlobal.SpecialRule       = new SpecialRuleManager();
		MissionGlobal.Analyzer   = new MissionAnalyzer();
		// Analyze runs only after all the other subsystems and MissionGlobal.Mission have been
		// assigned.
		MissionGlobal.Analyzer.Analyze();
		DebugStopWatch.watch.StopWatch("Mission Components New");

		DebugStopWatch.watch.StartWatch("Mission LoadLevelAdditive");

		// レベルをそれぞれロード
		MissionGlobal.Log.Log("Application.LoadLevelAdditive(MissionGUI)");
		// Both scenes are requested here, and the WaitForLoadLevel state polls
		// Application.isLoadingLevel until they are done.
		SceneLoader.Instance.LoadLevelAdditive("MissionGUI");

		MissionGlobal.Log.Log("Application.LoadLevelAdditive(MissionStage)");
		SceneLoader.Instance.LoadLevelAdditive("MissionStage");

		MissionGlobal.MissionState = MissionGlobal.State.WaitForLoadLevel;

		// アセットキャッシュマネージャを生成
		GameObjectUtility.CreateWithComponent<AssetCacheManager>(base.gameObject);
		
		AnalyticsManager.MissionStarted(MissionGlobal.Mission);
	}

	/// <summary>
	/// フレームワークのレベルロードが完了したか
	/// </summary>
	void ProcUpdate()
	{
		switch (MissionGlobal.MissionState)
		{
		case MissionGlobal.State.WaitForLoadLevel:
			if (!Application.isLoadingLevel)
			{
				DebugStopWatch.watch.StopWatch("Mission LoadLevelAdditive");
				
				// The state moves to Preloading before the loader is created, so later frames do
				// not create a second loader. Only the loader's callback moves the state on to
				// Initialize.
				MissionGlobal.MissionState = MissionGlobal.State.Preloading;
				
				// プレロードを開始
				MissionAssetLoader loader = GameObjectUtility.CreateWithComponent<MissionAssetLoader>(base.gameObject);
				loader.Callback += () => {
					
					MissionGlobal.MissionState = MissionGlobal.State.Initialize;
				};
			}
			break;

		case MissionGlobal.State.Preloading:
			
			// 何もしない
			break;
			
		case MissionGlobal.State.Initialize:
			MissionGlobal.Log.Log("ProcUpdate Initialize");

			DebugStopWatch.watch.StartWatch("Mission Components Init");
			// Initialize runs for one frame only. The stage is set up first, then the controller,
			// then the skills, and only after that is the scene revealed and play started.
			MissionGlobal.Stage     .OnUnityUpdateAfterLoadLevel();
			MissionGlobal.Controller.OnInit();
			MissionGlobal.Skill     .InitSkill();
			DebugStopWatch.watch.StopWatch("Mission Components Init");

			// ScreenLoader側の「読み込み画面を隠しシーンを見せる」処理を実行
			DebugStopWatch.watch.StartWatch("Mission SceneLoader.Instance.RequestActiveLevel");
			SceneLoader.Instance.RequestActiveLevel();
			DebugStopWatch.watch.StopWatch("Mission SceneLoader.Instance.RequestActiveLevel");

			MissionGlobal.MissionState = MissionGlobal.State.Play;

			DebugStopWatch.watch.StopWatch("Mission Initialize");
			DebugStopWatch.watch.StopWatch("Mission Load TotalTime");

			MissionGlobal.Log.Log("ProcUpdate Play");
			break;

		case MissionGlobal.State.Play:          // 動作中
			// The controller returns false when the mission is over, and that begins shutdown.
			if (!MissionGlobal.Controller.OnUpdate())
			{
				MissionGlobal.MissionState = MissionGlobal.State.SendLog;
			}
			break;

		case MissionGlobal.State.SendLog:       // ログ送信要求が在るか
			// A log is sent only when an error or exception has been recorded and nothing has been
			// sent yet; otherwise shutdown goes straight to Finalize.
			if (MissionGlobal.Log.NeedSend && !MissionGlobal.Log.EndSend)
			{
				MissionGlobal.Log.SendToServer();
				MissionGlobal.MissionState = MissionGlobal.State.SendLogWait;
			}
			else
			{
				MissionGlobal.MissionState = MissionGlobal.State.Finalize;
			}
			break;

		case MissionGlobal.State.SendLogWait:   // ログ送信終了待ち
			// The state waits here until the response callback set in SendToServer clears NowSend.
			if (!MissionGlobal.Log.NowSend)
			{
				MissionGlobal.MissionState = MissionGlobal.State.Finalize;
			}
			break;

		case MissionGlobal.State.Finalize:      // シーン破棄(もう此処では何も出来ない)
							
			MissionGlobal.Controller.OnFinalize();
			SeHandler.Instance.ClearCache();

			// 再生していたオーディオを破棄
			MissionGlobal.Stage.BGM.DestroyAudioFile(MissionGlobal.Mission.MissionInfo.BgmID);
			MissionGlobal.Stage.BGM.DestroyAudioFile(MissionGlobal.Mission.MissionInfo.BgmIDBoss);

			AnalyticsManager.MissionEnded();

			// シーンを移動
			if (MissionGlobal.Mission.IsTutorialOn)
			{ 
				// The tutorial result scene takes precedence over raid, raid over PvP, and PvP
				// over the normal result scene, in the same order as the controller choice.
				GotToNextScene("TutorialMissionResultMenu");
			}
			else if (MissionGlobal.Mission.MissionInfo.IsRaidEvent)
			{
				GotToNextScene("MissionRaidResultMenu");
			}
			else if (MissionGlobal.Mission.MissionInfo.IsPvpEvent)
			{
				GotToNextScene("MissionPvpResultMenu");
			}
			else
			{
				GotToNextScene("MissionResultMenu");
			}

			// End has no work in its case, so the update loop idles until the scene is replaced.
			MissionGlobal.MissionState = MissionGlobal.State.End;
			break;

		case MissionGlobal.State.End:           // もう此処には来ない
			break;
		}
	}

	/// <summary>
	/// 次のシーンへ移動する
	/// </summary>
	private void GotToNextScene(string name)
	{
		// All MissionGlobal references are cleared before the next scene is requested. After this
		// call, nothing may use the subsystems; the state field is still writable because it is
		// not cleared.
		MissionGlobal.SetNull();
		SceneLoader.Instance.RequestLoadLevel(name, false, 2, true);

		DebugStopWatch.watch.StartWatch("Mission System.GC.Collect");
		System.GC.Collect();
		DebugStopWatch.watch.StopWatch("Mission System.GC.Collect");
	}

	/// <summary>
	/// ポーズ切り替え
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		// Outside Initialize and Play, and while the game is already paused, nothing happens. This
		// only shows the pause panel and does not call PauseGame.
		if (!MissionGlobal.IsEnable) return;
		if (pause && !MissionGlobal.IsPause)
		{
			MissionGlobal.Stage.GUI2D.PausePanel.ShowPausePanel();
		}
	}

	public void OnBackButton()
	{
		if (Observer.TutorialStatus.IsComplete)
		{
			// Once the tutorial is complete, a back press acts like the application being paused.
			// Before that it only plays a sound effect.
			OnApplicationPause(true);
		}
		else
		{
			SeHandler.Instance.Play(15);
		}
	}

	public void PauseGame(bool pause)
	{
		if (!MissionGlobal.IsEnable) return ;
		// Repeating the current pause state is a no-op, so duplicate requests from several sources
		// do not toggle the game twice.
		lock (MissionGlobal.Controller)
		{
			if (pause == MissionGlobal.IsPause) return;  // 外的要因によるポーズ解除復旧防止

			MissionGlobal.Controller  .SetPause(pause);
			MissionGlobal.Stage.Stage3D.Dozer            .SetPause(pause);
			MissionGlobal.Stage.Stage3D.DropObjectPool   .SetPause(pause, true);
			MissionGlobal.Stage.Stage3D.StageController  .SetPause(pause);
			MissionGlobal.Stage.GUI2D  .InformationPanel .SetPause(pause);
			MissionGlobal.Stage.GUI2D  .ComboCounter     .SetPause(pause);
			MissionGlobal.Stage.GUI2D  .GoldCoinCounter  .IsPause = pause;
			MissionGlobal.Stage.GUI2D  .BlindEraserManager.Pause(pause);

			MissionGlobal.Gimmick.SetPause(pause);

			// IsPause is written last, after every component has received the new state.
			MissionGlobal.IsPause = pause;	
		}
	}		
}
