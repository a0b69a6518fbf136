/*
 * Runs a raid boss battle as a per-frame state machine that the mission framework drives through
 * OnInit, then OnUpdate once per frame until it returns false. OnInit checks the raid data and
 * single boss, then queues FadeInWait. Each update runs the case for the current state, and most
 * cases end by calling ChangeState, so every step takes at least one frame. A positive delay parks
 * the machine in WaitNext while GetMissionState keeps reporting the earlier state. Timeout,
 * pause-panel and debug entry points call ChangeState directly to jump into the end or round
 * states.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System.Collections.Generic;

/// <summary>
/// レイドバトルのミッションコントローラです。
/// </summary>
public class MissionControllerRaid : MissionControllerBase
{

	/// <summary>
	/// Read by the switch in OnUpdate. While it is WaitNext, the state that started the wait is
	/// kept in prev and the target in next.
	/// </summary>
	private State			state = State.None;				//!< 現在のステート
	private State			next = State.None;				//!< 次のステート（State.WaitNext状態のとき有効）
	private State			prev = State.None;				//!< 前のステート（State.WaitNext状態のとき有効）
	/// <summary>
	/// Seconds left before WaitNext moves on to next. It counts down by Time.deltaTime and changes
	/// state once it drops below zero.
	/// </summary>
	private float			waitTimer = 0.0f;
	private MissionRaidInfo	raid;							//!< レイド情報
	/// <summary>
	/// Index into raid.RaidDetail.Combos for the combo replay. It is reset to 0 in RaidShowBoss and
	/// goes up by one per RaidChainCombo pass.
	/// </summary>
	private int				raidComboId;					//!< コンボ表示用
	private EnemyMonsterInfo boss;							//!< ボスモンスター情報
	/// <summary>
	/// Coins the boss still holds. RaidOutStockPurpleCoin sets it to zero after dropping them, and
	/// CleanUp adds whatever is left to LeftoverPurpleCoin.
	/// </summary>
	private int				StockPurpleCoin;				//!< レイドボスが持ってるラベルメダルの数



	public MissionControllerRaid()
	{
	}

	/// <summary>
	/// 現在の状態に限りポーズ状態に出来るかどうか
	/// </summary>
	/// <returns>true=ポーズ可能 / false=ポーズ不可能</returns>
	public override bool IsPauseableState()
	{
		// The checks run in order and the first one that fails refuses the pause. Only when all
		// three pass is the base class asked.
		if (MissionGlobal.IsEnable == false) {
			//	ミッションが停止してるときはダメー
			return false;
		}
		if (GetMissionState() == State.MissionTitle) {
			//	ミッションタイトルのときはダメー
			return false;
		}
		if (MissionGlobal.Mission.MyMonsterTeam.GetHP() <= 0) {
			//	ゲームオーバー中はダメー
			return false;
		}
		return base.IsPauseableState();
	}



	/// <summary>
	/// ラウンド中かどうか
	/// </summary>
	/// <returns>ラウンド中=true</returns>
	public override bool IsRoundPlaying()
	{
		if (GetMissionState() == State.RoundPlaying) {
			return true;
		}
		return false;
	}



	/// <summary>
	/// 次のラウンド遷移状態かどうか
	/// </summary>
	/// <returns>true=次ラウンド遷移中です</returns>
	public override bool IsChangeNextRoundState()
	{
		switch (GetMissionState()) {
			case State.RoundInitData:
			case State.RoundShowWarning:
			case State.RoundClear:
				return true;
		}
		return false;
	}



	/// <summary>
	/// ゲーム終了フェーズかどうか？
	/// </summary>
	/// <returns>true=ゲーム終了フェーズ</returns>
	public override bool IsEndPhaseState()
	{
		// This relies on the enum order. Every value declared after RoundClear counts as end
		// phase, BossBreak through None, including the None set while the failed dialog is open.
		if ((int)GetMissionState() > (int)State.RoundClear) {
			return true;
		}
		return false;
	}



	/// <summary>
	/// 追加攻撃倍率（特に無い場合は１）
	/// </summary>
	/// <returns>追加攻撃倍率</returns>
	public  override float AdditionalAttackRatio()
	{
		// AttackRate is a percentage that only raises damage. For example, 150 gives 1.5, while
		// 100 or less gives 1.0. When raid is null, for instance after OnInit failed its cast, the
		// result is 1.0.
		if (raid != null) {
			if (raid.RaidDetail.AttackRate > 100) {
				return (float)(raid.RaidDetail.AttackRate) / 100.0f;
			}
		}
		return 1.0f;
	}



	/// <summary>
	/// 初期化
	/// </summary>
	public override void OnInit()
	{
		MissionGlobal.Log.Log("MissionControllerRaid OnInit()");

		base.OnInit();

		// Each failed check queues GameOver at once and returns before the GUI and boss are set
		// up, so the mission goes straight to GameOver and CleanUp.
		if (MissionGlobal.Mission.MissionInfo == null) {

			//	情報が無いーーーー！
			ChangeState(0.0f, State.GameOver);
			MissionGlobal.Log.Error("RAID ERROR MissionInfo == null");
			return;
		}

		raid = MissionGlobal.Mission.MissionInfo as MissionRaidInfo;
		if (raid == null) {

			//	情報が無いーーーー！
			ChangeState(0.0f, State.GameOver);
			MissionGlobal.Log.Error("RAID ERROR MissionRaidInfo Cast Error.");
			return;
		}

		// A raid needs exactly one enemy team entry. Its monster 0 becomes the boss that every
		// later HP step works on.
		if (MissionGlobal.Mission.CurrentEnemies.Count() != 1) {

			//	情報が無いーーーー！
			ChangeState(0.0f, State.GameOver);
			MissionGlobal.Log.Error(string.Format("RAID ERROR Enemies Num = {0}", MissionGlobal.Mission.CurrentEnemies.Count()));
			return;
		}

		if (MissionGlobal.Mission.CurrentEnemies.Count() == 1) {

			//	ボスモンスターを決める
			boss = MissionGlobal.Mission.CurrentEnemies.GetMonster(0);

		}

		if (boss == null) {

			//	情報が無いーーーー！
			ChangeState(0.0f, State.GameOver);
			MissionGlobal.Log.Error("RAID ERROR boss == null");
			return;
		}


		// The coin counter, timer length and boss minimum HP are set here before any state runs.
		// The countdown itself only starts in RaidStart.
		MissionGlobal.Stage.GUI2D.GoldCoinCounter.SetCoinColor(GoldCoinCounter.CoinColor.Purple);
		MissionGlobal.Stage.GUI2D.CountDownTimer.SetCountDownTime(raid.RaidAttackTypeInfo.TimeLimit);
		MissionGlobal.Stage.GUI2D.CountDownTimer.SetVisible(true);

		//	レイド保持しているラベルメダルの数を保存しておく
		StockPurpleCoin = raid.RaidInfo.StockPurpleCoin;

		//	デフォルトのボスエネミー最低HPを設定する
		boss.SetHPMin(raid.RaidDetail.EnemyMinHealth);

		//	開始
		ChangeState(0.0f, State.FadeInWait);
		MissionGlobal.Attack.DisableSkillBox = false;
	}



	/// <summary>
	/// 更新
	/// </summary>
	/// <returns>継続中はtrue / 終了したらfalseでミッション終了</returns>
	public override bool OnUpdate()
	{
		// Returning early while paused also freezes the WaitNext countdown and the sequence
		// updates after the switch.
		if (IsPause() == true) {
			//	ポーズ中は終了しない
			return true;
		}

		switch(state) {
			case State.FadeInWait:			ChangeState(0.5f, State.MissionTitle);			break;

			case State.MissionTitle:
				{
					//	コイン設置
					MissionGlobal.Log.Log("CoinSetupper.SetupFloor");
					// Lays the starting coins and skill boxes on the floor from the mission's
					// disposition data, once, as the title is shown.
					MissionGlobal.Stage.Stage3D.CoinSetupper.SetupFloor(
						CoinSetupPattern.PatternCoin
						,MissionGlobal.Mission.MissionInfo.DispositionCoin
						,CoinSetupPattern.PatternSkillBox
						,MissionGlobal.Mission.MissionInfo.DispositionSkillBox
						,true
					);

					MissionGlobal.Log.Log("InformationPanel.ShowTitle");
					MissionGlobal.Stage.GUI2D.InformationPanel.ShowTitle( MissionGlobal.Mission.MissionInfo.ViewName, 2.0f);
					MissionGlobal.Log.Log("ChangeState(2.0f, State.LeaderSkillStart)");
					ChangeState(2.0f, State.LeaderSkillStart);

				}
				break;
			case State.LeaderSkillStart:
				{
					MissionGlobal.Log.Log("RegistLeaderSkill()");
					// When no leader skill is registered, the LeaderSkillWait step is skipped.
					// Otherwise that state polls IsStartAll each frame before round setup.
					if (RegistLeaderSkill() == true) {
						MissionGlobal.Log.Log("ChangeState(0, State.LeaderSkillWait)");
						ChangeState(0, State.LeaderSkillWait);
					} else {
						MissionGlobal.Log.Log("ChangeState(0, State.RoundInitData)");
						ChangeState(0, State.RoundInitData);
					}
				}
				break;
			case State.LeaderSkillWait:
				{
					if (MissionGlobal.LeaderSkill.IsStartAll == true) {
						ChangeState(0, State.RoundInitData);
					}
				}
				break;
			case State.RoundInitData:
				{
					MissionGlobal.Auditor.OnBeforeGameStart();

					MissionGlobal.Log.Log("GUI2D.LockOnEnemy(null)");
					MissionGlobal.Stage.GUI2D.LockOnEnemy(null);
					MissionGlobal.Log.Log("RoundNumber.SetRoundNumber");
					// CurrentRoundId starts at 0, so it is shown plus one. For example, id 0 with
					// 3 rounds displays round 1 of 3.
					MissionGlobal.Stage.GUI2D.RoundNumber.SetRoundNumber(MissionGlobal.Mission.CurrentRoundId + 1, MissionGlobal.Mission.TotalRoundNum);
					MissionGlobal.Log.Log("ChangeState(0, State.RoundShowWarning)");
					ChangeState(0, State.RoundShowWarning);
				}
				break;
			case State.RoundShowWarning:
				//	ミッションタイトル
				{
					MissionGlobal.Log.Log("BGM.StopBGM()");							MissionGlobal.Stage.BGM.StopBGM();
					MissionGlobal.Log.Log("SE.Play(SeID.Warning)");					MissionGlobal.Stage.SE.Play(13);

					//	WARNINGを見せる
					MissionGlobal.Log.Log("InformationPanel.ShowWarning2(true)");	MissionGlobal.Stage.GUI2D.InformationPanel.ShowWarning2(true);
					MissionGlobal.Log.Log("ChangeState(3.0f, State.RaidShowBoss)");	ChangeState(3.0f, State.RaidShowBoss);
				}
				break;
			case State.RaidShowBoss:
				//	２
				{
					//	Warning表示をやめる
					MissionGlobal.Log.Log("InformationPanel.ShowWarning2(false)");
					MissionGlobal.Stage.GUI2D.InformationPanel.ShowWarning2(false);
					raidComboId = 0;

					//	コンボHPの推定値を計算
					MissionGlobal.Log.Log("raid.RaidDetail.EnemyCurrentHealth");
					// The boss HP is rebuilt from the current server health plus every combo's
					// attack so the combo replay can subtract them again. For example, 8000 plus
					// combos of 500 and 1500 gives SetHP(10000), and the replay brings it back
					// down toward 8000.
					int raidHP = raid.RaidDetail.EnemyCurrentHealth;
					for (int i = 0; i < raid.RaidDetail.Combos.Count; i++) {
						//	コンボ攻撃をHPに足しちゃう
						MissionGlobal.Log.Log("raidHP += raid.RaidDetail.Combos[i].Attack");
						raidHP += raid.RaidDetail.Combos[i].Attack;
					}

					//	推定値HPを設定
					MissionGlobal.Log.Log("boss.SetHP(raidHP)");
					boss.SetHP(raidHP);

					//	最低HPを設定
					MissionGlobal.Log.Log("raid.RaidDetail.EnemyMinHealth");
					// Both the minimum HP from OnInit and LimitDownHP get EnemyMinHealth.
					// CheckRaidBossEscape compares the team HP against the same value.
					boss.LimitDownHP = raid.RaidDetail.EnemyMinHealth;

					//	敵を出す
					MissionGlobal.Log.Log("MissionInitializer.ShowEnemies(true, true)");
					MissionInitializer.ShowEnemies(true, true);

					//	弱点を秘匿する
					MissionGlobal.Log.Log("MissionGlobal.Stage.GUI2D.SetVisibleEnemyExtentionGUI(false)");
					MissionGlobal.Stage.GUI2D.SetVisibleEnemyExtentionGUI(false);

					//	コンボ
					ChangeState(1.0f, State.RaidChainCombo);
				}
				break;
			case State.RaidChainCombo:
				//	３		コンボ
				{
					MissionGlobal.Log.Log("RaidChainCombo");

					//	弱点を表示
					MissionGlobal.Stage.GUI2D.SetVisibleEnemyExtentionGUI(true);

					//	音楽
					MissionGlobal.Log.Log("BGM.ChangeBGM(MissionGlobal.Mission.MissionInfo.BgmIDBoss)");
					MissionGlobal.Stage.BGM.ChangeBGM(MissionGlobal.Mission.MissionInfo.BgmIDBoss);

					// Each pass shows one combo, subtracts its attack and re-enters this state
					// after 1.3 seconds. With three combos, that is three passes plus a final pass
					// that takes the else branch.
					if (raidComboId < raid.RaidDetail.Combos.Count) {
						//	コンボの情報
						MissionGlobal.Log.Log("MessageRaidComboInfo");
						MessageRaidComboInfo combo = raid.RaidDetail.Combos[raidComboId];

						//	コンボを見せる。
						MissionGlobal.Stage.GUI2D.InformationPanel.ShowComboFrame(combo.ComboCount, string.Empty, combo.Name);

						//	コンボ攻撃分HPを減らしてみる
						boss.MinusHP(combo.Attack);

						//	コンボ
						raidComboId++;
						ChangeState(1.3f, State.RaidChainCombo);

					} else {
						MissionGlobal.Log.Log("MessageRaidComboInfo End");

						//	撃破した割合
						float defeatRate = 100.0f - ((float)boss.GetHP() / (float)boss.GetHPMax()) * 100.0f;

						//	出現条件
						List<DischargeInfo> dischargeInfo = boss.DischargeInfo;
						for (int i = 0; i < dischargeInfo.Count; i++) {
							if (dischargeInfo[i].Ratio <= defeatRate) {
								dischargeInfo[i].Used = true;
							}
						}

						//	掃き終わったら次へ
						ChangeState(0.0f, State.RaidShowStockPurpleCoin);
					}
				}
				break;

			case State.RaidShowStockPurpleCoin:
				//	4		所持ラベルメダルを場に出す
				{
					MissionGlobal.Log.Log("RaidShowStockPurpleCoin");

					// Drops are unpaused here before any stock coins are pushed out or play
					// starts.
					MissionGlobal.Stage.Stage3D.DropObjectPool.SetPause(false, false);

					if (StockPurpleCoin > 0) {

						//	データを表示
						MissionGlobal.Stage.GUI2D.InformationPanel.ShowCommonFrame(
								string.Empty
								,string.Format( StaticMessage.GetMessage("$_RAIDBOSS_STOCK_PURPLE_COIN_NUM"), StockPurpleCoin.ToString() )
								,28
							);

						// When the stock is zero, the message and the coin drop are both skipped
						// and play goes straight to RaidStart.
						ChangeState(1.3f, State.RaidOutStockPurpleCoin);
					} else {
						ChangeState(0.0f, State.RaidStart);
					}
				}
				break;

			case State.RaidOutStockPurpleCoin:
				//	5
				{
					MissionGlobal.Log.Log("RaidOutStockPurpleCoin");

					//	ラベルメダルを保有数分画面に排出する
					int dropNum = StockPurpleCoin;
					StockPurpleCoin = 0;

					for (int i = 0; i < dropNum; i++) {
						// Each coin drops under the first enemy panel, the single boss panel this
						// mode uses.
						EnemyPanel2D enemyPanel = MissionGlobal.Stage.GUI2D.EnemyPanels[0];
						MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget( enemyPanel, enemyPanel.DropCoinPosition, DropObjectType.CoinPurple );
					}

					//	通知
					MissionMessageProxy.SendToAll( MissionMessage.OnRoundInit, null );

					ChangeState(0.0f, State.RaidStart);
				}
				break;

			case State.RaidStart:
				//	6
				{
					MissionGlobal.Log.Log("RaidStart");

					//	制限時間カウントダウン開始
					MissionGlobal.Stage.GUI2D.CountDownTimer.StartCountDown();

					ChangeState(0.0f, State.RoundStart);
				}
				break;
			case State.RoundStart:
				//	START
				{
					MissionGlobal.Log.Log("RoundStart");
					//	計測開始
					if (MissionGlobal.Mission.CurrentRoundId == 0) {
						MissionGlobal.Stage.GUI2D.StopWatch.StartTimer();
					}
					//	Go!
					MissionGlobal.Stage.GUI2D.InformationPanel.ShowFight();

					//	通知
					MissionMessageProxy.SendToAll( MissionMessage.OnRoundStart, null );


					ChangeState(0.0f, State.RoundPlaying);
				}
				break;
			case State.RoundPlaying:
				{
					MissionGlobal.Stage.GUI2D.CheckEnableLockOn();
					// The escape check runs before the defeat check. If the team HP drops to the
					// minimum in a type 1 raid, the result is an escape even if it would also
					// count as defeated. A wiped player team leads to the same escape path without
					// a boss check.
					if (CheckRaidBossEscape()) {
						//	敗北
						MissionMessageProxy.SendToAll( MissionMessage.OnRoundEnd, null );
						ChangeState(0.0f, State.RaidBossEscape);

					} else if (CheckRaidBossDefeated()) {

						//	勝利
						MissionMessageProxy.SendToAll( MissionMessage.OnRoundEnd, null );
						ChangeState(0.0f, State.RoundClear);
					} else if (CheckDeadMyMonsters(false)) {

					// ボスを経由しない敗北
						MissionMessageProxy.SendToAll( MissionMessage.OnRoundEnd, null );
						ChangeState(0.0f, State.RaidBossEscape);
					}
				}
				break;
			case State.RoundClear:
				{
					//----------------------------------------------------------------------------
					// 1 ラウンドごとに呼び出し
					MissionGlobal.Mission.Result.ClearRoundNo = MissionGlobal.Mission.CurrentRoundId + 1;




					// A final round goes straight to BossBreak without waiting for attack
					// sequences. Only the move to a next round waits until SequenceCount reaches
					// zero.
					if (MissionGlobal.Mission.IsFinalRound()) {
						//	ミッションクリア
						ChangeState(0.0f, State.BossBreak);

					} else {

						//	攻撃演出が終わるまで待機
						if (MissionGlobal.Attack.SequenceCount > 0) {
							break;
						}

						//	次のラウンドへ
						MissionGlobal.Log.Log("RoundClear");
						MissionGlobal.Stage.GUI2D.CleanUpEnemies();
						MissionGlobal.Mission.CurrentRoundId++;
						ChangeState(0.5f, State.RoundInitData);
					}
				}
				break;
			case State.BossBreak:
				{
					MissionGlobal.Log.Log("BossBreak");

					//	なにもかも破壊する

					MissionGlobal.Stage.BGM.StopBGM();
					MissionGlobal.Stage.SE.Play(10);
					MissionGlobal.Stage.Stage3D.SideGuardLeft.SetForceTop(true);
					MissionGlobal.Stage.Stage3D.SideGuardRight.SetForceTop(true);

					ChangeState(1.5f, State.MissionComplete);

				}
				break;
			case State.MissionComplete:
				{
					// StopTimer is called again on each frame this state waits, so ElapsedTime
					// holds the value from the frame that finally passes both waits.
					MissionGlobal.Mission.Result.ElapsedTime = MissionGlobal.Stage.GUI2D.StopWatch.StopTimer();

					//	攻撃演出が終わるまで待機
					if (MissionGlobal.Attack.SequenceCount > 0) {
						break;
					}

					//	破壊処理が終わるまで待機
					if (MissionGlobal.Stage.Stage3D.DropObjectPool.Scatter.Empty() == false) {
						break;
					}


					//	ミッションクリア
					MissionGlobal.Log.Log("MissionComplete");
					MissionGlobal.Mission.Result.MissionAccomplished = true;

					MissionGlobal.Stage.BGM.ChangeBGM(1001);
					MissionGlobal.Stage.GUI2D.InformationPanel.ShowMissionComplete();
					MissionGlobal.Stage.GUI2D.LockOnEnemy(null);
					MissionGlobal.Skill.ForceCancel();

					MissionGlobal.Stage.Stage3D.Dozer.SetLastAllRangePush();

					ChangeState(10.0f, State.MissionCompleteWait);

				}
				break;
			case State.MissionCompleteWait:
				{
					ChangeState(0, State.CleanUp);
				}
				break;
			case State.RaidBossEscape:
				{
					//	レイドボスは逃げました。それだけ。

					//	攻撃演出が終わるまで待機
					if (MissionGlobal.Attack.SequenceCount > 0) {
						break;
					}

					MissionGlobal.Log.Log("RaidBossEscape");

					MissionGlobal.Stage.GUI2D.LockOnEnemy(null);
					MissionGlobal.Stage.GUI2D.EnemyPanels[0].GetAnimationIconMove().StartAnimation(AnimationObject.BossEscape);

					// The escape animation gets one second before the dialog opens.
					ChangeState(1, State.RaidFailedDialog);
				}
				break;
			case State.RaidFailedDialog:
				{
					//	おまえは　あらわれる　すいなり　しかし　にげられてしまった……

					MissionGlobal.Log.Log("RaidFailedDialog");

					MissionGlobal.Stage.GUI2D.CleanUpEnemies();

					//	描画系入力を一時停止しておく
					ChangeState( 0, State.None );

					MissionGlobal.Main.PauseGame( true );


					// The failure message depends on the team's HP: zero or less selects the HP0
					// text, anything else the plain failed text.
					if (MissionGlobal.Mission.MyMonsterTeam.GetHP() <= 0) {//Failed since slip damage
						ModalDialog.Small.Open( new ModalDialog.ResponseParameter( StaticMessage.GetMessage("$_RAIDBOSS_FAILED_HP0"), OnCloseFailedDialog ) );
					} else {
						ModalDialog.Small.Open( new ModalDialog.ResponseParameter( StaticMessage.GetMessage("$_RAIDBOSS_FAILED"), OnCloseFailedDialog ) );
					}
				}
				break;
			case State.GameOver:
				{
					MissionGlobal.Log.Log("GameOver");

					MissionMessageProxy.SendToAll( MissionMessage.OnRoundEnd, null );

					//	計測結果
					MissionGlobal.Mission.Result.ElapsedTime = MissionGlobal.Stage.GUI2D.StopWatch.StopTimer();
					MissionGlobal.Mission.Result.MissionAccomplished = false;

					// GameOver always ends in CleanUp after 0.3 seconds, whether it came from an
					// OnInit error, the failed dialog or ForceToGameOver.
					ChangeState(0.3f, State.CleanUp);
				}
				break;
			case State.CleanUp:
				{
					//	攻撃演出が終わるまで待機
					if (MissionGlobal.Attack.SequenceCount > 0) {
						break;
					}
					//	破壊処理が終わるまで待機
					if (MissionGlobal.Stage.Stage3D.DropObjectPool.Scatter.Empty() == false) {
						break;
					}

					MissionGlobal.Log.Log("CleanUp");

					//	# 後始末

					//	撒き散りを止める 溜まってるメダルは出す
					MissionGlobal.Stage.Stage3D.DropObjectPool.SetPause(true, true);
					MissionGlobal.Stage.Stage3D.Dozer.SetPause(true);

					//	ゲーム終盤に残ってたラベルメダルを記録しておく
					MissionGlobal.Mission.Result.LeftoverPurpleCoin = MissionGlobal.Stage.Stage3D.DropObjectPool.GetStageObjectNum(DropObjectType.CoinPurple);
					MissionGlobal.Mission.Result.LeftoverPurpleCoin += StockPurpleCoin;									//	所持しているラベルメダル
					MissionGlobal.Mission.Result.LeftoverPurpleCoin += MissionGlobal.Stage.Stage3D.DropObjectPool.Scatter.GetStockNumByType(DropObjectType.CoinPurple);	//	飛び散ったラベルメダル

					//	# 演出が全部終わった時点で通知
					MissionMessageProxy.SendToAll( MissionMessage.OnCleanUp, null );

					//	解析
					MissionGlobal.Auditor.OnGameEnd();

					ChangeState(0.0f, State.End);
				}
				break;
			// This is the only path that returns false. CleanUp sets End without a delay, so the
			// next update ends the mission.
			case State.End:
				{
					return false;
				}

			case State.WaitNext:
				{
					//	ミッションコンプリート待ちで演出が全て終わっていれば待ち時間を打ち切る
					if ( next == State.MissionCompleteWait
					  && MissionGlobal.Stage.Stage3D.DropObjectPool.GetActiveDropObjectNum() <= 0
					  && MissionGlobal.Stage.GUI2D.JewelGetController.IsEmptyAnimation() )
					{
						waitTimer = 0;
					}

					// The decrement and test are combined in one expression. For example, a 0.5
					// second wait at about 60 frames per second moves on after roughly 30 frames.
					if ((waitTimer -= Time.deltaTime) < 0) {
						ChangeState(0, next);
					}
				}
				break;
		}

		// Attack, skill and leader skill sequences, the drop pool and the purple coin counter are
		// advanced on every non-End frame, including WaitNext and None frames.
		if (state != State.End) {
			//---------------------------------------------------
			//	演出・片付け
			MissionGlobal.Stage.Stage3D.DropObjectPool.UpdateSequence();
			MissionGlobal.Attack.UpdateSequece();
			MissionGlobal.Skill.UpdateSequece();
			MissionGlobal.LeaderSkill.UpdateSequece();


			MissionGlobal.Stage.GUI2D.GoldCoinCounter.SetCounterText(MissionGlobal.Mission.Result.PurpleCoin);

			MissionMessageProxy.SendToAll( MissionMessage.OnUpdate, null );

			//	解析
			MissionGlobal.Auditor.OnUpdate();

		}
		//	終了しないので true
		return true;
	}



	/// <summary>
	/// Callback from the failed-raid dialog. The game was paused when the dialog opened, so the
	/// pause is lifted before GameOver lets the state machine run again.
	/// </summary>
	public void	OnCloseFailedDialog()
	{
		MissionGlobal.Log.Log("OnCloseFailedDialog()");

		//	ポーズ中だったら解除しておく
		if( IsPause() == true )
		{
			//	ゲームオーバーに行く。
			MissionGlobal.Main.PauseGame( false );
		}

		ChangeState(0.0f, State.GameOver);
	}




	/// <summary>
	/// ステートチェンジ
	/// </summary>
	/// <param name='sleep'>次のステートの戻る秒数</param>
	/// <param name='nextState'>次のステート</param>
	private void ChangeState(float sleep, State nextState)
	{
		// A delay of zero or less switches at once and clears next and prev. The new state's case
		// still runs only on the next OnUpdate, because the switch has already been passed.
		if (sleep <= 0.0f) {
			//	即実行
			state = nextState;
			next = State.None;
			prev = State.None;
		} else {
			// prev keeps the state that asked for the wait, so the Is...State queries keep
			// describing it during the delay.
			prev = state;
			next = nextState;
			state = State.WaitNext;
		}
		waitTimer = sleep;
	}

	/// <summary>
	/// 現在のミッション内容を返します
	/// </summary>
	/// <returns> 現在の状態</returns>
	private State GetMissionState()
	{
		if (state == State.WaitNext) {
			return prev;
		}
		return state;
	}

	/// <summary>
	/// 時間切れが発生するとここに通知が来ます。
	/// </summary>
	public override void OnTimeUp()
	{
		// A timeout counts only while the round is playing and is handled as the boss escaping. In
		// any other state it is ignored.
		if (IsRoundPlaying()) {
			MissionMessageProxy.SendToAll( MissionMessage.OnRoundEnd, null );
			ChangeState(0.0f, State.RaidBossEscape);
		}
	}

	/// <summary>
	/// 強制ゲームオーバー
	/// </summary>
	public override void ForceToGameOver()
	{
		MissionGlobal.Log.Log("ForceToGameOver() (PausePanel)");

		if( IsPause() == true )
		{
			MissionGlobal.Main.PauseGame( false );
		}

		ChangeState(0.0f, State.GameOver);
	}

	/// <summary>
	/// 強制最終ラウンド
	/// </summary>
	public override void ForceToFinalRound()
	{
		// RoundClear then raises the id by one when IsFinalRound is false for it. For example,
		// with 5 rounds the id is set to 3 and play goes on with id 4.
		MissionGlobal.Mission.CurrentRoundId = MissionGlobal.Mission.TotalRoundNum - 2;
		ChangeState(0.0f, State.RoundClear);
	}

	/// <summary>
	/// 強制ミッションクリア
	/// </summary>
	public override void ForceToMissionClear()
	{
		// Setting the id to the last round lets RoundClear take the IsFinalRound branch into
		// BossBreak.
		MissionGlobal.Mission.CurrentRoundId = MissionGlobal.Mission.TotalRoundNum - 1;
		ChangeState(0.0f, State.RoundClear);
	}

	/// <summary>
	/// 強制ミッションリスタート
	/// </summary>
	public override void ForceToMissionRestart()
	{
		MissionGlobal.Mission.CurrentRoundId = 0;
		MissionGlobal.Mission.DroppedChanceBox = false;
		MissionGlobal.Mission.MyMonsterTeam.FullHP();
		MissionGlobal.Mission.MyMonsterTeam.ClearSkillNum();
		MissionGlobal.Mission.MyMonsterTeam.FullAtackTurn();
		MissionGlobal.Stage.GUI2D.CleanUpEnemies();

		// Every enemy team gets full HP and full attack turns again, alongside the player team
		// reset above.
		List<EnemyTeamInfo> enemyList = MissionGlobal.Mission.EnemyList;
		for (int j = 0; j < enemyList.Count; j++) {
			enemyList[j].FullHP();
			enemyList[j].FullAtackTurn();
		}
		ChangeState(0.0f, State.RoundInitData);

		// The pool's objects are released before SetupFloor, so the floor is laid out again as at
		// the mission title.
		MissionGlobal.Stage.Stage3D.DropObjectPool.ReleaseAllObject();
		MissionGlobal.Stage.Stage3D.CoinSetupper.SetupFloor(
			CoinSetupPattern.PatternCoin
			,MissionGlobal.Mission.MissionInfo.DispositionCoin
			,CoinSetupPattern.PatternSkillBox
			,MissionGlobal.Mission.MissionInfo.DispositionSkillBox
			,true
		);
	}







	/// <summary>
	/// レイドボスを倒したらtrue
	/// </summary>
	/// <returns>レイドボスを倒したらtrue</returns>
	private bool	CheckRaidBossDefeated()
	{
		// Uses the whole enemy team HP, which for a raid is the single boss checked in OnInit.
		if (MissionGlobal.Mission.CurrentEnemies.GetHP() <= 0) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// レイドボスが逃走したらtrue
	/// </summary>
	/// <returns>レイドボスが逃走したらtrue</returns>
	private bool	CheckRaidBossEscape()
	{
		// Escape applies only to attack type 1 with a positive minimum health. For example, with a
		// minimum of 2000, team HP of 2000 or less triggers it.
		if (raid.RaidAttackTypeInfo.AttackType == 1) {
			if (raid.RaidDetail.EnemyMinHealth > 0) {
				if (MissionGlobal.Mission.CurrentEnemies.GetHP() <= raid.RaidDetail.EnemyMinHealth) {
					return true;
				}
			}
		}

		return false;
	}	



	/// <summary>
	/// 各状態
	/// </summary>
	private enum State : int {
		/// <summary>
		/// The declaration order matters because IsEndPhaseState compares these values as integers
		/// against RoundClear.
		/// </summary>
		FadeInWait = 0,							//!< フェードイン待機
		MissionTitle,							//!< ミッションタイトル
		LeaderSkillStart,						//!< リーダースキルス開始
		LeaderSkillWait,						//!< リーダースキル待機
		RoundInitData,							//!< ラウンド初期化
		RoundShowWarning,						//!< WARNING表示
		RaidShowBoss,							//!< レイドボス表示
		RaidChainCombo,							//!< チェインコンボ
		RaidShowStockPurpleCoin,				//!< 保有ラベルメダル数の表示
		RaidOutStockPurpleCoin,					//!< コイン掃き出し開始（ラベルメダルの保有数分場に出す）
		RaidStart,								//!< レイドバトル開始
		RoundStart,								//!< ラウンド開始
		RoundPlaying,							//!< 戦闘中
		RoundClear,								//!< ラウンドクリア
		BossBreak,								//!< ボスブレイク
		RaidBossEscape,							//!< レイドボス逃走
		RaidFailedDialog,						//!< レイド失敗ダイアログ
		MissionComplete,						//!< ミッションコンプリート
		MissionCompleteWait,					//!< ミッションコンプリート終了待ち
		GameOver,								//!< ゲームオーバー
		CleanUp,								//!< 片付け
		End,									//!< 終了
		WaitNext,								//!< 次ステート時間処理待ち
		/// <summary>
		/// Used as the empty value for next and prev, and as an idle state while the failed dialog
		/// is shown.
		/// </summary>
		None,
	}

}
