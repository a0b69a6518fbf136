/// <summary>討伐の攻撃種別(MessageRaidAttackTypeInfo.AttackType、MessageCacheData.RaidAttackTypeInfo のキー).</summary>
public static class RaidAttackType
{
	public const int NORMAL = 1;		// 通常攻撃
	public const int AGGRESSIVE = 2;	// 積極攻撃
}
