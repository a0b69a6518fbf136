/*
 * Runs a two-step debug action from Update as a small state machine. A tap sets Proc01; the next
 * frame runs Proc01 and starts a 2.1-second wait. After that, Proc02 runs and the state returns to
 * Ready. The other private helpers each set off one battle action through MissionGlobal: placing a
 * coin, showing skill icons, starting a confusion attack, dropping a bomb, or starting monster,
 * leader or enemy skills.
 */
using UnityEngine;
using System.Collections.Generic;

public class FreeDebugButton : MonoBehaviour {
	public UIButton button;
	public AnimationObject animTest;
	
	/// <summary>
	/// Ready means idle; Update only acts in the other three states.
	/// </summary>
	private State state = State.Ready;
	private float time;
	
	private void Start() {
		button.AddInputDelegate(OnInputTestButton);
	}

	private void Update() {
		switch(state) {
		case State.Proc01:
			Proc01();
			// Wait02 counts this down; Proc02 runs on the first frame the timer goes below zero,
			// so the real wait is at least 2.1 seconds.
			time = 2.1f;	//ビスマスの演出と同じだけ遅延させた後に
			state = State.Wait02;
			break;

		case State.Wait02:
			time -= Time.deltaTime;
			if (time < 0) {
				state = State.Proc02;
			}
			break;

		case State.Proc02:
			Proc02();
			state = State.Ready;
			break;
		}
	}
	
	public void OnInputTestButton(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			animTest.StartAnimation(AnimationObject.SimpleSmall);

			//ビスマスの演出で待ちを入れるので
			state = State.Proc01;
		}
	}
	
	/*============================================ 以下ソースメモ ====================================================*/
	
	private void Proc01() {
		//表示中のコインを消去
		MissionGlobal.Stage.Stage3D.DropObjectPool.ReleaseAllObject();
	}
	
	private void Proc02() {
	}
	
	/// <summary>
	/// Clears all dropped objects and places one silver coin at (0, 1, -4), rotated 90 degrees
	/// about x.
	/// </summary>
	private void TestStandCoin() {
		MissionGlobal.Stage.Stage3D.DropObjectPool.ReleaseAllObject();
		MissionGlobal.Stage.Stage3D.DropObjectPool.SetObject( DropObjectType.CoinSilver, new Vector3(0f, 1f, -4f), Quaternion.Euler(90f, 0f, 0f), false, string.Empty );
	}

	private void TestSkillIconAnim(string name) {
		List<MonsterPanel2D> panels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		for(int i = 0; i < panels.Count; i++) {
			// Shows the named skill icon on every monster panel; the enemy version below does the
			// same for enemy panels.
			panels[i].SkillIcons.SetVisible(name, true);
		}
	}

	private void TestEnemySkillIconAnim(string name) {
		List<EnemyPanel2D> panels = MissionGlobal.Stage.GUI2D.EnemyPanels;
		for(int i = 0; i < panels.Count; i++) {
			panels[i].SkillIcons.SetVisible(name, true);
		}
	}

	private void TestConfusionAttack() {
		List<MonsterPanel2D> panels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		// Uses the first monster panel and the controller's current additional attack ratio.
		MissionGlobal.Attack.StartAttack(new ProcAttack(ProcAttack.ProcType.MonsterConfusion, panels[0], MissionGlobal.Controller.AdditionalAttackRatio(), null));
	}

	private void TestBomb() {
		List<EnemyPanel2D> panels = MissionGlobal.Stage.GUI2D.EnemyPanels;
		// Drops a bomb under the first enemy panel at its drop position, then sets its damage to
		// 500 and zeroes its rotation.
		Bomb bomb = MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget(panels[0], panels[0].DropCoinPosition, DropObjectType.Bomb) as Bomb;
		bomb.Damage = 500;
		bomb.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
	}

	/// <summary>
	/// Builds a dummy skill owned by the monster on panel 2, starts it, then adds it to that
	/// panel's active skills.
	/// </summary>
	private void SkillTest(int SkillId, float SkillTime, int SkillValue, int SkillLevel, int SkillLevelUpValue, int SkillLevelUpTarget) {
		DummyMonsterSkillInfo skill = new DummyMonsterSkillInfo(SkillId, SkillTime, SkillValue, SkillLevel, SkillLevelUpValue, SkillLevelUpTarget);
		skill.SetOwner(MissionGlobal.Stage.GUI2D.GetMonsterPanel(2).GetMonsterInfo());

		MissionGlobal.Skill.StartSkill(skill);
		MissionGlobal.Stage.GUI2D.GetMonsterPanel(2).AddActiveSkill(skill);
	}

	/// <summary>
	/// Starts a dummy leader skill owned by the team's first monster.
	/// </summary>
	private void LeaderSkillTest(int SkillId, int SkillValue) {
		// 前準備
		MonsterInfo mi = MissionGlobal.Mission.MyMonsterTeam.GetMonster(0);

		DummyLeaderSkillInfo leader_skill = new DummyLeaderSkillInfo(mi, SkillId, SkillValue);
		MissionGlobal.LeaderSkill.StartLeaderSkill(leader_skill);
	}

	/// <summary>
	/// Targets the locked-on enemy, or else the first enemy with HP above zero. If none is locked
	/// on and all are dead, panel stays null and is passed on as it is. SkillValueSub goes in the
	/// third argument, where EnemySkillTest passes the skill time.
	/// </summary>
	private void EnemySkillTest(int SkillId, int SkillValue, int SkillValueSub) {
		// 前準備
		EnemyPanel2D panel = MissionGlobal.Stage.GUI2D.GetLockOnEnemy();

		if (panel == null) {
			var enemyPanels = MissionGlobal.Stage.GUI2D.EnemyPanels;
			for(int i = 0; i < enemyPanels.Count; i++) {
				// 死んでたら選ばない
				if (enemyPanels[i].GetMonsterInfo().GetHP() <= 0) {
					continue;
				}

				panel = enemyPanels[i];
				break;
			}
		}

		MissionGlobal.EnemySkill.RegistEnemySkill(
			SkillId,
			SkillValue,
			SkillValueSub,
			"Test-" + SkillId,
			"Test-" + SkillId,
			panel,
			MissionGlobal.Mission.CurrentRoundId );

		MissionMessageProxy.SendToAll(MissionMessage.OnRoundInit, null);
		MissionMessageProxy.SendToAll(MissionMessage.OnRoundStart, null);
	}

	//状態定義
	public enum State {
		Ready,
		Proc01,
		Wait02,
		Proc02,
	}
}
