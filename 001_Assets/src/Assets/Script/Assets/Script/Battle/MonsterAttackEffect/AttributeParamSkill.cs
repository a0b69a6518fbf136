/*
 * Overrides monster attributes through two SkillTimeCheckers: a team-wide one for 143–148 and 216,
 * and a per-owner one for 215. UpdateSequence drains the StartSkill queue, cancels enemy
 * attribute-change skills, stores each skill and shows its effect. On frames with an empty queue,
 * only the team-wide checker counts down while it has entries; otherwise the per-owner one counts
 * down. ChangeAttribute is the read side, returning the new attribute or 0 for none, and
 * IsEnableEffect builds on it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 属性技エフェクト中のスキル
/// </summary>
public class AttributeParamSkill : AbstractSkillController {
		
	private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
		
	/// <summary>全体属性変更</summary>
	private SkillTimeChecker timeAllAttribute = new SkillTimeChecker();
	/// <summary>単体属性変更</summary>
	private SkillTimeChecker timeSingleAttribute = new SkillTimeChecker();
	
		
	public override bool HasSkill(MonsterSkillInfo skillInfo) {
		
		int skillId = skillInfo.GetId();
		
		if (skillId == 143 || skillId == 144 || skillId == 145 || skillId == 146 || skillId == 147 || skillId == 148 
				|| skillId == 216 || skillId == 215) {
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
					
					if (skillId == 143 || skillId == 144 || skillId == 145 || skillId == 146 || skillId == 147 || skillId == 148) {
						MissionGlobal.EnemySkill.ForceCancelChangeAttributeSkills();
						timeAllAttribute.Add(skill);
						PutBuildUpEffect2MonsterAll();
					}
					
					if (skillId == 216) {
						MissionGlobal.EnemySkill.ForceCancelChangeAttributeSkills();
						// 216 follows the locked-on enemy, so a target is locked on as soon as the
						// skill starts.
						MissionGlobal.Stage.GUI2D.AutoLockOnLeft();
						timeAllAttribute.Add(skill);
						PutBuildUpEffect2MonsterAll();
					}
					
					if (skillId == 215) {
						// 215 cancels enemy attribute changes only on the owner's panel and merges
						// into the owner's entry.
						MissionGlobal.EnemySkill.ForceCancelChangeAttributeSkills(MissionGlobal.Stage.GUI2D.GetMonsterPanel(skill.GetOwner()));
						MissionGlobal.Stage.GUI2D.AutoLockOnLeft();
						MonsterSkillInfo mergedSkill = timeSingleAttribute.MergeTime(skill);
						if (mergedSkill != skill) {
							AddActiveSkill(mergedSkill, skill.GetOwner());
						}
						PutBuildUpEffect2Monster(skill.GetOwner());
					}
				}
			}
		} else {
			if (timeAllAttribute.Count > 0) {
				timeAllAttribute.MinusTimeAndClear(Time.deltaTime, true);
			} else {
				timeSingleAttribute.MinusTimeParallelAndClear(Time.deltaTime);
			}
		}
	}
	
	/// <summary>
	/// 属性変更スキルを反映する
	/// </summary>
	/// <param name="mi">MonsterInfo</param>
	/// <returns>変更後の属性値</returns>
	public int ChangeAttribute(MonsterInfo mi) {
		
		// Team-wide skills take precedence over the single-owner one, and only the top enabled
		// entry is considered.
		MonsterSkillInfo skill = timeAllAttribute.GetTopEnableSkill(true);
		if (skill != null) {
			switch (skill.GetId()) {
			/* 143: 属性変更（右）*/
			case 143: return 1;
			/* 144: 属性変更（左）*/
			case 144: return 2;
			/* 145: 属性変更（上）*/
			case 145: return 3;
			/* 146: 属性変更（下）*/
			case 146: return 4;
			/* 147: 属性変更（中央）*/
			case 147: return 5;
			/* 148: 属性変更（ランダム）*/
			case 148: return 6;
			case 216:
				EnemyPanel2D target = MissionGlobal.Stage.GUI2D.GetLockOnEnemy();
				if (target != null) {
					// 216 and 215 take the attribute returned by GetProfitableAttribute for the
					// locked-on enemy's attribute after skills. With no locked-on enemy, the
					// team-wide case falls through to the single-owner checker.
					return AttackLogic.GetProfitableAttribute(AttackLogic.GetAttributeAfterSkills(target.GetMonsterInfo()));
				}
				break;
			}
		}
		
		skill = timeSingleAttribute.GetTopEnableSkill(mi, true);
		if (skill != null) {
			switch (skill.GetId()) {
			case 215:
				EnemyPanel2D target = MissionGlobal.Stage.GUI2D.GetLockOnEnemy();
				if (target != null) {
					return AttackLogic.GetProfitableAttribute(AttackLogic.GetAttributeAfterSkills(target.GetMonsterInfo()));
				}
				break;
			}
		}
		// A return of 0 means no attribute change, and IsEnableEffect relies on that.
		return 0;
	}
	
	public override void ForceCancel() {
		timeAllAttribute.ClearAndSetAllZeroTime();
		timeSingleAttribute.ClearAndSetAllZeroTime();
	}
	
	public override void ForceCancelByOwner(MonsterInfo mi) {
		timeAllAttribute.AllCancelByOwner(mi);
		timeSingleAttribute.AllCancelByOwner(mi);
	}
	
	public override bool IsEnableEffect(MonsterInfo mi) {
		if (ChangeAttribute(mi) != 0) {
			return true;
		}
		return false;
	}
	
	public override void OnMessage(MissionMessage type, object msg) {
		switch (type) {
		case MissionMessage.OnRoundStart:
		case MissionMessage.OnDeadEnemy:
			// Only the skills that read the lock-on target, 216 and 215, trigger a new lock-on
			// after a round start or an enemy death.
			if (timeAllAttribute.ContainSkillId(216) || timeSingleAttribute.ContainSkillId(215)) {
				MissionGlobal.Stage.GUI2D.AutoLockOnLeft();
			}
			break;
		}
	}
}
