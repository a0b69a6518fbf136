/// <summary>
/// Max-HP multiplier rule with the same targeting as the attack-ratio rule: the condition must
/// pass, then any one of all-monsters, species, attribute after skills or attack coin count selects
/// the monster.
/// </summary>
public class SpecialRuleHPUpRatio : AbstractSpecialRuleInfo {
	public override RuleType GetRuleType() {
		return RuleType.HPUp;
	}

	public bool IsTarget(MonsterInfo mi) {
		if (!SpecialEffectConditionCheck.CheckConditionSub(ConditionId, ConditionValue, mi)) {
			return false;
		}
		
		// 全体に適用するスペシャルルール
		if (SpecialEffectConditionCheck.IsRuleAll(RuleId)) {
			return true;
		}

		// 指定された種族のモンスターならば、
		if (mi.Species == SpecialEffectConditionCheck.GetRuleTargetSpecies(RuleId)) {
			return true;
		}

		// 指定された属性のモンスターならば、
		if (AttackLogic.GetAttributeAfterSkills(mi) == SpecialEffectConditionCheck.GetRuleTargetAttribute(RuleId)) {
			return true;
		}

		// 指定されたコイン数を投げる属性ならば、
		if (mi.GetAttackTurnMax() == SpecialEffectConditionCheck.GetRuleTargetAttackCoinNum(RuleId)) {
			return true;
		}

		return false;
	}

	public float GetHPUpRatio() {
		// Percent to factor: RuleValue 120 gives 1.2f, which SyncHPUp multiplies into
		// AdditionalMaxHPRatio.
		return RuleValue * 0.01f;
	}
}
