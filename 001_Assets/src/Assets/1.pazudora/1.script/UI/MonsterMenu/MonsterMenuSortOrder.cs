using System;

/// <summary>
/// Sort order ids. Each value is also the index of its message key in Name, so both lists must keep
/// the same order.
/// </summary>
public static class MonsterMenuSortOrder
{
	public const int Attribute = 0;				// 属性
	public const int Rarity = 1;				// レアリティ
	public const int Level = 2;					// レベル
	public const int Hp = 3;					// HP
	public const int AttackPoint = 4;			// 攻撃力
	public const int Cost = 5;					// コスト
	public const int CreateDate = 6;			// 新規取得
	public const int Species = 7;				// 種族
	public const int AttackCoin = 8;			// 無確率開放
	public const int Favoraite = 9;				// お気に入り順
	public const int SkillName = 10;			// スキル名

	private static String[] Name =
	{
		"$_ATTRIBUTE",		// 属性
		"$_RARITY",			// レアリティ
		"$_LEVEL",			// レベル
		"$_HP",				// HP
		"$_ATTACK",			// 攻撃力
		"$_COST",			// コスト
		"$_GET",			// 新規取得
		"$_SPECIES",		// 種族
		"$_ATTACK_COIN",	// 無確率開放
		"$_MONSTER_FAVORITE",	// お気に入り
		"$_SKILL",			// スキル
	};
	
	/// <summary>
	/// Counts the keys, so an id without a key falls outside Max.
	/// </summary>
	public static int Max{ get{ return Name.Length; }}
	
	public static String GetName( int index ) { return StaticMessage.GetMessage(Name[index]); }
}
