/*
 * Maps a rule id to its concrete special-rule class and copies the four shared values into it. Ids
 * outside the listed cases yield null, which SpecialRuleManager.RegistRule ignores.
 */
using UnityEngine;

public class SpecialRuleFactory {
	public static AbstractSpecialRuleInfo Create(int conditionId, int conditionValue, int ruleId, int ruleValue) {
		AbstractSpecialRuleInfo ret = null;

		// Ids are matched one by one, so a new rule id must be added to a case group here, or
		// Create returns null for it.
		switch(ruleId) {
		// 攻撃倍率
		case 421:
		case 422:
		case 423:
		case 424:
		case 425:
		case 426:
		case 431:
		case 432:
		case 433:
		case 434:
		case 435:
		case 440:
		case 441:
		case 442:
		case 400:
		case 410:
			ret = new SpecialRuleAttackRatio();
			break;

		// HP増加
		case 521:
		case 522:
		case 523:
		case 524:
		case 525:
		case 526:
		case 527:
		case 528:
		case 529:
		case 530:
		case 531:
		case 540:
		case 541:
		case 542:
		case 500:
		case 510:
			ret = new SpecialRuleHPUpRatio();
			break;

		// 属性間戦力差
		case 200:
			ret = new SpecialRuleCompareAttribute();
			break;

		// 敵スキルを使用できる
		case 100:
			ret = new SpecialRuleUseEnemySkill();
			break;
		}

		if (ret != null) {
			// 共通値設定
			ret.ConditionId = conditionId;
			ret.ConditionValue = conditionValue;
			ret.RuleId = ruleId;
			ret.RuleValue = ruleValue;
		} else {
			// ないよ！
		}
		
		// Null whenever ruleId matched no case; the shared fields are filled only on a match.
		return ret;
	}
}
