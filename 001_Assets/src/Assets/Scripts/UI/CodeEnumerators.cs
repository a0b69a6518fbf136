namespace Dorbetor.Shared.CodeEnumerators
{
	/// <summary>
	/// 緊急討伐の発生フラグ. MessageGetAreaListResponse.Flags のビット番号(MissionRaidMenu が全討伐で 1,2 を落とす).
	/// </summary>
	public static class OccurrenceFlag
	{
		public const int Fight = 1;	// 緊急討伐開催
		public const int Bonus = 2;	// 討伐ボーナス開催
		public const int Exist = 3;	// 討伐有効期限内
	}

	/// <summary>
	/// イベントの開催フラグ. MessageGetAreaListResponse.Flags のビット番号.
	/// </summary>
	public static class EventFlag
	{
		public const int Raid = 0;	// 緊急討伐
		public const int Party = 4;	// パーティミッション
	}
}
