/// <summary>
/// レイドの攻撃方法（MessageRaidAttackTypeInfo.AttackType）
/// </summary>
public class RaidAttackType
{
	public const int NORMAL = 1;		// 通常攻撃
	public const int AGGRESSIVE = 2;	// 積極攻撃
}
