/*
 * Handles skill 141. StartSkill queues it, and UpdateSequence records it, shows the power-up
 * effect on the whole team and cancels enemy power-down skills. GetAdditionalAttackPoint then
 * turns the top active entry into a flat attack bonus. The checker only receives Time.deltaTime on
 * frames where the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 攻撃力加算スキルの処理
/// </summary>
public class AttackParamSkillPoint : AbstractSkillController {
		
	private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
		
	private SkillTimeChecker timeOneForAll = new SkillTimeChecker();
		
	
	public override bool HasSkill(MonsterSkillInfo skillInfo) {
		
		int skillId = skillInfo.GetId();
		
		if (skillId == 141) {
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
					
					if (skillId == 141) {
						timeOneForAll.Add(skill);
						PutBuildUpEffect2MonsterAll();
						MissionGlobal.EnemySkill.ForceCancelPowerDownEnemySkills();
					}
				}
			}
		} else {
			timeOneForAll.MinusTimeAndClear(Time.deltaTime, true);
		}
	}
	
	public int GetAdditionalAttackPoint(MonsterInfo mi) {
		
		MonsterSkillInfo skill = timeOneForAll.GetTopEnableSkill(true);
		if (skill == null || skill.GetOwner() == null) {
			return 0;
		}
		MonsterInfo ownerMi = skill.GetOwner();
		int ownerAttribute = AttackLogic.GetAttributeAfterSkills(ownerMi);
		
		// The bonus is the owner's own attack scaled by the owner's ratio, its attribute ratio and
		// its leader ratio, then truncated. For example, 1000 × 1.5 × 1.2 × 2 = 3600.
		return (int) (ownerMi.AttackPoint * MissionGlobal.Skill.AttackParamRatio.GetAttackRatio(ownerMi) 
			* MissionGlobal.Skill.AttackParamAttribute.GetAttributeRatio(ownerAttribute) * MissionGlobal.LeaderSkill.AttackRatio(ownerMi));
	}
	
	public override void ForceCancel() {
		timeOneForAll.ClearAndSetAllZeroTime();
	}
	
	public override void ForceCancelByOwner(MonsterInfo mi) {
		timeOneForAll.AllCancelByOwner(mi);
	}
	
	public override bool IsEnableEffect(MonsterInfo mi) {
		// Any active entry counts for every monster, whoever owns it.
		if (timeOneForAll.Count > 0) {
			return true;
		}
		return false;
	}
}
