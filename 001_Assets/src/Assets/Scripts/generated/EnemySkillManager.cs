/*
 * Keeps every registered enemy skill in one list and passes mission messages to them. It answers
 * the battle's questions by scanning that list. These cover whether a skill is enabled, attack
 * multipliers for both sides, attribute overrides, the damage cap, forced lock-on and the coin
 * bonus. Answers depend on each skill's current IsEnable, SkillId, Owner and IsTarget, so they
 * change as skills fire or are cancelled. The ForceCancel methods cancel skills in groups picked
 * by skill id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillManager {
	/// <summary>
	/// Entries stay in registration order, so first-match lookups return the earliest registered
	/// skill, while ChangeAttribute and ChangeAttributeEnemy let the last match win.
	/// </summary>
	public List<AbstractEnemySkill> skills = new List<AbstractEnemySkill>();

	public EnemySkillManager() {
	}

	public void RegistEnemySkill(int skillId, int skillValue, int skillValueSub, string skillName, string skillDesc, EnemyPanel2D panel, int roundId) {
		// When the factory returns null, the call has no effect.
		AbstractEnemySkill enemySkill = EnemySkillFactory.Create(skillId, skillValue, skillValueSub, skillName, skillDesc, panel, roundId);
		if (enemySkill != null) {
			skills.Add(enemySkill);
		}
	}

	public void OnMessageRoundEnemies(MissionMessage type, object msg) {
		if (skills.Count == 0) {
			return;
		}

		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			// Round-wide messages reach only skills flagged for the current round.
			if (enemySkill.IsCurrentRound) {
				enemySkill.OnMessage(type, msg);
			}
		}
	}

	public void OnMessageEnemy(MissionMessage type, object msg, EnemyPanel2D to) {
		if (skills.Count == 0) {
			return;
		}

		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			// Per-enemy messages go to every skill owned by that panel, whatever its round flag.
			if (enemySkill.Owner == to) {
				enemySkill.OnMessage(type, msg);
			}
		}
	}

	public bool HasEnableSkill(int skillId) {
		return HasEnableSkill(skillId, null);
	}

	/// <summary>
	/// A null owner matches a skill on any enemy, and a negative id always gives false.
	/// </summary>
	public bool HasEnableSkill(int skillId, EnemyPanel2D owner) {
		if (skillId < 0) return false;

		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			if (owner == null) {
				if (enemySkill.SkillId == skillId && enemySkill.IsEnable) {
					return true;
				}
			} else {
				if (enemySkill.SkillId == skillId && enemySkill.IsEnable && enemySkill.Owner == owner) {
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Matching goes through IsTarget, which differs per skill: PowerDown checks its Targets list,
	/// PowerUpBoth and LowComboBlock return IsEnable, and many others return false.
	/// </summary>
	public bool IsEnableSkill(int skillId, MonsterInfo mi) {
		if (mi == null || skills.Count <= 0) return false;

		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			if (enemySkill.IsEnable && enemySkill.SkillId == skillId && enemySkill.IsTarget(mi))
				return true;
		}
		return false;
	}

	public bool DisablePlayerSkill() {
		return HasEnableSkill(EnemySkillId.SkillCancel);
	}

	/// <summary>
	/// Returns 0 when no enabled skill targets mi or when every lookup gives 0; otherwise the last
	/// nonzero attribute in list order wins.
	/// </summary>
	public int ChangeAttribute(MonsterInfo mi) {
		int attribute = 0;

		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			if (!enemySkill.IsEnable) continue;
			if (!enemySkill.IsTarget(mi)) continue;

			int newAttribute = EnemySkillAttribute.GetAttributeBySkillId(enemySkill.SkillId);
			if (newAttribute != 0) {
				attribute = newAttribute;
			}
		}

		return attribute;
	}

	public float AttackRatioEnemy(EnemyMonsterInfo mi) {
		
		// スキルで消された
		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			if (enemySkill.IsEnable && 
				enemySkill.SkillId == EnemySkillId.PowerZeroOther && 
				enemySkill.Owner.GetMonsterInfo() != mi) {
				return 0f;
			}
		}
		
		// 攻撃力ＵＰ
		float attackRatio = 1f;
		
		// PowerUp and PowerUpBoth boost every enemy, but a PowerUpOnDamaged boost counts only for
		// its owner. For example, PowerUp 30 plus PowerUpBoth 20 plus the owner's BoostPoint 10
		// gives 1 + 0.3 + 0.2 + 0.1 = 1.6.
		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			if (!enemySkill.IsEnable) continue;
			
			if (enemySkill.SkillId == EnemySkillId.PowerUp || 
				enemySkill.SkillId == EnemySkillId.PowerUpBoth) {
				attackRatio += enemySkill.SkillValue * 0.01f;
			}
			// 受けた際の攻撃力アップ
			if (enemySkill.SkillId == EnemySkillId.PowerUpOnDamaged && enemySkill.Owner.GetMonsterInfo() == mi) {
				EnemySkillPowerUpOnDamaged s = enemySkill as EnemySkillPowerUpOnDamaged;
				if (s != null) {
					attackRatio += s.BoostPoint * 0.01f;
				}
			}
		}
		
		return attackRatio;
	}
	
	public float AttackRatioPlayer(MonsterInfo attacker, EnemyMonsterInfo defenser) {
		if (IsEnableSkill(EnemySkillId.PowerZeroOther, attacker)) {
			// 攻撃封印
			return 0;
		}
		
		if (attacker != null && defenser != null) {
			int attackerA = AttackLogic.GetAttributeAfterSkills(attacker);
			int defenserA = AttackLogic.GetAttributeAfterSkills(defenser);
			
			// 防御有利？
			for (int i = 0; i < skills.Count; ++i) {
				AbstractEnemySkill enemySkill = skills[i];
				if (!enemySkill.IsEnable) continue;
				
				if (enemySkill.SkillId == EnemySkillId.PowerZeroAttribute && enemySkill.Owner.GetMonsterInfo() == defenser) {
					float attrRatio = AttackLogic.CompareAttribute(attackerA, defenserA);
					if (attrRatio < 1.3f) {
						return enemySkill.SkillValue * 0.01f;
					}					
				}
			}
		}
		
		// 攻撃力ダウン
		float powerDown = 0f;
		float attackRatio = 1f;
		
		// For example, PowerDown skills of 40 and 70 on the attacker add up to 1.1, which is
		// capped to 0.95, and a PowerUpBoth of 20 then gives 0.05 × 1.2 = 0.06.
		for (int i = 0; i < skills.Count; ++i) {			
			AbstractEnemySkill enemySkill = skills[i];
			if (!enemySkill.IsEnable) continue;
			
			if (enemySkill.SkillId == EnemySkillId.PowerDown && enemySkill.IsTarget(attacker)) {
				// powerDownを蓄積していく仕組みに変更(防御大キャラ+攻撃力SDキャラへの対策のため)
				powerDown += enemySkill.SkillValue * 0.01f;
			}
			
			if (enemySkill.SkillId == EnemySkillId.PowerUpBoth) {
				attackRatio += enemySkill.SkillValue * 0.01f;
			}
		}
		
		// The cap applies only at 1 or more; a sum of 0.9 stays 0.9 and gives 0.1.
		if (powerDown >= 1f) {
			powerDown = 0.95f; // 永久封印は防ぐ
		}

		float ret = (1f - powerDown) * attackRatio;
		return ret;
	}
	
	/// <summary>
	/// Only Chameleon skills owned by this enemy count, and the last match wins; 0 means no change.
	/// </summary>
	public int ChangeAttributeEnemy(EnemyMonsterInfo mi) {
		int attribute = 0;
		
		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			if (!enemySkill.IsEnable) continue;

			if (enemySkill.SkillId == EnemySkillId.Chameleon && enemySkill.Owner.GetMonsterInfo() == mi) {
				EnemySkillChameleon s = enemySkill as EnemySkillChameleon;
				if (s != null) {
					attribute = s.Attribute;
				}
			}
		}
		
		return attribute;
	}

	public int DamageExchange(EnemyPanel2D enemyPanel, int original) {
		if (HasEnableSkill(EnemySkillId.DamageLimit, enemyPanel))
		{
			// For example, an HPMax of 1234 gives ceil(123.4) = 124, so a hit of 500 becomes 124
			// and a hit of 100 stays 100.
			int maxDamage = Mathf.CeilToInt(enemyPanel.GetMonsterInfo().GetHPMax() * 0.1f);

			if (maxDamage < original)
			{
				return maxDamage;
			}
		}		
		return original;
	}
	
	/// <summary>
	/// Returns the owner of the first enabled LockOnLimit in list order, or null when none is
	/// enabled.
	/// </summary>
	public EnemyPanel2D ForceLockOnEnemy() {
		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			if (!enemySkill.IsEnable) continue;

			if (enemySkill.SkillId == EnemySkillId.LockOnLimit) {
				return enemySkill.Owner;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns 0 with no defender or no enabled NoCoin skill on it. It returns SkillValue when the
	/// attributes match after skills, and -1 when they differ. A null attacker counts as matching.
	/// </summary>
	public int BounusGoldCoin(MonsterPanel2D attacker, EnemyPanel2D defenser) {
		if (defenser == null) return 0;
		
		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			if (!enemySkill.IsEnable) continue;

			if (enemySkill.SkillId == EnemySkillId.NoCoin && enemySkill.Owner == defenser) {
				int defenderAttribute = AttackLogic.GetAttributeAfterSkills(defenser.GetMonsterInfo());
				int attackerAttribute = 0;
				if (attacker != null) {
					attackerAttribute = AttackLogic.GetAttributeAfterSkills(attacker.GetMonsterInfo());
				} else {
					attackerAttribute = defenderAttribute;
				}
				
				if (attackerAttribute == defenderAttribute) { // 同属性
					return enemySkill.SkillValue;
				} else {
					return -1;
				}
			}
		}
		
		return 0;
	}
	
	// 敵単独の効果をリセット
	public void ForceReset(EnemyPanel2D owner) {
		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			// Only skills whose Owner is this exact panel are reset.
			if (enemySkill.Owner == owner) {
				enemySkill.ForceReset();
			}
		}
	}
	
	// 予言ゲージリセット時の強制解除
	public void ForceCancelChangeAttributeSkills() {
		ForceCancelChangeAttributeSkills(null);
	}
	
	/// <summary>
	/// A null target cancels each matching skill as a whole; otherwise only that one target is
	/// released.
	/// </summary>
	public void ForceCancelChangeAttributeSkills(MonsterPanel2D target) {
		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			switch (enemySkill.SkillId) {
			case EnemySkillId.AllFlare:
			case EnemySkillId.AllAqua:
			case EnemySkillId.AllTree:
			case EnemySkillId.AllDark:
			case EnemySkillId.AllLight:
				if (target == null) {
					enemySkill.ForceCancel();
				} else {
					enemySkill.ForceCancel(target);
				}
				break;
			}
		}
	}
	
	// 毎ラウンドのリセット時の強制解除
	public void ForceCancelPowerDownEnemySkills() {
		ForceCancelPowerDownEnemySkills(null);
	}
	
	public void ForceCancelPowerDownEnemySkills(MonsterPanel2D target) {
		// The same null-target rule applies here, for PowerDown and PowerZeroOther.
		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			if (enemySkill.SkillId == EnemySkillId.PowerDown || 
				enemySkill.SkillId == EnemySkillId.PowerZeroOther) {
				
				if (target == null) {
					enemySkill.ForceCancel();
				} else {
					enemySkill.ForceCancel(target);
				}
			}
		}
	}
	
	// パワーアップの強制解除
	public void ForceCancelPowerUpSkills() {
		// Each of these is cancelled as a whole; no per-target form exists.
		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			switch (enemySkill.SkillId) {
			case EnemySkillId.PowerUp:
			case EnemySkillId.PowerUpOnDamaged:
			case EnemySkillId.PowerUpBoth:
				enemySkill.ForceCancel();
				break;
			}
		}
	}
	
	// 特定スキルの強制解除
	public void ForceCancel(int skillId) {
		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			if (enemySkill.SkillId == skillId) {
				enemySkill.ForceCancel();
			}
		}
	}
	
	public void ForceCancel(int skillId, MonsterPanel2D target) {
		// Unlike the other target overloads, a null target cancels nothing here.
		if (target == null) return;
		
		for (int i = 0; i < skills.Count; ++i) {
			AbstractEnemySkill enemySkill = skills[i];
			if (enemySkill.SkillId == skillId) {
				enemySkill.ForceCancel(target);
			}
		}
	}
	
	// 全強制解除
	public void ForceCancelAll() {
		// Calls the whole-skill ForceCancel on every entry, whatever its owner or round.
		for (int i = 0; i < skills.Count; ++i) {
			skills[i].ForceCancel();
		}
	}
}
