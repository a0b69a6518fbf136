/*
 * Runs a two-round tutorial battle as a frame-driven state machine in OnUpdate, taking turns with
 * a TutorialSeqFirstBattle sequence that pauses the game while it shows its steps. When the
 * sequence pauses at a cut, SeqOnPause picks the matching round step and unpauses. Each Round02
 * step raises a wait flag that input and drop callbacks clear, and its loop state re-checks that
 * flag on a timer until it moves to PauseTutorialOverlay, which pauses the game and resumes the
 * sequence. ChangeState with a positive delay parks the machine in WaitNext, and GetMissionState
 * reports the step from before that wait so the query overrides see the logical step. SeqOnClose
 * starts the boss phase, which leads on to MissionComplete, CleanUp and End.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionControllerTutorial : MissionControllerBase
{
	/// <summary>
	/// Order matters: IsEndPhaseState compares the integer values, so every value from
	/// MissionComplete onward counts as end phase, including None, which ShowTeacher sets while the
	/// sequence runs.
	/// </summary>
	private enum State
	{
		FadeInWait,
		ShowTeacher,

		Round01Init,
		Round01WaitRoundClear,

		Round02Init,
		Round02WaitFirstDropCoin,
		Round02WaitFirstDropCoinLoop,
		Round02WaitFirstAttackMonster,
		Round02WaitFirstAttackMonsterLoop,
		Round02WaitSecondAttackMonster,
		Round02WaitSecondAttackMonsterLoop,
		Round02WaitFirstDropGoldCoin,
		Round02WaitFirstDropGoldCoinLoop,
		Round02WaitFirstDropGreenCoin,
		Round02WaitFirstDropGreenCoinLoop,
		Round02WaitFirstHeal,
		Round02WaitFirstHealLoop,
		Round02WaitLockOn,
		Round02WaitLockOnLoop,
		Round02WaitBossBreak,
		Round02BossBreak,

		MissionComplete,
		MissionCompleteWait,
		GameOver,

		CleanUp,
		End,
		WaitNext,

		PauseTutorialOverlay,

		None
	}

	/// <summary>
	/// The state that OnUpdate dispatches on; it is WaitNext while a delayed change is pending.
	/// </summary>
	private State state = State.None;
	/// <summary>
	/// Target of a pending delayed change; it is set to None when a change happens at once.
	/// </summary>
	private State next = State.None;
	/// <summary>
	/// The state before a delayed change began, returned by GetMissionState during WaitNext.
	/// </summary>
	private State prev = State.None;
	/// <summary>
	/// Seconds left before WaitNext switches to next.
	/// </summary>
	private float waitTimer;

	private TutorialSeqBase seq;
	
	/// <summary>
	/// Each Round02 step sets its flag to true, and a callback clears it when the player does the
	/// action; the loop states poll these flags. OnTapCoinArea clears flagWaitDropCoin on any tap,
	/// even outside its step.
	/// </summary>
	private bool	flagWaitDropCoin = false;
	private bool	flagWaitDropGreenCoin = false;
	private bool	flagWaitDropGoldCoin = false;
	private bool	flagWaitGetGreenCoin = false;
	private bool	flagWaitAttackMonster = false;
	private bool	flagWaitLockOn = false;

	/// <summary>
	/// Uses GetMissionState, so a delay scheduled from a play step still counts: in
	/// Round02WaitFirstDropCoinLoop, ChangeState(1.5f, same) gives prev = that loop, so this
	/// returns true during the wait.
	/// </summary>
	public override bool IsRoundPlaying ()
	{
		switch (GetMissionState()) {
		case State.Round01WaitRoundClear:
		case State.Round02WaitFirstDropCoin:
		case State.Round02WaitFirstDropCoinLoop:
		case State.Round02WaitFirstAttackMonster:
		case State.Round02WaitFirstAttackMonsterLoop:
		case State.Round02WaitSecondAttackMonster:
		case State.Round02WaitSecondAttackMonsterLoop:
		case State.Round02WaitFirstDropGoldCoin:
		case State.Round02WaitFirstDropGoldCoinLoop:
		case State.Round02WaitFirstDropGreenCoin:
		case State.Round02WaitFirstDropGreenCoinLoop:
		case State.Round02WaitFirstHeal:
		case State.Round02WaitFirstHealLoop:
		case State.Round02WaitLockOn:
		case State.Round02WaitLockOnLoop:
		case State.Round02WaitBossBreak:
			return true;

		default:
			return false;
		}
	}

	/// <summary>
	/// Also true during the 1 s wait after Round02Init, because prev holds Round02Init then;
	/// Round01Init moves on with no delay.
	/// </summary>
	public override bool IsChangeNextRoundState ()
	{
		switch (GetMissionState()) {
		case State.Round01Init:
		case State.Round02Init:
			return true;
			
		default:
			return false;
		}
	}
	
	public override bool IsEndPhaseState ()
	{
		return ((int)GetMissionState() >= (int)State.MissionComplete);
	}

	/// <summary>
	/// The tutorial never allows a player pause.
	/// </summary>
	public override bool  IsPauseableState ()
	{
		return false;
	}

	public override void	OnInit ()
	{
		base.OnInit ();
		
		MissionGlobal.Stage.GUI2D.ComboCounter.SetDisable(true);
		MissionGlobal.Attack.DisableSkillBox = true;

		SceneLoader.Instance.LoadLevelAdditive("Tutorial");

		// The script plays two rounds, so a mission with fewer goes straight to MissionComplete.
		if (MissionGlobal.Mission.TotalRoundNum >= 2)
			ChangeState (0, State.FadeInWait);
		else
			ChangeState (0, State.MissionComplete);
			
		MissionInitializer.SetupEnemyFullParam();
	}
	
	public override bool OnUpdate ()
	{
		// While paused, nothing advances: no state steps, no shared updates and no elapsed time.
		if (IsPause ())
			return true;

		switch (state) {
		case State.FadeInWait:
			ChangeState (0.5f, State.ShowTeacher);
			break;
			
		case State.ShowTeacher:
			// The callbacks drive the rest of the flow. Setting state directly to None idles the
			// machine until SeqOnPause assigns a step, and it leaves next, prev and waitTimer as
			// they were.
			seq = Tutorial.Instance.CreateSeq (typeof(TutorialSeqFirstBattle));
			seq.OnPause += SeqOnPause;
			seq.OnClose += SeqOnClose;
			
			MissionGlobal.Main.PauseGame (true);
			
			state = State.None;
			break;

// Round 01
		case State.Round01Init:
			// The floor layout uses index 0 here and index 1 in Round02Init.
			MissionGlobal.Stage.Stage3D.CoinSetupper.SetupFloor(CoinSetupPattern.PatternTutorialCoin, CoinSetupPattern.PatternTutorialSkillBox, 0);
			MissionGlobal.Stage.Stage3D.DropObjectPool.SetPause(false, false);

			MissionGlobal.Stage.GUI2D.LockOnEnemy(null);
			MissionGlobal.Stage.GUI2D.RoundNumber.SetRoundNumber(MissionGlobal.Mission.CurrentRoundId + 1, MissionGlobal.Mission.TotalRoundNum);
			
			MissionInitializer.ShowEnemies(MissionGlobal.Mission.IsFinalRound(), false);
			MissionGlobal.Stage.GUI2D.SetVisibleEnemyExtentionGUI(true);

			ChangeState (0.0f, State.Round01WaitRoundClear);
			break;

		case State.Round01WaitRoundClear:
			// After the first enemy group falls, a 1.5 s delay passes before control goes back to
			// the sequence.
			if (MissionGlobal.Mission.CurrentEnemies.GetHP() <= 0)
				ChangeState (1.5f, State.PauseTutorialOverlay);
			break;

// Round 02
		case State.Round02Init:
			// Waits until attack sequences finish, then runs the round setup once.
			if (MissionGlobal.Attack.SequenceCount > 0)
				break;
				
			// The limiter is changed step by step: 0.91 here, 0.8 at the gold coin step, 0.5 at
			// the green coin step and 0.0 at the boss break.
			MissionGlobal.Attack.EnemyHPLimiter = 0.91f;
			MissionGlobal.Attack.DisableBounusCoin = true;
			MissionGlobal.Stage.GUI2D.CleanUpEnemies();

			// Records the finished round before advancing: CurrentRoundId 0 gives ClearRoundNo 1,
			// the id becomes 1, and the display shows 2 of TotalRoundNum.
			MissionGlobal.Mission.Result.ClearRoundNo = MissionGlobal.Mission.CurrentRoundId + 1;
			MissionGlobal.Mission.CurrentRoundId++;
			
			MissionGlobal.Stage.GUI2D.LockOnEnemy(null);
			MissionGlobal.Stage.GUI2D.RoundNumber.SetRoundNumber(MissionGlobal.Mission.CurrentRoundId + 1, MissionGlobal.Mission.TotalRoundNum);
			
			MissionInitializer.ShowEnemies(MissionGlobal.Mission.IsFinalRound(), false);
			MissionGlobal.Stage.GUI2D.SetVisibleEnemyExtentionGUI(true);
			
			// Clears leftover drop objects before laying the round-two floor.
			MissionGlobal.Stage.Stage3D.DropObjectPool.ReleaseAllObject();
			MissionGlobal.Stage.Stage3D.CoinSetupper.SetupFloor(CoinSetupPattern.PatternTutorialCoin, CoinSetupPattern.PatternTutorialSkillBox, 1);

			ChangeState (1.0f, State.PauseTutorialOverlay);
			break;
			
		// Entry states set a flag and schedule their loop. Here a tap arriving during a 1.5 s
		// recheck reaches the overlay within about 1.5 + 1.0 = 2.5 s.
		case State.Round02WaitFirstDropCoin:
			flagWaitDropCoin = true;
			ChangeState(1.0f, State.Round02WaitFirstDropCoinLoop);
			break;
			
		case State.Round02WaitFirstDropCoinLoop:
			if (flagWaitDropCoin)
				ChangeState (1.5f, State.Round02WaitFirstDropCoinLoop);
			else
				ChangeState (1.0f, State.PauseTutorialOverlay);
			break;
		
		case State.Round02WaitFirstAttackMonster:
			flagWaitAttackMonster = true;
			ChangeState(2.0f, State.Round02WaitFirstAttackMonsterLoop);
			break;
			
		case State.Round02WaitFirstAttackMonsterLoop:
			if (flagWaitAttackMonster)
				ChangeState (1.5f, State.Round02WaitFirstAttackMonsterLoop);
			else
				ChangeState (1.5f+1.0f, State.PauseTutorialOverlay);
			break;
			
		case State.Round02WaitSecondAttackMonster:
			// Reuses the same flag as the first attack step, and OnStartAttackToEnemy clears it
			// for both.
			flagWaitAttackMonster = true;
			ChangeState(2.0f, State.Round02WaitSecondAttackMonsterLoop);
			break;
			
		case State.Round02WaitSecondAttackMonsterLoop:
			if (flagWaitAttackMonster)
				ChangeState (2.0f, State.Round02WaitSecondAttackMonsterLoop);
			else
				ChangeState (1.5f+1.0f, State.PauseTutorialOverlay);
			break;
			
		case State.Round02WaitFirstDropGoldCoin:
			// Bonus coins are enabled again so that the enemy can drop the gold coin that
			// OnEnemyBounusCoin watches for.
			MissionGlobal.Attack.EnemyHPLimiter = 0.8f;
			MissionGlobal.Attack.DisableBounusCoin = false;
			
			flagWaitDropGoldCoin = true;
			ChangeState(1.0f, State.Round02WaitFirstDropGoldCoinLoop);
			break;
			
		case State.Round02WaitFirstDropGoldCoinLoop:
			if (flagWaitDropGoldCoin)
				ChangeState (2.0f, State.Round02WaitFirstDropGoldCoinLoop);
			else
				ChangeState (1.0f, State.PauseTutorialOverlay);
			break;
			
		case State.Round02WaitFirstDropGreenCoin:
			MissionGlobal.Attack.EnemyHPLimiter = 0.5f;
			MissionGlobal.Attack.DisableBounusCoin = false;
			
			flagWaitDropGreenCoin = true;
			ChangeState(1.0f, State.Round02WaitFirstDropGreenCoinLoop);
			break;
			
		case State.Round02WaitFirstDropGreenCoinLoop:
			if (flagWaitDropGreenCoin)
				ChangeState (2.0f, State.Round02WaitFirstDropGreenCoinLoop);
			else
				ChangeState (1.0f, State.PauseTutorialOverlay);
			break;
		case State.Round02WaitFirstHeal:
			flagWaitGetGreenCoin = true;
			ChangeState(1.0f, State.Round02WaitFirstHealLoop);
			break;
			
		case State.Round02WaitFirstHealLoop:
			// Runs on each recheck, about every 2 s, while the heal step waits.
			MissionGlobal.Mission.CurrentEnemies.ResetCoinOnDamageUsed();
			if (flagWaitGetGreenCoin)
				ChangeState (2.0f, State.Round02WaitFirstHealLoop);
			else
				ChangeState (1.0f, State.PauseTutorialOverlay);
			break;
			
		case State.Round02WaitLockOn:
			ChangeState(0.5f, State.Round02WaitLockOnLoop);
			// Setting the flag after ChangeState is fine, because ChangeState only records the
			// target.
			flagWaitLockOn = true;
			break;
			
		case State.Round02WaitLockOnLoop:
			if (flagWaitLockOn)
				ChangeState (0.5f, State.Round02WaitLockOnLoop);
			else
				ChangeState (0.0f, State.PauseTutorialOverlay);
			break;
			
		case State.Round02WaitBossBreak:
			// Reapplied every frame until the enemies' HP reaches zero.
			MissionGlobal.Attack.EnemyHPLimiter = 0.0f;
			if (MissionGlobal.Mission.CurrentEnemies.GetHP() <= 0)
				ChangeState (0.0f, State.Round02BossBreak);
			break;

		case State.Round02BossBreak:
			MissionGlobal.Mission.Result.ClearRoundNo = MissionGlobal.Mission.CurrentRoundId + 1;
			
			MissionGlobal.Stage.GUI2D.LockOnEnemy(null);
			MissionGlobal.Stage.BGM.StopBGM();
			// Stops the music, plays SE 10 and forces both side guards up before the 1.5 s wait to
			// MissionComplete.
			MissionGlobal.Stage.SE.Play(10);
			
			MissionGlobal.Stage.Stage3D.SideGuardLeft.SetForceTop(true);
			MissionGlobal.Stage.Stage3D.SideGuardRight.SetForceTop(true);
			
			ChangeState (1.5f, State.MissionComplete);
			break;
			
		case State.MissionComplete:
			// Waits for running attack sequences before showing the result.
			if (MissionGlobal.Attack.SequenceCount > 0)
				break;

			MissionGlobal.Mission.Result.MissionAccomplished = true;
			MissionGlobal.Stage.BGM.ChangeBGM(1001);

			MissionGlobal.Stage.GUI2D.InformationPanel.ShowMissionComplete();

			MissionGlobal.Stage.Stage3D.Dozer.SetLastAllRangePush();

			// The 10 s wait can end early; see WaitNext.
			ChangeState (10f, State.MissionCompleteWait);
			break;

		case State.MissionCompleteWait:
			ChangeState (0f, State.CleanUp);
			break;

		case State.GameOver:
			MissionGlobal.Mission.Result.MissionAccomplished = false;

			ChangeState( 0.3f, State.CleanUp );
			break;

		case State.CleanUp:
			// Waits for attack sequences and scattering drops to finish, then freezes the pool and
			// the dozer before counting purple coins.
			if (MissionGlobal.Attack.SequenceCount > 0)
				break;

			if (!MissionGlobal.Stage.Stage3D.DropObjectPool.Scatter.Empty())
				break;

			MissionGlobal.Stage.Stage3D.DropObjectPool.SetPause(true, true);
			MissionGlobal.Stage.Stage3D.Dozer.SetPause (true);

			MissionGlobal.Mission.Result.LeftoverPurpleCoin = MissionGlobal.Stage.Stage3D.DropObjectPool.GetStageObjectNum(DropObjectType.CoinPurple);
			MissionMessageProxy.SendToAll (MissionMessage.OnCleanUp, null);

			ChangeState(0f, State.End);
			break;

		case State.End:
			// The only false return from OnUpdate, so the caller can tell that the mission has
			// ended.
			return false;
			
		case State.WaitNext:
			// Only for the wait after MissionComplete: once no drop object is active and the jewel
			// animation is empty, the timer is zeroed to skip the rest of the 10 s.
			if( next == State.MissionCompleteWait && MissionGlobal.Stage.Stage3D.DropObjectPool.GetActiveDropObjectNum() <= 0 && MissionGlobal.Stage.GUI2D.JewelGetController.IsEmptyAnimation() )
			{
				waitTimer = 0.0f;
			}
			// A timer of 0 fires on the same frame; with 0.5 it fires once deltaTime has summed
			// past 0.5.
			if( (waitTimer -= Time.deltaTime) < 0.0f )
			{
				ChangeState( 0f, next );
			}
			break;
			
		case State.PauseTutorialOverlay:
			// Holds until attack sequences finish. The state then stays here until SeqOnPause or
			// SeqOnClose sets a new one.
			if (MissionGlobal.Attack.SequenceCount > 0)
				break;
				
			MissionGlobal.Main.PauseGame(true);
			seq.Resume();
			break;
		
		case State.None:
		default:
			break;
		}
		
		// Shared per-frame updates run in every state but End, including WaitNext and None.
		if (state != State.End) {
			MissionGlobal.Stage.GUI2D.CheckEnableLockOn();
			MissionGlobal.Stage.Stage3D.DropObjectPool.UpdateSequence ();
			MissionGlobal.Stage.GUI2D.GoldCoinCounter.SetCounterText (MissionGlobal.Mission.Result.GoldCoin);
			MissionGlobal.Attack.UpdateSequece ();
			MissionGlobal.Skill.UpdateSequece ();

			MissionGlobal.Mission.Result.ElapsedTime += Time.deltaTime;

			// 各パーツに生存確認のメッセージを送る
			MissionMessageProxy.SendToAll (MissionMessage.OnUpdate, null);
		}

		return true;
	}
	
	/// <summary>
	/// With sleep ≤ 0 the switch is immediate and next and prev are cleared. Otherwise, for example
	/// ChangeState(1.5f, X) from Round01WaitRoundClear gives prev = Round01WaitRoundClear, next =
	/// X, state = WaitNext and waitTimer = 1.5.
	/// </summary>
	private void ChangeState( float sleep, State nextState )
	{
		if( sleep <= 0.0f )
		{			
			state = nextState;
			next  = State.None;
			prev  = State.None;
		}
		else
		{
			prev = state;
			next = nextState;
			state = State.WaitNext;
		}
		waitTimer = sleep;
	}
	
	private State GetMissionState()
	{
		if( state == State.WaitNext )
		{			
			return prev;
		}
		return state;
	}

	/// <summary>
	/// Gold and green bonus drops clear their matching step flags; other drop types are ignored.
	/// </summary>
	public override void OnEnemyBounusCoin (DropObjectType dropObject)
	{
		if (dropObject == DropObjectType.CoinGreen)
			flagWaitDropGreenCoin = false;

		if (dropObject == DropObjectType.CoinGold)
			flagWaitDropGoldCoin = false;
	}

	public override void OnAttackArea (MonsterPanel2D panel, AbstractDropObject drop)
	{
		// The base handling runs first; a green coin reaching the attack area then ends the heal
		// step.
		base.OnAttackArea (panel, drop);
		
		if (drop.GetDropObjectType() == DropObjectType.CoinGreen)
			flagWaitGetGreenCoin = false;
	}

	public override void OnTapCoinArea (Vector3 screenPos)
	{
		flagWaitDropCoin = false;
		
		// During the lock-on step, a tap is dropped unless at least one enemy panel is locked on,
		// so the tutorial requires a lock-on before coins can drop.
		if (GetMissionState() == State.Round02WaitLockOn || GetMissionState() == State.Round02WaitLockOnLoop) {
			bool found = false;
			List<EnemyPanel2D> panels = MissionGlobal.Stage.GUI2D.EnemyPanels;
			for (int i = 0; i < panels.Count; i++) {			
				if (panels[i].IsLockOn())
					found = true;
			}

			if (!found)
				return;
		}
		
		base.OnTapCoinArea (screenPos);
	}
	
	/// <summary>
	/// Monster panel input is ignored in the tutorial.
	/// </summary>
	public override void OnTapMonsterPanel (MonsterPanel2D panel)
	{
		
	}
	
	public override void OnPressMonsterPanel (MonsterPanel2D panel)
	{

	}
	
	public override void OnReleaseMonsterPanel (MonsterPanel2D panel)
	{
		
	}

	public override void OnTapEnemyPanel (EnemyPanel2D panel)
	{
		if (IsPause ())
			return ;
		
		// Enemy panel taps count only in the lock-on and boss break steps; flagWaitLockOn is
		// cleared after the base handling.
		if (GetMissionState() != State.Round02WaitLockOn && GetMissionState() != State.Round02WaitLockOnLoop && GetMissionState() != State.Round02WaitBossBreak)
			return ;

		base.OnTapEnemyPanel (panel);
		flagWaitLockOn = false;
	}
	
	public override void OnPressEnemyPanel (EnemyPanel2D panel)
	{
		
	}

	public override void OnReleaseEnemyPanel (EnemyPanel2D panel)
	{

	}

	public override void OnStartAttackToEnemy (MonsterPanel2D panel)
	{
		flagWaitAttackMonster = false;
	}
	
	public override void OnStartAttackFromEnemy (EnemyPanel2D panel)
	{

	}
	
	/// <summary>
	/// Unpauses first, because OnUpdate returns early while paused and would never reach GameOver.
	/// </summary>
	public override void ForceToGameOver ()
	{
		if (IsPause())
			MissionGlobal.Main.PauseGame(false);
			
		ChangeState(0.0f, State.GameOver);
	}
	
	public override void ForceToFinalRound ()
	{
		
	}
	
	public override void ForceToMissionClear ()
	{
		// Moves the round id to the last round before completing.
		MissionGlobal.Mission.CurrentRoundId = MissionGlobal.Mission.TotalRoundNum - 1;
		ChangeState(0.0f, State.MissionComplete);
	}
	
	/// <summary>
	/// Resets round, team and enemy state, then restarts at Round01Init with no delay.
	/// </summary>
	public override void ForceToMissionRestart ()
	{
		MissionGlobal.Mission.CurrentRoundId = 0;
		MissionGlobal.Mission.DroppedChanceBox = false;

		MissionGlobal.Mission.MyMonsterTeam.FullHP();
		MissionGlobal.Mission.MyMonsterTeam.ClearSkillNum();
		MissionGlobal.Mission.MyMonsterTeam.FullAtackTurn();
		MissionGlobal.Stage.GUI2D.CleanUpEnemies();
		
		List<EnemyTeamInfo> list = MissionGlobal.Mission.EnemyList;
		for (int i = 0; i < list.Count; i++) {
			list[i].FullHP ();
			list[i].FullAtackTurn ();
		}

		ChangeState (0f, State.Round01Init);
	}

	public void	SeqOnPause (int cut)
	{
		// Maps sequence cuts to round steps; any other cut value leaves the state unchanged but
		// still unpauses.
		if (cut == TutorialSeqFirstBattle.Cut1)
			ChangeState(0f, State.Round01Init);

		if (cut == TutorialSeqFirstBattle.Cut2)
			ChangeState(0f, State.Round02Init);

		if (cut == TutorialSeqFirstBattle.Cut3)
			ChangeState(0f, State.Round02WaitFirstDropCoin);

		if (cut == TutorialSeqFirstBattle.Cut4)
			ChangeState(0f, State.Round02WaitFirstAttackMonster);

		if (cut == TutorialSeqFirstBattle.Cut5)
			ChangeState(0f, State.Round02WaitFirstDropGoldCoin);
			
		if (cut == TutorialSeqFirstBattle.Cut6)
			ChangeState(0f, State.Round02WaitFirstDropGreenCoin);

		if (cut == TutorialSeqFirstBattle.Cut8)
			ChangeState(0f, State.Round02WaitLockOn);

		MissionGlobal.Main.PauseGame(false);
	}

	public void	SeqOnClose ()
	{
		// The end of the sequence starts the boss phase.
		ChangeState(0f, State.Round02WaitBossBreak);

		MissionGlobal.Main.PauseGame(false);
	}
}
