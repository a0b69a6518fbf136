/// <summary>
/// Attribute-versus-attribute multiplier rule: CompareAttribute picks a fixed lookup table by
/// RuleId and reads the factor for an attacker and defender attribute number.
/// </summary>
public class SpecialRuleCompareAttribute : AbstractSpecialRuleInfo {
	public override RuleType GetRuleType() {
		return RuleType.CompareAttributeLogic;
	}

	/// <summary>
	/// Only RuleId 200 has a table; any other id returns -1, the same value SpecialRuleManager
	/// returns when no compare rule is registered.
	/// </summary>
	public float CompareAttribute(int attacker, int defenser) {
		switch(RuleId) {
		case 200: return CompareAttribute_01(attacker, defenser);
		}

		return -1f;
	}

	/// <summary>
	/// Attributes 1 to 3 form a cycle: 1 vs 3 gives 1.6 and 1 vs 2 gives 0.2, and likewise around.
	/// 4 and 5 give 1.6 against each other and 0.4 against 1 to 3. Attribute 6 gets 2.0 only
	/// against itself, and 0.5 in both directions against the rest. Equal attributes 1 to 5 give
	/// 1.0.
	/// </summary>
	private float CompareAttribute_01(int attacker, int defenser) {
		switch(attacker) {
		case 1: switch(defenser) {
			case 1: return 1.0f;
			case 2: return 0.2f;
			case 3: return 1.6f;
			case 4: return 0.4f;
			case 5: return 0.4f;
			case 6: return 0.5f;
			} break;
		case 2: switch(defenser) {
			case 1: return 1.6f;
			case 2: return 1.0f;
			case 3: return 0.2f;
			case 4: return 0.4f;
			case 5: return 0.4f;
			case 6: return 0.5f;
			} break;
		case 3: switch(defenser) {
			case 1: return 0.2f;
			case 2: return 1.6f;
			case 3: return 1.0f;
			case 4: return 0.4f;
			case 5: return 0.4f;
			case 6: return 0.5f;
			} break;
		case 4: switch(defenser) {
			case 1: return 0.4f;
			case 2: return 0.4f;
			case 3: return 0.4f;
			case 4: return 1.0f;
			case 5: return 1.6f;
			case 6: return 0.5f;
			} break;
		case 5: switch(defenser) {
			case 1: return 0.4f;
			case 2: return 0.4f;
			case 3: return 0.4f;
			case 4: return 1.6f;
			case 5: return 1.0f;
			case 6: return 0.5f;
			} break;
		case 6: switch(defenser) {
			case 1: return 0.5f;
			case 2: return 0.5f;
			case 3: return 0.5f;
			case 4: return 0.5f;
			case 5: return 0.5f;
			case 6: return 2.0f;
			} break;
		}
		// Reached when either number is outside 1 to 6, including 0 or negatives, giving a neutral
		// factor.
		return 1f;
	}
}
