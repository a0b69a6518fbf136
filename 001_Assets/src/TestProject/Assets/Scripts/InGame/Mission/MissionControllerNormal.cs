/*
 * Runs one mission as a per-frame state machine. OnInit registers special rules and gimmicks and
 * enters FadeInWait. Each OnUpdate call then walks through the title, leader skill, round setup,
 * enemy entry and round play, then either boss break and mission complete or game over; both paths
 * end in CleanUp and End, where OnUpdate returns false. Delayed transitions park the machine in
 * WaitNext, and GetMissionState meanwhile reports the interrupted state, so the public queries see
 * the logical phase. Several states hold until MissionGlobal.Attack.SequenceCount is zero.
 */
using UnityEngine;

using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MissionControllerNormal : MissionControllerBase
{
	enum State
	{
		FadeInWait,		// フェードイン完了待ち
		MissionTitle,	// ミッションタイトル表示
		LeaderSkillStart,	// リーダースキル開始
		LeaderSkillWait,	// リーダースキル終了待ち
		RoundInitData,	// ラウンド開始 データ初期化
		RoundShowEnemies,	// ラウンド開始 敵表示
		RoundShowRoundNo,	// ラウンド開始 ラウンド数表示
		RoundShowWarning,	// ラウンド開始 WARNING表示
		EnemyEntry,	// ラウンド開始 敵表示
		RoundStart,	// ラウンド表示
		RoundPlaying,	// ラウンド中
		RoundClear,		// ラウンドクリア
		BossBreak,		// ブレイク演出
		MissionComplete,// ミッションコンプリート演出

		MissionCompleteWait,		// ミッションコンプリート待ち
		GameOver,		// ゲームオーバー演出
		CleanUp,		// 全ギミック終了待ち

		End,			// ミッション終了

		WaitNext,		// 次の状態へ行くまで待つ
		None,			// 初期化状態
	}

	State state = State.None;
	/// <summary>
	/// Seconds left in WaitNext, counted down by Time.deltaTime in OnUpdate; only WaitNext reads
	/// it.
	/// </summary>
	float waitTimer;

	/// <summary>
	/// During a delay, next is the state to enter and prev is the state that began the wait; an
	/// immediate change resets both to None.
	/// </summary>
	State next = State.None;
	State prev = State.None;

	/// <summary>
	/// Read every unpaused frame for the coin counter, so a subclass can show a different total.
	/// </summary>
	protected virtual int CoinsCollected { get { return MissionGlobal.Mission.Result.GoldCoin; } }

	// ボーナス玉
	DropObjectType Gem;

    /// <summary>
    /// ポーズ可能な状態かを取得
    /// </summary>
    /// <returns>ポーズ可能:true、ポーズ不可能 </returns>
    public override bool IsPauseableState()
    {
        if (MissionGlobal.IsEnable==false) {
            return false;
        }

		// GetMissionState returns prev during WaitNext, so pausing stays blocked through the whole
		// 2-second title delay, not just its first frame.
		if (GetMissionState() == State.MissionTitle) {
			return false;
		}

        // No pause once the own team's HP is zero or below.
        if (MissionGlobal.Mission.MyMonsterTeam.GetHP() <= 0) {
            return false;
        }

        return base.IsPauseableState();
    }

	public override void SetPause(bool pause)
	{
		// The stopwatch is paused along with the base pause; its StopTimer value later becomes
		// Result.ElapsedTime.
		MissionGlobal.Stage.GUI2D.StopWatch.PauseTimer(pause);
		base.SetPause(pause);
	}

	/// <summary>
	/// ミッション中か
	/// </summary>
	/// <returns>true:ミッション途中</returns>
	public override bool IsRoundPlaying()
    {
		if (GetMissionState() == State.RoundPlaying) {
			return true;
		}
        return false;
    }

	public override bool IsChangeNextRoundState()
	{
		// True for the states between rounds, including their WaitNext delays, because the check
		// goes through GetMissionState.
		switch (GetMissionState()) {
		case State.RoundInitData:
		case State.RoundShowRoundNo:
		case State.RoundShowWarning:
		case State.EnemyEntry:
		case State.RoundClear:
			return true;
		}

		return false;
	}

	public override bool IsEndPhaseState() {
		// Relies on declaration order: every value after RoundClear counts as end phase, including
		// BossBreak, GameOver, CleanUp and None.
		if (GetMissionState() > State.RoundClear) {
			return true;
		}
		return false;
	}
    
	/// <summary>
	/// ミッションフェーズの初期化
	/// </summary>
	public override void OnInit()
	{
		base.OnInit();

		// Rules and gimmicks are registered before the first OnUpdate runs.
		SetUpSpecialRule();
		SetUpGimmicks();

		MissionGlobal.Stage.GUI2D.StopWatch.SetVisible(true);
		// A zero delay sets FadeInWait directly; the first OnUpdate then schedules a 0.5-second
		// wait before the title.
		ChangeState(0, State.FadeInWait);

		MissionGlobal.Attack.DisableSkillBox = false;

		MissionInitializer.SetupEnemyFullParam();

		// 玉のクリア
		Gem = DropObjectType.None;

		// StartRoundNo is one-based and applied only when it lies in 1..TotalRoundNum. For
		// example, 3 of 5 rounds gives CurrentRoundId 2, while 0 or 6 leaves it unchanged.
		if (MissionGlobal.Mission.MissionInfo.StartRoundNo > 0
			&& MissionGlobal.Mission.MissionInfo.StartRoundNo - 1 < MissionGlobal.Mission.TotalRoundNum) {
			MissionGlobal.Mission.CurrentRoundId = MissionGlobal.Mission.MissionInfo.StartRoundNo - 1;
		}
	}

	/// <summary>
	/// ミッションフェーズの更新
	/// </summary>
	/// <returns>ミッション終了でfalseを返します</returns>
	public override bool OnUpdate()
	{
		// While paused nothing advances: no state case, no per-frame sequence updates, and no
		// WaitNext countdown.
		if (IsPause()) {
			return true;
		}

		switch (state)
		{
		case State.FadeInWait:
			// フェードイン完了待ち
			ChangeState(0.5f, State.MissionTitle);
			break;
		case State.MissionTitle:
            // セットアッパーにフロアを作ってもらいます
            MissionGlobal.Log.Log("CoinSetupper.SetupFloor");
            // The floor is built once, because the case leaves MissionTitle via WaitNext on the
            // same frame.
            MissionGlobal.Stage.Stage3D.CoinSetupper.SetupFloor(
                CoinSetupPattern.PatternCoin,
                MissionGlobal.Mission.MissionInfo.DispositionCoin,
                CoinSetupPattern.PatternSkillBox,
                MissionGlobal.Mission.MissionInfo.DispositionSkillBox,
                true);
			// ミッションタイトル
			MissionGlobal.Log.Log("InformationPanel.ShowTitle");
			MissionGlobal.Stage.GUI2D.InformationPanel.ShowTitle(
				MissionGlobal.Mission.MissionInfo.ViewName, 2.0f);
			// The 2.0-second wait matches the title's display time.
			ChangeState(2.0f, State.LeaderSkillStart);
			break;
		case State.LeaderSkillStart:
			// リーダースキル処理開始
			if (RegistLeaderSkill()) {
				MissionGlobal.Log.Log("State.LeaderSkillStart");
				ChangeState(0, State.LeaderSkillWait);
			} else {
				ChangeState(0, State.RoundInitData);
			}
			break;
		case State.LeaderSkillWait:
			if (MissionGlobal.LeaderSkill.IsStartAll) {
				ChangeState(0, State.RoundInitData);
			}
			break;
		case State.RoundInitData:
			// ラウンド開始
			MissionGlobal.Log.Log("State.RoundInitData");
			// Runs only for round index 0: once on a normal start, again after
			// ForceToMissionRestart, and never when StartRoundNo began the mission later.
			if (MissionGlobal.Mission.CurrentRoundId == 0)
			{
				MissionGlobal.Auditor.OnBeforeGameStart();
			}
			MissionGlobal.Stage.GUI2D.LockOnEnemy(null);
			MissionGlobal.Stage.GUI2D.RoundNumber.SetRoundNumber(MissionGlobal.Mission.CurrentRoundId + 1, MissionGlobal.Mission.TotalRoundNum);
			// Only the final round gets the 2-second warning before enemy entry.
			if (MissionGlobal.Mission.IsFinalRound()) {
				ChangeState(0, State.RoundShowWarning);
			} else {
				ChangeState(0, State.EnemyEntry);
			}
			break;
		case State.RoundShowWarning:
			// 最終ラウンドWARNING表示
			MissionGlobal.Log.Log("State.RoundShowWarning");
			MissionGlobal.Stage.BGM.StopBGM();
			MissionGlobal.Stage.SE.Play(13);
			MissionGlobal.Stage.GUI2D.InformationPanel.ShowWarning(true);
			ChangeState(2.0f, State.EnemyEntry);
			break;
		case State.EnemyEntry:
            // 敵 登場
            MissionGlobal.Log.Log("State.EnemyEntry");
            MissionInitializer.ShowEnemies(MissionGlobal.Mission.IsFinalRound(), true);
            // The enemy extension GUI stays hidden for the 1-second wait and is shown again in
            // RoundShowRoundNo.
            MissionGlobal.Stage.GUI2D.SetVisibleEnemyExtentionGUI(false);

			// 1秒待って敵ステータス
			ChangeState(1.0f, State.RoundShowRoundNo);
			break;
		case State.RoundShowRoundNo:
            // 敵ステータス上げなどしながら敵が上がるのを待つ
			MissionGlobal.Log.Log("State.RoundShowRoundNo");
			MissionGlobal.Stage.GUI2D.SetVisibleEnemyExtentionGUI(true);

			// ラウンド数表示
			if (MissionGlobal.Mission.IsFinalRound()) {
				MissionGlobal.Stage.GUI2D.InformationPanel.ShowFinalRound();
				MissionGlobal.Stage.BGM.ChangeBGM(MissionGlobal.Mission.MissionInfo.BgmIDBoss);
			} else {
				MissionGlobal.Stage.GUI2D.InformationPanel.ShowRound(MissionGlobal.Mission.CurrentRoundId + 1, MissionGlobal.Mission.TotalRoundNum);
			}
			// Listeners get OnRoundInit one second before OnRoundStart.
			MissionMessageProxy.SendToAll(MissionMessage.OnRoundInit, null);
			ChangeState(1.0f, State.RoundStart);

			break;
		case State.RoundStart:
			// ラウンド開始
			MissionGlobal.Log.Log("State.RoundStart");
			MissionGlobal.Stage.GUI2D.StopWatch.StartTimer();
			// The drop pool is unpaused here and paused again only in CleanUp.
			MissionGlobal.Stage.Stage3D.DropObjectPool.SetPause(false, false);
			MissionGlobal.Stage.GUI2D.InformationPanel.ShowFight();
			MissionMessageProxy.SendToAll(MissionMessage.OnRoundStart, null);
			ChangeState(0, State.RoundPlaying);
			break;
		case State.RoundPlaying:
			// ラウンド中
			DropBounusGem(true);

            // エネミー用ゲージ表示制御
			MissionGlobal.Stage.GUI2D.CheckEnableLockOn();

			// チャンスアイテム出現チェック
			CheckChanceBox();

			// When the current enemies reach zero HP, OnRoundEnd is sent and RoundClear follows.
			// Otherwise the own team is checked; the PvP override turns a death there into
			// ForceToGameOver.
			if (CheckDeadEnemiesAndSelectGem())
			{
				MissionMessageProxy.SendToAll(MissionMessage.OnRoundEnd, null);
				ChangeState(0, State.RoundClear);
			}
			else
			{
				CheckDeadMyMonsters(true);
			}
			break;

		case State.RoundClear:
			// Stored one-based and rewritten on every frame this state is held; for example,
			// CurrentRoundId 2 records 3.
			MissionGlobal.Mission.Result.ClearRoundNo = MissionGlobal.Mission.CurrentRoundId + 1;
			if (MissionGlobal.Mission.IsFinalRound()) {
				ChangeState(0, State.BossBreak);
			} else {
				// ラウンド終了演出中止
				if (MissionGlobal.Attack.SequenceCount > 0) {
					// A non-final round stays in RoundClear, re-running this case each frame,
					// until attack sequences finish. The final round waits in MissionComplete
					// instead.
					break;
				}
				// ラウンド全滅 次のラウンドへ
				MissionGlobal.Log.Log("State.RoundClear");
				MissionGlobal.Stage.GUI2D.CleanUpEnemies();
				MissionGlobal.Mission.CurrentRoundId++;
				// The next round's setup follows a 0.5-second pause after the index increment.
				ChangeState(0.5f, State.RoundInitData);
			}
			break;
		case State.BossBreak:
			// ボスブレイク演出
			MissionGlobal.Log.Log("State.BossBreak");
			MissionGlobal.Stage.BGM.StopBGM();
			MissionGlobal.Stage.SE.Play(10);
			MissionGlobal.Stage.Stage3D.SideGuardLeft.SetForceTop(true);
			MissionGlobal.Stage.Stage3D.SideGuardRight.SetForceTop(true);
			MissionGlobal.Stage.Stage3D.DropObjectPool.Scatter.ExplodeQueues(30);
			ChangeState(1.5f, State.MissionComplete);
			break;
		case State.MissionComplete:
			// A gem still held is dropped without the dozer checks; Gem is then cleared, so later
			// waiting frames do nothing here.
			DropBounusGem(false);
			// StopTimer is called on every frame this state waits, and the last value is kept.
			MissionGlobal.Mission.Result.ElapsedTime = MissionGlobal.Stage.GUI2D.StopWatch.StopTimer();
			// 途中演出が終了するまで待つ
			if (MissionGlobal.Attack.SequenceCount > 0) {
				break;
			}
			// ミッションコンプリート演出
			MissionGlobal.Log.Log("State.MissionComplete");
			MissionGlobal.Skill.ForceCancel();
			MissionGlobal.Mission.Result.MissionAccomplished = true;
			MissionGlobal.Stage.BGM.ChangeBGM(1001);
			MissionGlobal.Stage.GUI2D.InformationPanel.ShowMissionComplete();
			MissionGlobal.Stage.GUI2D.LockOnEnemy(null);
			// 250段までの整列のみなので、そこから先にコインが並んでいたら詰む
			MissionGlobal.Stage.Stage3D.Dozer.SetLastAllRangePush();
			// The 10-second wait can end early; see WaitNext.
			ChangeState(10.0f, State.MissionCompleteWait);
			break;

		case State.MissionCompleteWait:
			// This state only hands over to CleanUp with no delay.
			ChangeState(0, State.CleanUp);
			break;

		case State.GameOver:
			// In this class GameOver is entered only through ForceToGameOver.
			MissionGlobal.Log.Log("State.GameOver");
			// ギミックの解除
			MissionMessageProxy.SendToAll(MissionMessage.OnRoundEnd, null);
 
			MissionGlobal.Mission.Result.ElapsedTime = MissionGlobal.Stage.GUI2D.StopWatch.StopTimer();
			MissionGlobal.Mission.Result.MissionAccomplished = false;
			ChangeState(0.3f, State.CleanUp);
			break;

		case State.CleanUp:
			// 同時に落ちてくるコインがたまっていたら待つ
			if (MissionGlobal.Attack.SequenceCount > 0) {
				// CleanUp holds until attack sequences finish and the scatter queue is empty. Its
				// body then runs once, because it moves to End.
				break;
			}
			// 流れるのが終わるまで待つ
			if (!MissionGlobal.Stage.Stage3D.DropObjectPool.Scatter.Empty()) {
				break;
			}

			MissionGlobal.Log.Log("State.CleanUp");
			// called once when ended
			MissionGlobal.Stage.Stage3D.DropObjectPool.SetPause(true, true);
			MissionGlobal.Stage.Stage3D.Dozer.SetPause(true);

			MissionGlobal.Mission.Result.LeftoverPurpleCoin = MissionGlobal.Stage.Stage3D.DropObjectPool.GetStageObjectNum(DropObjectType.CoinPurple);
			MissionMessageProxy.SendToAll(MissionMessage.OnCleanUp, null);

            // Pairs with OnBeforeGameStart from the first round's setup.
            MissionGlobal.Auditor.OnGameEnd();
			ChangeState(0, State.End);
			break;


		case State.End:
			// Returns before the per-frame updates below, ending the phase.
			return false;


        case State.WaitNext:
		    // ボスブレイク演出でゲートを通過できていない玉がたまっていたら強制的に退場
	        if (next == State.MissionCompleteWait
	            && MissionGlobal.Stage.Stage3D.DropObjectPool.GetActiveDropObjectNum() <= 0
                && MissionGlobal.Stage.GUI2D.JewelGetController.IsEmptyAnimation())
	        {
	            // Zeroing the timer lets the countdown below fire this frame. This happens only
	            // while waiting for MissionCompleteWait, once no drop objects are active and the
	            // jewel animation is empty.
	            waitTimer = 0;
	        }

			// For example, after ChangeState(2.0f, X) this fires after about 2 seconds of unpaused
			// frames and switches to X with no delay, which clears next and prev.
			if (( waitTimer -= Time.deltaTime ) < 0) {
				ChangeState(0, next);
            }
		    break;

        case State.None:
		default:
		    break;
        }

		// Runs for every state, including WaitNext, except End. That also covers the frame on
		// which CleanUp switched to End.
		if (state != State.End) {
			MissionGlobal.Stage.Stage3D.DropObjectPool.UpdateSequence();
			MissionGlobal.Attack.UpdateSequece();
			MissionGlobal.Skill.UpdateSequece();
			MissionGlobal.LeaderSkill.UpdateSequece();
			MissionGlobal.Stage.GUI2D.GoldCoinCounter.SetCounterText(CoinsCollected);

			MissionMessageProxy.SendToAll(MissionMessage.OnUpdate, null);
            MissionGlobal.Auditor.OnUpdate();
		}

		return true;
	}

	/// <summary>
	/// ミッションの情報と状態を変更
	/// </summary>
	void ChangeState(float sleep, State nextState)
	{
		// With no delay the new state's case runs on the next OnUpdate call, because the switch
		// has already finished this frame.
		if( sleep <= 0 ) {
			state = nextState;
			next = State.None;
			prev = State.None;
		} else {
			prev = state;
			next = nextState;
			state = State.WaitNext;
		}
		waitTimer = sleep;
	}

	State GetMissionState()
	{
		// Public queries see the state that started a delay rather than WaitNext.
		if (state == State.WaitNext) {
			return prev;
		}
		return state;
	}

	/// <summary>
	/// ゲームオーバー演出を開始する
	/// </summary>
	public override void ForceToGameOver()
	{
		// Unpausing first matters: OnUpdate returns early while paused, so GameOver would
		// otherwise never run.
		if (IsPause()) {
			MissionGlobal.Main.PauseGame(false);
		}

		ChangeState(0, State.GameOver);
	}

	/// <summary>
	/// ファイナルラウンドまで移動
	/// </summary>
	public override void ForceToFinalRound()
	{
		// RoundClear increments the index before starting the next round; for example, with 5
		// rounds, 3 becomes 4, the last index.
		MissionGlobal.Mission.CurrentRoundId = MissionGlobal.Mission.TotalRoundNum - 2;	//最終ラウンドの前で
		ChangeState(0, State.RoundClear);	//ラウンドをクリアして最終ラウンドに
	}

	/// <summary>
	/// ミッションクリアまで移動
	/// </summary>
	public override void ForceToMissionClear()
	{
		// Setting the last index makes RoundClear take the final-round path to BossBreak.
		MissionGlobal.Mission.CurrentRoundId = MissionGlobal.Mission.TotalRoundNum - 1;	//最終ラウンド
		ChangeState(0, State.RoundClear);	//ラウンドをクリアして終了
	}

	/// <summary>
	/// ミッションを最初からやり直す
	/// </summary>
	public override void ForceToMissionRestart()
	{
		// ラウンドを最初から
		MissionGlobal.Mission.CurrentRoundId = 0;
		// チャンスボックスフラグをもとにもどす
		MissionGlobal.Mission.DroppedChanceBox = false;
		// 残弾もとにもどす
		MissionGlobal.Mission.MyMonsterTeam.FullHP();
		MissionGlobal.Mission.MyMonsterTeam.ClearSkillNum();
		// モンスターのHPをもとにもどす
		MissionGlobal.Mission.MyMonsterTeam.FullAtackTurn();

		MissionGlobal.Stage.GUI2D.CleanUpEnemies();

		// 敵のHPをもとにもどす
		List<EnemyTeamInfo> enemyList = MissionGlobal.Mission.EnemyList;
		// Every enemy team in EnemyList is restored, not only the current round's.
		for (int i=0; i< enemyList.Count; i++) {
			enemyList[i].FullHP();
			enemyList[i].FullAtackTurn();
		}

		// Index 0 makes RoundInitData call Auditor.OnBeforeGameStart again. That case runs on the
		// next OnUpdate, after the floor below has been rebuilt.
		ChangeState(0, State.RoundInitData);  // ひとつ目の前へ戻って状態を切り替え

		// 流れ出したコインを一旦掃除
		MissionGlobal.Stage.Stage3D.DropObjectPool.ReleaseAllObject();
		// フロアをまた作る
		MissionGlobal.Stage.Stage3D.CoinSetupper.SetupFloor(
			CoinSetupPattern.PatternCoin,
			MissionGlobal.Mission.MissionInfo.DispositionCoin,
			CoinSetupPattern.PatternSkillBox,
			MissionGlobal.Mission.MissionInfo.DispositionSkillBox,
			true);
	}

	// --------------------------------------------------------------------

	protected virtual bool CheckDeadEnemiesAndSelectGem() 
	{
		// A gem left over from an earlier round is dropped before a new one is chosen, so at most
		// one gem is pending. IsRareGem above 0 gives SphereRed; otherwise SphereBlue.
		if (MissionGlobal.Mission.CurrentEnemies.GetHP() <= 0) {
			// 倒して、前回までに落とせなかった玉があれば箱に落とす
			if (Gem != DropObjectType.None) {
				DropBounusGem(false);
			}

			//  玉を決定
			Gem = DropObjectType.SphereBlue;
			if (MissionGlobal.Mission.CurrentRound.IsRareGem > 0) {
				Gem = DropObjectType.SphereRed;
			}

			return true;
		}
		return false;
	}

	/// <summary>
	/// ボーナス玉を落とす
	/// </summary>
	protected void DropBounusGem(bool onDozerFront) 
	{
		// Nothing is pending, so no drop and no message.
		if (Gem == DropObjectType.None) {
			return;
		}
		if (onDozerFront) {
			// While playing, the gem drops only when the dozer moves forward at ratio 0.4 or more
			// and the stage is not shaking. At ratio 0.3, for example, Gem stays set and the check
			// repeats next frame.
			if (!MissionGlobal.Stage.Stage3D.Dozer.MoveFront || MissionGlobal.Stage.Stage3D.Dozer.MovePositionRatio < 0.4f) {
				return;
			}
			if (MissionGlobal.Stage.Stage3D.StageController.IsShaking()) {
				return;
			}
		}
		Vector3 jewelPosition = MissionGlobal.Stage.Stage3D.DropObjectPool.GetDropJewelPosition();
		MissionGlobal.Stage.Stage3D.DropObjectPool.DropObject(Gem, jewelPosition, false, "Gem");
		// Clearing Gem makes each gem drop once and sends OnRoundDropBonusGem once.
		Gem = DropObjectType.None;

		MissionMessageProxy.SendToAll(MissionMessage.OnRoundDropBonusGem, null);
	}

    private void SetUpSpecialRule()
    {
        List<MessageSpecialEffectInfo> rules = MissionGlobal.Mission.MissionInfo.SpecialRules;
        // A null rule list is skipped. Each entry becomes a rule through SpecialRuleFactory and is
        // registered in list order.
        if (rules!=null) {
            for (int i = 0; i < rules.Count; i++) {
                MessageSpecialEffectInfo mes = rules[i];
                MissionGlobal.SpecialRule.RegistRule(
                    SpecialRuleFactory.Create(
                        mes.ConditionType, mes.ConditionValue, mes.EffectType, mes.EffectValue));
            }
        }
    }

	protected virtual void SetUpGimmicks()
	{
		List<MessageGimmickInfo> gimmicks = MissionGlobal.Mission.MissionInfo.Gimmicks;
		if (gimmicks == null) {
			return;
		}

		for (int i = 0; i < gimmicks.Count; i++) {
			AbstractGimmick gm = GimmickFactory.Create(gimmicks[i]);
			// Entries for which GimmickFactory returns null are skipped.
			if (gm!=null) {
				MissionGlobal.Gimmick.RegistGimmick(gm);
			}
		}
	}
}
