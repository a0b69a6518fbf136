/*
 * Combines several attack-multiplier skills, each kept in its own SkillTimeChecker: single-owner
 * power (125/126), team power (127/128), attribute-colour power (191, 194), risky attack for a
 * single owner (211) and for the team (212), and same-attack-turn power (208). StartSkill only
 * queues. UpdateSequence drains the queue, merges per-owner skills or adds team-wide ones, shows
 * effects and cancels enemy power-down skills on the affected panels. GetAttackRatio and
 * GetRiskyAttackRatio are the read side used when an attack is computed. Countdown happens only on
 * frames where the queue was empty, and while a team-wide checker has entries, its single-owner
 * counterpart is not ticked.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 攻撃倍率スキルの処理
/// </summary>
public class AttackParamSkillRatio : AbstractSkillController {
		
	private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
		
	private SkillTimeChecker timePower = new SkillTimeChecker();
	private SkillTimeChecker timePowerAll = new SkillTimeChecker();
	private SkillTimeChecker timeColorPower = new SkillTimeChecker();
	private SkillTimeChecker timeColorHighPower = new SkillTimeChecker();
	private SkillTimeChecker timeRiskyAttack = new SkillTimeChecker();
	private SkillTimeChecker timeRiskyAttackAll = new SkillTimeChecker();
	
	private SkillTimeChecker timePowerSameAttackCoin = new SkillTimeChecker();
	
	
	public override bool HasSkill(MonsterSkillInfo skillInfo) {
		
		int skillId = skillInfo.GetId();
		
		if (skillId == 125 || skillId == 126 || skillId == 127 || skillId == 128 || skillId == 191 || skillId == 194 
				|| skillId == 211 || skillId == 212 || skillId == 208) {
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
					
					if (skillId == 125 || skillId == 126) {
						MergePowerSkill(skill, timePower);
						ForceCancelPowerDownEnemySkills(skill.GetOwner());
					}
					if (skillId == 127 || skillId == 128) {
						timePowerAll.Add(skill);
						PutBuildUpEffect2MonsterAll();
						MissionGlobal.EnemySkill.ForceCancelPowerDownEnemySkills();
					}
					if (skillId == 191) {
						MergePowerSkill(skill, timeColorPower);
						ForceCancelPowerDownEnemySkills(skill.GetOwner());
					}
					if (skillId == 194) {
						MergePowerSkill(skill, timeColorHighPower);
						ForceCancelPowerDownEnemySkills(skill.GetOwner());
					}
					if (skillId == 211) {
						MergePowerSkill(skill, timeRiskyAttack);
						ForceCancelPowerDownEnemySkills(skill.GetOwner());
					}
					if (skillId == 212) {
						timeRiskyAttackAll.Add(skill);
						PutBuildUpEffect2MonsterAll();
						MissionGlobal.EnemySkill.ForceCancelPowerDownEnemySkills();
					}
					if (skillId == 208) {
						// 208 clears enemy power-downs on every team member whose attack turn max
						// matches the owner's, because those are the monsters
						// GetRatioSameAttackCoin boosts.
						int attackTurnMax = skill.GetOwner().GetAttackTurnMax();
						MonsterTeamInfo mti = MissionGlobal.Mission.MyMonsterTeam;
						for (int i = 0; i < mti.Count(); i++) {
							MonsterInfo targetMi = mti.GetMonster(i);
							if (targetMi.GetAttackTurnMax() == attackTurnMax) {
								ForceCancelPowerDownEnemySkills(targetMi);
							}
						}
						timePowerSameAttackCoin.Add(skill);
						PutBuildUpEffect2Monster(skill.GetOwner());
					}
				}
			}
		} else {
			timeColorPower.MinusTimeParallelAndClear(Time.deltaTime);
			timeColorHighPower.MinusTimeParallelAndClear(Time.deltaTime);
			// The team-wide risky checker takes priority. While it has entries, timeRiskyAttack
			// keeps its remaining time unchanged.
			if (timeRiskyAttackAll.Count > 0) {
				timeRiskyAttackAll.MinusTimeAndClear(Time.deltaTime, true);
			} else {
				timeRiskyAttack.MinusTimeParallelAndClear(Time.deltaTime);
			}
			timePowerSameAttackCoin.MinusTimeAndClear(Time.deltaTime, true);
			// The same priority rule applies to power: single-owner power only counts down when no
			// team-wide power is active. This matches GetAttackRatio, which ignores timePower
			// while a team value is positive.
			if (timePowerAll.Count > 0) {
				timePowerAll.MinusTimeAndClear(Time.deltaTime, true);
			} else {
				timePower.MinusTimeParallelAndClear(Time.deltaTime);
			}
		}
	}
	
	private void ForceCancelPowerDownEnemySkills(MonsterInfo mi) {
		// If no panel is found for the monster, the call is skipped rather than passing null on.
		MonsterPanel2D panel = MissionGlobal.Stage.GUI2D.GetMonsterPanel(mi);
		if (panel != null) {
			MissionGlobal.EnemySkill.ForceCancelPowerDownEnemySkills(panel);
		}
	}
	
	public float GetAttackRatio(MonsterInfo mi) {
		
		float ratio = 1f;
		
		// A positive team-wide value replaces the single-owner power rather than stacking with it.
		// A value of 30 gives 1.3 whatever timePower holds.
		int allPower = timePowerAll.GetTopEnableSkillValue(true);
		if (allPower > 0) {
			ratio *= (allPower * 0.01f + 1.0f);
		} else {
			MonsterSkillInfo skill = timePower.GetTopEnableSkill(mi, true);
			if (skill != null) {
				ratio *= (skill.GetSkillValue() * 0.01f + 1.0f);
			}
		}
		
		// 属性色スキル
		ratio *= GetColorRatio(mi, timeColorPower);
		ratio *= GetColorRatio(mi, timeColorHighPower);
		
		// 同ターンの攻撃力アップ
		ratio *= GetRatioSameAttackCoin(mi);
		
		// The factors multiply. Team power 1.3 times a colour factor of 1.3 gives 1.69, before the
		// same-turn factor is applied.
		return ratio;
	}
	
	public float GetRiskyAttackRatio(MonsterInfo mi) {
		
		int rnd = 33;
		
		if (timeRiskyAttack.Count == 0 && timeRiskyAttackAll.Count == 0) {
			return 1f;
		}
		
		// The hit chance rises as team HP falls: 50 at 70% HP or more, 60 at 50–70%, 70 at 25–50%,
		// and 80 below that.
		float hpRatio = MissionGlobal.Mission.MyMonsterTeam.GetHPRatio();
		if (hpRatio >= 0.70f) {
			rnd = 50;
		} else if (hpRatio >= 0.50f) {
			rnd = 60;
		} else if (hpRatio >= 0.25f) {
			rnd = 70;
		} else {
			rnd = 80;
		}
		// The team-wide risky skill is checked first. When its value is positive, the single-owner
		// skill is not consulted.
		int allRatio = timeRiskyAttackAll.GetTopEnableSkillValue(true);
		if (allRatio > 0) {
			// Random.Range with ints returns 0 to 99, so rnd is the percent chance of a hit. A hit
			// with value 100 returns 2, and a miss returns 0.
			if (Random.Range(0, 100) < rnd) {
				return 1f + allRatio * 0.01f;
			} else {
				return 0f;
			}
		}
		
		MonsterSkillInfo skill = timeRiskyAttack.GetTopEnableSkill(mi, true);
		if (skill != null) {
			if (Random.Range(0, 100) < rnd) {
				return 1f + skill.GetSkillValue() * 0.01f;
			} else {
				return 0f;
			}
		}
		return 1f;
	}
	
	private float GetColorRatio(MonsterInfo mi, SkillTimeChecker time) {
		
		if (time.Count <= 0) {
			return 1f;
		}
		float ratio = 1f;
		MonsterSkillInfo skill = time.GetTopEnableSkill(mi, true);
		if (skill != null) {
			// The bonus grows with the number of same-attribute monsters. Value 10 with 3 matches
			// gives 0.1 × 3 + 1 = 1.3.
			ratio *= (skill.GetSkillValue() * 0.01f * GetSameAttributeNum(mi)) + 1f;
		}
		return ratio;
	}
	
	/// <summary>
	/// Counts monsters on both the player's team and the current enemy team whose attribute after
	/// skills equals mi's. mi itself is counted if it is in the team.
	/// </summary>
	private int GetSameAttributeNum(MonsterInfo mi) {
		
		int ret = 0;
		
		int myAttribute = AttackLogic.GetAttributeAfterSkills(mi);
		
		MonsterTeamInfo mti = MissionGlobal.Mission.MyMonsterTeam;
		for (int i = 0; i < mti.Count(); i++) {
			MonsterInfo targetMi = mti.GetMonster(i);
			
			int attribute = AttackLogic.GetAttributeAfterSkills(targetMi);
			if (myAttribute == attribute) {
				ret++;
			}
		}
		EnemyTeamInfo eti = MissionGlobal.Mission.CurrentEnemies;
		for (int i = 0; i < eti.Count(); i++) {
			EnemyMonsterInfo targetMi = eti.GetMonster(i);
			
			int attribute = AttackLogic.GetAttributeAfterSkills(targetMi);
			if (myAttribute == attribute) {
				ret++;
			}
		}
		return ret;
	}
	
	private float GetRatioSameAttackCoin(MonsterInfo mi) {
		// Only the top enabled entry is used. It boosts any monster whose attack turn max equals
		// its owner's, not only the owner.
		MonsterSkillInfo skill = timePowerSameAttackCoin.GetTopEnableSkill(true);
		if (skill == null) {
			return 1f;
		}
		if (skill.GetOwner().GetAttackTurnMax() == mi.GetAttackTurnMax()) {
			return 1f + skill.GetSkillValue() * 0.01f;
		}
		return 1f;
	}
	
	private void MergePowerSkill(MonsterSkillInfo s, SkillTimeChecker time) {
		// When MergeTime returns a different skill object than s, that object is registered as
		// active for s's owner through AddActiveSkill.
		MonsterSkillInfo mergedSkill = time.MergeTime(s);
		if (mergedSkill != s) {
			AddActiveSkill(mergedSkill, s.GetOwner());
		}
		PutBuildUpEffect2Monster(s.GetOwner());
		MissionGlobal.EnemySkill.ForceCancelPowerDownEnemySkills(MissionGlobal.Stage.GUI2D.GetMonsterPanel(s.GetOwner()));
	}
	
	public override void ForceCancel() {
		timePower.ClearAndSetAllZeroTime();
		timePowerAll.ClearAndSetAllZeroTime();
		timeColorPower.ClearAndSetAllZeroTime();
		timeColorHighPower.ClearAndSetAllZeroTime();
		timeRiskyAttack.ClearAndSetAllZeroTime();
		timeRiskyAttackAll.ClearAndSetAllZeroTime();
		timePowerSameAttackCoin.ClearAndSetAllZeroTime();
	}
	
	public override void ForceCancelByOwner(MonsterInfo mi) {
		timePower.AllCancelByOwner(mi);
		timePowerAll.AllCancelByOwner(mi);
		timeColorHighPower.AllCancelByOwner(mi);
		timeColorPower.AllCancelByOwner(mi);
		timeRiskyAttack.AllCancelByOwner(mi);
		timeRiskyAttackAll.AllCancelByOwner(mi);
		timePowerSameAttackCoin.AllCancelByOwner(mi);
	}
	
	public override bool IsEnableEffect(MonsterInfo mi) {
		// Team-wide checkers report an active effect for every monster. The same-turn skill counts
		// only if its factor exceeds 1.
		if (timePower.ContainOwner(mi)) {
			return true;
		}
		if (timePowerAll.Count > 0) {
			return true;
		}
		if (timeColorPower.ContainOwner(mi)) {
			return true;
		}
		if (timeColorHighPower.ContainOwner(mi)) {
			return true;
		}
		if (timeRiskyAttack.ContainOwner(mi)) {
			return true;
		}
		if (timeRiskyAttackAll.Count > 0) {
			return true;
		}
		if (GetRatioSameAttackCoin(mi) > 1f) {
			return true;
		}
		return false;
	}
}
