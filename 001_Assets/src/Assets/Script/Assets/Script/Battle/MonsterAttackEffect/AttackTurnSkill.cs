/*
 * Handles skills that change attack timing: pausing enemy countdowns for all enemies (171) or for
 * the locked-on one (199/1008), resetting every enemy's attack turn (172/1004), per-owner and team
 * attack wait (193, 195/1006), no-stop attack (210) and enemy count-up (251). StartSkill queues
 * them. UpdateSequence applies each skill once and stores lasting ones in SkillTimeCheckers, which
 * count down only on frames with an empty queue. Battle code queries the checkers through
 * IsStopEnemyCountDown, IsAttackWait, IsNoStopAttack and EnemyCountUpOnAttack, and a tap on a
 * monster panel can end an attack wait early. OnMessage re-locks a target when a round starts or
 * an enemy dies.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 攻撃ターンスキルの処理
/// </summary>
public class AttackTurnSkill : AbstractSkillController {
		
	private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
		
	/// <summary>共闘ゲージがスキルによって減少している時間</summary>
	private SkillTimeChecker timeStop = new SkillTimeChecker();
	private SkillTimeChecker timeStopSingle = new SkillTimeChecker();
	/// <summary>共闘ゲージがスキルによって増加中の時間</summary>
	private SkillTimeChecker timeAttackWait = new SkillTimeChecker();
	
	private SkillTimeChecker timeAttackWaitAll = new SkillTimeChecker();
	
	private SkillTimeChecker timeNoStopAttack = new SkillTimeChecker();
	
	private SkillTimeChecker timeEnemyCountUp = new SkillTimeChecker();
		
		
	public override bool HasSkill(MonsterSkillInfo skillInfo) {
		
		int skillId = skillInfo.GetId();
		
		if (skillId == 171 || skillId == 199 || skillId == 1008 || skillId == 172 || skillId == 1004 
				|| skillId == 193 || skillId == 195 || skillId == 1006 || skillId == 210 || skillId == 251) {
			return true;
		}
		return false;
	}
	
	public override void InitSkill() {
	}
	
	public override void StartSkill(MonsterSkillInfo skillInfo) {
		
		lock (queues) {
			queues.Enqueue(skillInfo);
		}
	}
	
	public override void UpdateSequence() {
		
		if (queues.Count > 0) {
			lock (queues) {
				while (queues.Count > 0) {
					
					MonsterSkillInfo skill = queues.Dequeue();
					
					int skillId = skill.GetId();
					
					if (skillId == 171) {
						timeStop.Add(skill);
						PutBuildUpEffect2Monster(skill.GetOwner());
						
						AddEffectSkillEnemyAll(skill);
						PutEnemySkillEffectAll();
					}
					
					if (skillId == 199 || skillId == 1008) {
						
						// The single stop affects only the locked-on enemy, so a target is locked
						// on the left immediately.
						timeStopSingle.Add(skill);
						
						PutBuildUpEffect2Monster(skill.GetOwner());
						
						MissionGlobal.Stage.GUI2D.AutoLockOnLeft();
					}
					
					if (skillId == 172 || skillId == 1004) {
						
						MissionGlobal.EnemySkill.ForceCancel(141);
						
						// 172/1004 act once and are never stored in a checker. The skill's own
						// remaining time is set to 0.
						skill.SetRemainingTime(0f);
						List<EnemyPanel2D> panels = MissionGlobal.Stage.GUI2D.EnemyPanels;
						for (int i = 0; i < panels.Count; i++) {
							EnemyPanel2D panel = panels[i];
							// An enemy whose turn counter is already at 0 or below gets the value
							// as its next maximum. Other enemies have their current counter
							// replaced, so value 2 sets a counter of 5 to 2.
							if (panel.GetMonsterInfo().GetAttackTurn() <= 0) {
								panel.GetMonsterInfo().NextAttackTurnMax = skill.GetSkillValue();
							} else {
								panel.GetMonsterInfo().SetAttackTurn(skill.GetSkillValue());
							}
						}
						PutEnemySkillEffectAll();
					}
					if (skillId == 193) {
						MergeSkill(skill, timeAttackWait);
					}
					if (skillId == 195 || skillId == 1006) {
						AddSkillAndEffectAll(skill, timeAttackWaitAll);
					}
					if (skillId == 210) {
						AddSkillAndEffectAll(skill, timeNoStopAttack);
					}
					
					if (skillId == 251) {
						
						MissionGlobal.EnemySkill.ForceCancel(141);
						
						AddSkillAndEffectAll(skill, timeEnemyCountUp);
					}
				}
			}
		} else {
			// The team-wide stop takes priority, and the single stop is frozen while it runs.
			if (timeStop.Count > 0) {
				timeStop.MinusTimeAndClear(Time.deltaTime);
			} else {
				timeStopSingle.MinusTimeAndClear(Time.deltaTime);
			}
			
			if (timeAttackWaitAll.Count > 0) {
				timeAttackWaitAll.MinusTimeAndClear(Time.deltaTime);
				// The cancellation notice for 195 appears on the frame the last team-wide entry is
				// cleared.
				if (timeAttackWaitAll.Count <= 0) {
					ShowCancelSkillInfomation(StaticMessage.GetMessage("$_SKILL_195_NAME"));
				}
			} else {
				int skillIdEnd = timeAttackWait.MinusTimeParallelAndClear(Time.deltaTime);
				// A positive return from the per-owner countdown triggers the 193 notice.
				if (skillIdEnd > 0) {
					ShowCancelSkillInfomation(StaticMessage.GetMessage("$_SKILL_193_NAME"));
				}
			}
			
			timeEnemyCountUp.MinusTimeAndClear(Time.deltaTime);
			
			timeNoStopAttack.MinusTimeAndClear(Time.deltaTime);
		}
	}
	
	public override void ForceCancel() {
		timeStop.ClearAndSetAllZeroTime();
		timeStopSingle.ClearAndSetAllZeroTime();
		timeAttackWait.ClearAndSetAllZeroTime();
		timeAttackWaitAll.ClearAndSetAllZeroTime();
		timeNoStopAttack.ClearAndSetAllZeroTime();
		timeEnemyCountUp.ClearAndSetAllZeroTime();
	}
	
	public override void ForceCancelByOwner(MonsterInfo mi) {
		timeStop.AllCancelByOwner(mi);
		timeStopSingle.AllCancelByOwner(mi);
		timeAttackWait.AllCancelByOwner(mi);
		timeAttackWaitAll.AllCancelByOwner(mi);
		timeNoStopAttack.AllCancelByOwner(mi);
		timeEnemyCountUp.AllCancelByOwner(mi);
	}
	
	public override bool IsEnableEffect(MonsterInfo mi) {
		
		if (timeStop.ContainOwner(mi)) {
			return true;
		}
		if (timeStopSingle.ContainOwner(mi)) {
			return true;
		}
		if (timeAttackWait.ContainOwner(mi)) {
			return true;
		}
		if (timeAttackWaitAll.Count > 0) {
			return true;
		}
		if (timeNoStopAttack.ContainOwner(mi)) {
			return true;
		}
		if (timeEnemyCountUp.Count > 0) {
			return true;
		}
		return false;
	}
	public override bool IsEnableTapableEffect(MonsterInfo mi) {
		
		// Only attack-wait skills owned by mi make its panel tappable.
		if (timeAttackWaitAll.ContainOwner(mi)) {
			return true;
		}
		if (timeAttackWait.ContainOwner(mi)) {
			return true;
		}
		return false;
	}
	
	public override bool InterruptOnTapMonsterPanelEvent(MonsterPanel2D panel) {
		
		// 最優先となる「全体スピード変更」スキルを発動する
		if (_InterruptOnTapMonsterPanelEvent(panel.GetMonsterInfo(), timeAttackWaitAll)) {
			return true;
		}
		if (_InterruptOnTapMonsterPanelEvent(panel.GetMonsterInfo(), timeAttackWait)) {
			return true;
		}
		
		return false;
	}
	
	private bool _InterruptOnTapMonsterPanelEvent(MonsterInfo mi, SkillTimeChecker time) {
		
		if (time.Count <= 0) {
			return false;
		}
		MonsterSkillInfo skill = time.GetTopEnableSkill(mi, true);
		if (skill != null) {
			// Leaves 0.01 seconds so the skill ends on the next countdown. The team-wide checker
			// is tried first, and one tap shortens at most one skill.
			skill.SetRemainingTime(0.01f);
			return true;
		}
		return false;
	}
	
	public bool IsStopEnemyCountDown(EnemyPanel2D panel) {
		
		// The team-wide stop is judged by the integer remaining time. The single stop needs a
		// positive remaining time and a non-null, locked-on panel.
		if (timeStop.GetRemainingTimeInt() > 0) {
			return true;
		}
		if (timeStopSingle.GetRemainingTime() > 0 && panel != null && panel.IsLockOn()) {
			return true;
		}
		return false;
	}
	public bool IsAttackWait(MonsterInfo mi) {
		if (timeAttackWaitAll.GetRemainingTime() > 0) {
			return true;
		}
		return timeAttackWait.ContainOwner(mi);
	}
	public bool IsNoStopAttack() {
		if (timeNoStopAttack.GetRemainingTime() > 0) {
			return true;
		}
		return false;
	}
	
	public void EnemyCountUpOnAttack(EnemyPanel2D target) {
		if (timeEnemyCountUp.Count > 0) {
			EnemyMonsterInfo mi = target.GetMonsterInfo();
			// Adds one turn wherever the delay currently lives. A counter of 3 becomes 4. With
			// counter 0 and next max 5, the next max becomes 6. With both at 0 and max 4, the next
			// max becomes 5.
			if (mi.GetAttackTurn() > 0) {
				mi.SetAttackTurn(mi.GetAttackTurn() + 1);
			} else if (mi.NextAttackTurnMax > 0) {
				mi.NextAttackTurnMax++;
			} else {
				mi.NextAttackTurnMax = mi.GetAttackTurnMax() + 1;
			}
		}
	}
	
	private void MergeSkill(MonsterSkillInfo s, SkillTimeChecker time) {
		MonsterSkillInfo mergedSkill = time.MergeTime(s);
		if (mergedSkill != s) {
			AddActiveSkill(mergedSkill, s.GetOwner());
		}
		PutBuildUpEffect2Monster(s.GetOwner());
	}
	private void AddSkillAndEffectAll(MonsterSkillInfo s, SkillTimeChecker time) {
		time.Add(s);
		PutBuildUpEffect2MonsterAll();
	}
	
	public override void OnMessage(MissionMessage type, object msg) {
		switch (type) {
		case MissionMessage.OnRoundStart:
		case MissionMessage.OnDeadEnemy:
			
			// While a single stop is active, a new round or a dead enemy triggers a fresh lock-on
			// on the left.
			if (timeStopSingle.Count > 0) {
				MissionGlobal.Stage.GUI2D.AutoLockOnLeft();
			}
			break;
		}
	}
}
