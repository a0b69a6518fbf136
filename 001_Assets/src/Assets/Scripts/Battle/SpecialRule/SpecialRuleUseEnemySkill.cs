/// <summary>
/// Flag rule: registering it is what counts, since Use always returns true.
/// </summary>
public class SpecialRuleUseEnemySkill : AbstractSpecialRuleInfo {
	public override RuleType GetRuleType() {
		return RuleType.UseEnemySkill;
	}

	public bool Use() {
		return true;
	}
}
