/*
 * Runs a scripted one-round skill tutorial as a per-frame state machine, where OnUpdate advances
 * it and returns false at End. ChangeState switches at once or parks the machine in WaitNext with
 * a countdown, and GetMissionState reports the state being waited from. A tutorial sequence
 * started at round start pauses at a cut that fills the skills of the monster at panel index 3,
 * then waits for that panel to be tapped. When the sequence closes, the boss-break step begins,
 * and an enemy team at zero HP leads to completion and clean-up. The tap handlers gate coin and
 * panel input by state order.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionControllerTutorialSkill : MissionControllerBase
{
	/// <summary>
	/// During a WaitNext countdown this reports the state being left, so Round01BossBreak and its
	/// 1.5 s wait don't count as playing.
	/// </summary>
	public override bool IsRoundPlaying()
	{
		switch (GetMissionState()) {
		case State.Round01WaitSkill:
		case State.Round01WaitSkillLoop:
		case State.Round01WaitBossBreak:
			return true;
		}
		return false;
	}
	
	
	public override bool IsChangeNextRoundState()
	{
		switch (GetMissionState()) {
		case State.Round01Init:
			return true;
		}
		return false;
	}
	
	
	public override bool IsEndPhaseState()
	{
		// Relies on enum order: MissionComplete and every later-declared state pass, including
		// PauseTutorialOverlay and None.
		if (GetMissionState() >= State.MissionComplete) {
			return true;
		}
		return false;
	}
	
	
	public override bool IsPauseableState()
	{
		return false;
	}
	
	
	/// <summary>
	/// With no rounds the mission goes straight to completion.
	/// </summary>
	public override void OnInit()
	{
		base.OnInit();
		
		MissionGlobal.Stage.GUI2D.ComboCounter.SetDisable(true);
		MissionGlobal.Attack.DisableSkillBox = true;
		
		SceneLoader.Instance.LoadLevelAdditive("Tutorial");
		
		if (MissionGlobal.Mission.TotalRoundNum >= 1) {
			ChangeState(0f, State.FadeInWait);
		} else {
			ChangeState(0f, State.MissionComplete);
		}
		
		MissionInitializer.SetupEnemyFullParam();
	}
	
	
	public override bool OnUpdate()
	{
		if (IsPause()) {
			return true;
		}
		
		
		switch (state) {
		case State.FadeInWait:
			MissionGlobal.Stage.Stage3D.CoinSetupper.SetupFloor(CoinSetupPattern.PatternTutorialCoin, CoinSetupPattern.PatternTutorialSkillBox, 3);
			ChangeState(0.5f, State.Round01Init);
			break;
			
		// State becomes None, which does nothing, so only the sequence's callbacks move the
		// machine on. Each entry creates and subscribes to a fresh sequence.
		case State.Round01Init:
			MissionGlobal.Stage.GUI2D.LockOnEnemy(null);
			MissionGlobal.Stage.GUI2D.RoundNumber.SetRoundNumber(MissionGlobal.Mission.CurrentRoundId + 1, MissionGlobal.Mission.TotalRoundNum);
			MissionInitializer.ShowEnemies(MissionGlobal.Mission.IsFinalRound(), false);
			MissionGlobal.Stage.GUI2D.SetVisibleEnemyExtentionGUI(true);
			MissionGlobal.Attack.EnemyHPLimiter = 0.5f;
		
		
			seq = Tutorial.Instance.CreateSeq(typeof(TutorialSeqThirdBattle));
			seq.OnPause += SeqOnPause;
			seq.OnClose += SeqOnClose;
			MissionGlobal.Main.PauseGame(true);
			state = State.None;
			break;
			
		// Fills the skill count of the monster at panel index 3 and notifies it, then raises the
		// flag that OnTapMonsterPanel clears when that panel is tapped.
		case State.Round01WaitSkill:
			MonsterPanel2D panel = MissionGlobal.Stage.GUI2D.MonsterPanels[3];
			panel.GetMonsterInfo().FullSkillNum();
			MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, panel);
			flagWaitSkill = true;
			ChangeState(1, State.Round01WaitSkillLoop);
			break;
			
		// Polls every 1.5 s; after the tap, waits 0.5 s and returns to the overlay.
		case State.Round01WaitSkillLoop:
			if (flagWaitSkill) {
				ChangeState(1.5f, State.Round01WaitSkillLoop);
			} else {
				ChangeState(0.5f, State.PauseTutorialOverlay);
			}
			break;
			
		// Entered from SeqOnClose, so the sequence is already finished and this path reaches
		// MissionComplete without the overlay. The HP check runs every frame while the limiter is
		// held at 0.
		case State.Round01WaitBossBreak:
			MissionGlobal.Attack.EnemyHPLimiter = 0.0f;
			if (MissionGlobal.Mission.CurrentEnemies.GetHP() <= 0) {
				ChangeState(0f, State.Round01BossBreak);
			}
			break;
			
		case State.Round01BossBreak:
			// The clear round is CurrentRoundId + 1, so round 0 records 1.
			MissionGlobal.Mission.Result.ClearRoundNo = MissionGlobal.Mission.CurrentRoundId + 1;
			MissionGlobal.Stage.GUI2D.LockOnEnemy(null);
			MissionGlobal.Stage.BGM.StopBGM();
			MissionGlobal.Stage.SE.Play(10);
			
			MissionGlobal.Stage.Stage3D.SideGuardLeft.SetForceTop(true);
			MissionGlobal.Stage.Stage3D.SideGuardRight.SetForceTop(true);
			ChangeState(1.5f, State.MissionComplete);
			break;
			
			
		// Holds until no attack sequence runs, then waits up to 10 s; WaitNext ends that wait
		// early once drop objects and jewel animations are done.
		case State.MissionComplete:
			if (MissionGlobal.Attack.SequenceCount > 0) {
				break;
			}
			
			MissionGlobal.Mission.Result.MissionAccomplished = true;
			MissionGlobal.Stage.BGM.ChangeBGM(1001);
			MissionGlobal.Stage.GUI2D.InformationPanel.ShowMissionComplete();
			MissionGlobal.Stage.Stage3D.Dozer.SetLastAllRangePush();
	
			ChangeState(10f, State.MissionCompleteWait);
			break;
			
		case State.MissionCompleteWait:
			ChangeState(0, State.CleanUp);
			break;
			
		case State.GameOver:
			MissionGlobal.Mission.Result.MissionAccomplished = false;
			ChangeState(0.3f, State.CleanUp);
			break;
			
		// Reads the leftover purple coins only after attack sequences and the scatter have both
		// finished.
		case State.CleanUp:
			if (MissionGlobal.Attack.SequenceCount > 0) {
				break;
			}
			if (! (MissionGlobal.Stage.Stage3D.DropObjectPool.Scatter.Empty())) {
				break;
			}
			
			MissionGlobal.Stage.Stage3D.DropObjectPool.SetPause(true, true);
			MissionGlobal.Stage.Stage3D.Dozer.SetPause(true);
			
			MissionGlobal.Mission.Result.LeftoverPurpleCoin =
				MissionGlobal.Stage.Stage3D.DropObjectPool.GetStageObjectNum(DropObjectType.CoinPurple);
			
			MissionMessageProxy.SendToAll(MissionMessage.OnCleanUp, null);
			ChangeState(0, State.End);
			break;
			
		case State.End:
			return false;
			
		// Zeroing the timer here makes 0 minus the frame time negative, so the switch happens on
		// this same frame.
		case State.WaitNext:
			if ((next == State.MissionCompleteWait)
			    && (MissionGlobal.Stage.Stage3D.DropObjectPool.GetActiveDropObjectNum() <= 0)
			    && MissionGlobal.Stage.GUI2D.JewelGetController.IsEmptyAnimation()) {
				waitTimer = 0f;
			}
			
			waitTimer -= Time.deltaTime;
			if (waitTimer < 0) {
				ChangeState(0, next);
			}
			break;
			
		// The state stays here until the sequence's next callback replaces it.
		case State.PauseTutorialOverlay:
			if (MissionGlobal.Attack.SequenceCount > 0) {
				break;
			}
			
			MissionGlobal.Main.PauseGame(true);
			seq.Resume();
			break;
			
		case State.None:
		default:
			break;
		}
		
		
		if (state != State.End) {
			MissionGlobal.Stage.GUI2D.CheckEnableLockOn();
			MissionGlobal.Stage.Stage3D.DropObjectPool.UpdateSequence();
			
			MissionGlobal.Stage.GUI2D.GoldCoinCounter.SetCounterText(MissionGlobal.Mission.Result.GoldCoin);
			MissionGlobal.Attack.UpdateSequece();
			MissionGlobal.Skill.UpdateSequece();
			MissionGlobal.Mission.Result.ElapsedTime += Time.deltaTime;
			
			
			CheckMaxAttackTurn();
			MissionMessageProxy.SendToAll(MissionMessage.OnUpdate, null);
		}
		
		return true;
	}
	
	
	private const int MaxAttackTurn = 10;
	
	/// <summary>
	/// Declaration order matters, because the tap filters and IsEndPhaseState compare states with
	/// &lt; and &gt;=.
	/// </summary>
	private enum State
	{
		FadeInWait = 0,
		Round01Init,
		Round01WaitSkill,
		Round01WaitSkillLoop,
		Round01WaitBossBreak,
		Round01BossBreak,
		MissionComplete,
		MissionCompleteWait,
		GameOver,
		CleanUp,
		End,
		WaitNext,
		PauseTutorialOverlay,
		
		None,
	}
	
	private State state = State.None;
	private State next = State.None;
	private State prev = State.None;
	private float waitTimer;
	private TutorialSeqBase seq;
	private bool flagWaitSkillPopup;
	private bool flagWaitSkill;
	
	/// <summary>
	/// Example: ChangeState(1.5f, MissionComplete) from Round01BossBreak leaves state WaitNext,
	/// next MissionComplete, prev Round01BossBreak and waitTimer 1.5. A sleep of 0 switches at once
	/// and clears next and prev.
	/// </summary>
	private void ChangeState(float sleep, State nextState)
	{
		if (sleep <= 0) {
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
	
	
	private State GetMissionState()
	{
		if (state == State.WaitNext) {
			return prev;
		}
		return state;
	}
	
	/// <summary>
	/// Coin taps reach the base only from Round01WaitBossBreak onward, and that includes
	/// later-declared states such as PauseTutorialOverlay and None.
	/// </summary>
	public override void OnTapCoinArea(Vector3 screenPos)
	{
		if (GetMissionState() < State.Round01WaitBossBreak) {
			return;
		}
		
		base.OnTapCoinArea(screenPos);
	}
	
	
	/// <summary>
	/// Before Round01WaitSkillLoop every panel tap is ignored, including during the 1 s wait after
	/// Round01WaitSkill, since prev is Round01WaitSkill then. In the loop only the panel at index 3
	/// passes, and it clears flagWaitSkill; past the loop all panels pass. A panel missing from the
	/// list gives index -1 and is treated as another panel.
	/// </summary>
	public override void OnTapMonsterPanel(MonsterPanel2D panel)
	{
		if (GetMissionState() < State.Round01WaitSkillLoop) {
			return;
		}
		List<MonsterPanel2D> li = MissionGlobal.Stage.GUI2D.MonsterPanels;
		int index = li.IndexOf(panel);
		if (index == 3) {
			flagWaitSkill = false;
			base.OnTapMonsterPanel(panel);
		} else {
			if (GetMissionState() > State.Round01WaitSkillLoop) {
				base.OnTapMonsterPanel(panel);
			}
		}
		
	}

	public override void OnPressEnemyPanel(EnemyPanel2D panel)
	{
	}
	
	public override void OnReleaseEnemyPanel(EnemyPanel2D panel)
	{
	}
	
	
	public override void ForceToGameOver()
	{
		if (IsPause()) {
			MissionGlobal.Main.PauseGame(false);
		}
		ChangeState(0, State.GameOver);
	}
	
	
	public override void ForceToFinalRound()
	{
		
	}
	
	
	public override void ForceToMissionClear()
	{
		MissionGlobal.Mission.CurrentRoundId = MissionGlobal.Mission.TotalRoundNum - 1;
		ChangeState(0, State.MissionComplete);
	}
	
	
	/// <summary>
	/// Resets both teams to full, skill counts included, and re-enters Round01Init, which starts a
	/// new sequence.
	/// </summary>
	public override void ForceToMissionRestart()
	{
		MissionGlobal.Mission.CurrentRoundId = 0;
		MissionGlobal.Mission.DroppedChanceBox = false;
		MissionGlobal.Mission.MyMonsterTeam.FullHP();
		MissionGlobal.Mission.MyMonsterTeam.FullSkillNum();
		MissionGlobal.Mission.MyMonsterTeam.FullAtackTurn();
		
		MissionGlobal.Stage.GUI2D.CleanUpEnemies();
		
		List<EnemyTeamInfo> lie = MissionGlobal.Mission.EnemyList;
		for (int i = 0; i < lie.Count; ++i) {
			lie[i].FullHP();
			lie[i].FullAtackTurn();
		}
		
		ChangeState(0, State.Round01Init);
	}
	
	
	/// <summary>
	/// Only Cut1 starts a step; any other cut just unpauses.
	/// </summary>
	public void SeqOnPause(int cut)
	{
		if (cut == TutorialSeqThirdBattle.Cut1) {
			ChangeState(0, State.Round01WaitSkill);
		}
		
		MissionGlobal.Main.PauseGame(false);
	}
	
	/// <summary>
	/// Closing the sequence starts the boss-break step rather than completion.
	/// </summary>
	public void SeqOnClose()
	{
		ChangeState(0, State.Round01WaitBossBreak);
		MissionGlobal.Main.PauseGame(false);
	}
	

	
	/// <summary>
	/// Clamps each current enemy's AttackTurn to at most 10, so 14 becomes 10 and 7 is kept;
	/// skipped when no enemies are set.
	/// </summary>
	private void CheckMaxAttackTurn()
	{
		EnemyTeamInfo enemies = MissionGlobal.Mission.CurrentEnemies;
		
		if (enemies == null) {
			return;
		}
		
		for (int i = 0; i < enemies.Count(); ++i) {
			if (enemies.GetMonster(i).AttackTurn > MaxAttackTurn) {
				enemies.GetMonster(i).AttackTurn = MaxAttackTurn;
			}
		}
	}
}
