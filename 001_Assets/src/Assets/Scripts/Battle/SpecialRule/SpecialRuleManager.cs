/*
 * Gathers a battle's special rules and answers queries from them. Attack and HP-up rules pile up
 * in lists, and the factors of every matching rule are multiplied together. The compare-attribute
 * and enemy-skill rules each keep only the latest one registered. RegistRule checks every rule
 * against the player's team before storing it. Registering an HP-up rule at once recomputes each
 * team member's max-HP ratio.
 */
using System.Collections.Generic;

public class SpecialRuleManager {
	private List<SpecialRuleAttackRatio> AttackRatios = new List<SpecialRuleAttackRatio>();
	private List<SpecialRuleHPUpRatio> HPUpRatios = new List<SpecialRuleHPUpRatio>();
	private SpecialRuleCompareAttribute CompareAttributeLogic;
	private SpecialRuleUseEnemySkill UseEnemySkillRule;

	public void RegistRule(AbstractSpecialRuleInfo rule) {
		if (rule == null) {
			return;
		}

		// A rule whose condition fails against MyMonsterTeam now is dropped for good; nothing
		// checks it again later.
		if (!SpecialEffectConditionCheck.CheckCondition(rule.ConditionId, rule.ConditionValue, MissionGlobal.Mission.MyMonsterTeam)) {
			return;
		}

		switch(rule.GetRuleType()) {
		case AbstractSpecialRuleInfo.RuleType.AttackRatio:
			AttackRatios.Add(rule as SpecialRuleAttackRatio);
			break;
		case AbstractSpecialRuleInfo.RuleType.HPUp:
			HPUpRatios.Add(rule as SpecialRuleHPUpRatio);
			// Synced on every HP-up registration, so team ratios cover all HP rules stored so far.
			SyncHPUp();
			break;
		case AbstractSpecialRuleInfo.RuleType.CompareAttributeLogic:
			// A later compare-attribute rule replaces an earlier one; the same holds for the
			// enemy-skill rule below.
			CompareAttributeLogic = rule as SpecialRuleCompareAttribute;
			break;
		case AbstractSpecialRuleInfo.RuleType.UseEnemySkill:
			UseEnemySkillRule = rule as SpecialRuleUseEnemySkill;
			break;
		}
	}

	public bool UseEnemySkill() {
		if (UseEnemySkillRule != null) {
			return UseEnemySkillRule.Use();
		}
		
		return false;
	}

	/// <summary>
	/// With rules of 150 and 120 both matching, the result is 1.5 × 1.2 = 1.8. No rules, or no
	/// match, gives 1.
	/// </summary>
	public float AttackRatio(MonsterInfo mi) {
		if (AttackRatios.Count <= 0) {
			return 1;
		}

		float ratio = 1;

		for(int i = 0; i < AttackRatios.Count; i++) {
			var r = AttackRatios[i];
			if (r.IsTarget(mi)) {
				ratio *= r.GetAttackRatio();
			}
		}

		return ratio;
	}

	public void SyncHPUp() {
		if (HPUpRatios.Count <= 0) {
			return;
		}

		MonsterTeamInfo team = MissionGlobal.Mission.MyMonsterTeam;

		for(int i = 0; i < team.Count(); i++) {
			MonsterInfo mi = team.GetMonster(i);

			// Reset to 1 before multiplying, so repeated syncs rebuild the ratio instead of
			// compounding the previous one.
			mi.AdditionalMaxHPRatio = 1f;

			for(int j = 0; j < HPUpRatios.Count; j++) {
				var r = HPUpRatios[j];
				if (r.IsTarget(mi)) {
					mi.AdditionalMaxHPRatio *= r.GetHPUpRatio();
				}
			}
		}

		MissionGlobal.Mission.MyMonsterTeam.FullHP();
	}

	public float CompareAttribute(int attacker, int defenser) {
		if (CompareAttributeLogic == null) {
			// -1 means no compare rule is registered.
			return -1f;
		}

		return CompareAttributeLogic.CompareAttribute(attacker, defenser);
	}
}
