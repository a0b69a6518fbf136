/*
 * Tracks counter-attack skills (190 per owner, 248 team-wide) and attribute relay skills
 * (201–205). StartSkill queues them. UpdateSequence merges or adds them into three
 * SkillTimeCheckers, and on frames with an empty queue it advances their time with Time.deltaTime.
 * CheckCounterAttack walks the monster panels and triggers an attack for each monster that
 * IsCounterAttack accepts. GetAttackRelayAttribute supplies an attribute for an attacking panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 属性技エフェクト中のスキル
/// </summary>
public class AttackRelaySkill : AbstractSkillController {
		
	private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
		
	/// <summary>反撃</summary>
	private SkillTimeChecker timeCounterAttack = new SkillTimeChecker();
	
	/// <summary>全体反撃</summary>
	private SkillTimeChecker timeCounterAttackAll = new SkillTimeChecker();
	
	/// <summary>属性技返し</summary>
	private SkillTimeChecker timeAttackRelayAttribute = new SkillTimeChecker();
	
		
	public override bool HasSkill(MonsterSkillInfo skillInfo) {
		
		int skillId = skillInfo.GetId();
		
		if (skillId == 190 || skillId == 248 || skillId == 201 || skillId == 202 || skillId == 203 || skillId == 204 || skillId == 205) {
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
					
					if (skillId == 190) {
						MergeSkill(skill, timeCounterAttack);
					}
					if (skillId == 248) {
						timeCounterAttackAll.Add(skill);
					}
					if (skillId == 201 || skillId == 202 || skillId == 203 || skillId == 204 || skillId == 205) {
						MergeSkill(skill, timeAttackRelayAttribute);
					}
				}
			}
		} else {
			// While a team-wide counter is active, the per-owner counters stay paused.
			if (timeCounterAttackAll.Count > 0) {
				timeCounterAttackAll.MinusTimeAndClear(Time.deltaTime);
			} else {
				timeCounterAttack.MinusTimeParallelAndClear(Time.deltaTime);
			}
			timeAttackRelayAttribute.MinusTimeParallelAndClear(Time.deltaTime);
		}
	}
		
	public bool IsCounterAttack(MonsterInfo mi) {
		
		// A team-wide counter makes every monster counter-attack, regardless of owner.
		if (timeCounterAttackAll.Count > 0) {
			return true;
		}
		return timeCounterAttack.ContainOwner(mi);
	}
	
	public void CheckCounterAttack() {
		
		List<MonsterPanel2D> list = MissionGlobal.Stage.GUI2D.MonsterPanels;
		for (int i = 0; i < list.Count; i++) {
			
			if (IsCounterAttack(list[i].GetMonsterInfo())) {
				// ProcAttackMonster is called once for each qualifying panel, in panel list order.
				AttackController.ProcAttackMonster(list[i]);
			}
		}
	}
	
	public int GetAttackRelayAttribute(MonsterPanel2D attackPanel) {
		
		if (timeAttackRelayAttribute.Count > 0) {
			MonsterSkillInfo skill = timeAttackRelayAttribute.GetTopEnableSkill(attackPanel.GetMonsterInfo(), true);
			if (skill != null) {
				switch (skill.GetId()) {
				// Maps 201–205 to attributes 1–5. A return of -1 means no relay skill applies to
				// this panel's monster.
				case 201: return 1;
				case 202: return 2;
				case 203: return 3;
				case 204: return 4;
				case 205: return 5;
				}
			}
		}
		return -1;
	}
	
	public override void ForceCancel() {
		timeCounterAttackAll.ClearAndSetAllZeroTime();
		timeCounterAttack.ClearAndSetAllZeroTime();
		timeAttackRelayAttribute.ClearAndSetAllZeroTime();
	}
	
	public override void ForceCancelByOwner(MonsterInfo mi) {
		timeCounterAttackAll.AllCancelByOwner(mi);
		timeCounterAttack.AllCancelByOwner(mi);
		timeAttackRelayAttribute.AllCancelByOwner(mi);
	}
	
	private void MergeSkill(MonsterSkillInfo s, SkillTimeChecker time) {
		MonsterSkillInfo mergedSkill = time.MergeTime(s);
		// When MergeTime returns a different object, it is registered as active for the owner.
		if (mergedSkill != s) {
			AddActiveSkill(mergedSkill, s.GetOwner());
		}
		PutBuildUpEffect2Monster(s.GetOwner());
	}
	
	public override bool IsEnableEffect(MonsterInfo mi) {
		
		if (timeCounterAttackAll.Count > 0) {
			return true;
		}
		if (timeCounterAttack.ContainOwner(mi)) {
			return true;
		}
		// Unlike GetAttackRelayAttribute, this maps mi's current attribute back to a skill id and
		// checks whether any entry with that id exists, whoever owns it. An attribute outside 1–5
		// leaves the id at 0.
		int attribute = AttackLogic.GetAttributeAfterSkills(mi);
		int skillId = 0;
		switch (attribute) {
		case 1: skillId = 201; break;
		case 2: skillId = 202; break;
		case 3: skillId = 203; break;
		case 4: skillId = 204; break;
		case 5: skillId = 205; break;
		}
		if (timeAttackRelayAttribute.ContainSkillId(skillId)) {
			return true;
		}
		return false;
	}
}
