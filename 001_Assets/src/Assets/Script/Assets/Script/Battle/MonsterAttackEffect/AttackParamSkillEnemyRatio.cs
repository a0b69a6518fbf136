/*
 * Queues enemy-side attack skills 180, 181 and 250 through StartSkill and applies them in
 * UpdateSequence, which records each one in a single SkillTimeChecker after cancelling enemy
 * power-up skills. Attack code then calls GetEnemyAttackRatio and DamageExchange. Both read only
 * the checker's top enabled skill, so an active 250 and an active 180/181 never take effect at the
 * same time. On frames where the queue held skills, the checker is not given Time.deltaTime.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 攻撃倍率スキル(敵)の処理
/// </summary>
public class AttackParamSkillEnemyRatio : AbstractSkillController {
		
	private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
		
	private SkillTimeChecker timeEnemyAttackDown = new SkillTimeChecker();
		
		
	public override bool HasSkill(MonsterSkillInfo skillInfo) {
		
		int skillId = skillInfo.GetId();
		
		if (skillId == 180 || skillId == 181 || skillId == 250) {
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
					
					// 180 and 181 also spread the effect display to every enemy, while 250 only
					// marks its owner.
					if (skillId == 180 || skillId == 181) {
						MissionGlobal.EnemySkill.ForceCancelPowerUpSkills();
						timeEnemyAttackDown.Add(skill);
						
						PutBuildUpEffect2Monster(skill.GetOwner());
						
						AddEffectSkillEnemyAll(skill);
						PutEnemySkillEffectAll();
					}
					
					if (skillId == 250) {
						MissionGlobal.EnemySkill.ForceCancelPowerUpSkills();
						timeEnemyAttackDown.Add(skill);
						
						PutBuildUpEffect2Monster(skill.GetOwner());
					}
				}
			}
		} else {
			timeEnemyAttackDown.MinusTimeAndClear(Time.deltaTime, true);
		}
	}
	
	/// <summary>
	/// 敵の攻撃倍率
	/// </summary>
	/// <returns>倍率</returns>
	public float GetEnemyAttackRatio() {
		
		float ratio = 1f;
		
		MonsterSkillInfo skill = timeEnemyAttackDown.GetTopEnableSkill(true);
		if (skill != null) {
			switch (skill.GetId()) {
			case 180: case 181:
				int skillValue = skill.GetSkillValue();
				if (skillValue > 0) {
					// A skill value of 30 gives 30 × -0.01 + 1 = 0.7. A value of zero or below
					// leaves the ratio at 1.
					ratio *= (skillValue * -0.01f + 1.0f);
				}
				break;
			}
		}
		return ratio;
	}
	
	public int DamageExchange(int original) {
		
		MonsterSkillInfo skill = timeEnemyAttackDown.GetTopEnableSkill(true);
		if (skill != null) {
			
			switch (skill.GetId()) {
			case 250:
				
				// Damage is capped at 3% of team max HP, truncated. With 5000 max HP the cap is
				// 150, so 400 becomes 150 while 100 stays 100.
				int dmg = (int) (MissionGlobal.Mission.MyMonsterTeam.GetHPMax() * 0.03f);
				if (dmg < original) {
					return dmg;
				}
				break;
			}
		}
		return original;
	}
	
	public override void ForceCancel() {
		timeEnemyAttackDown.ClearAndSetAllZeroTime();
	}
	
	public override void ForceCancelByOwner(MonsterInfo mi) {
		timeEnemyAttackDown.AllCancelByOwner(mi);
	}
	
	public override bool IsEnableEffect(MonsterInfo mi) {
		return timeEnemyAttackDown.ContainOwner(mi);
	}
}
