namespace Dorbetor.Shared.CodeEnumerators
{
	/// <summary>
	/// エリア一覧 (MessageGetAreaListResponse.Flags) のビット番号: イベント開催
	/// </summary>
	public static class EventFlag
	{
		public const int Raid = 0;		// 討伐イベント開催
		public const int Party = 4;		// パーティミッション開催
	}

	/// <summary>
	/// エリア一覧 (MessageGetAreaListResponse.Flags) のビット番号: 討伐の発生状況
	/// (MissionRaidMenu が全討伐クリアで 1, 2 を落とす)
	/// </summary>
	public static class OccurrenceFlag
	{
		public const int Fight = 1;		// 緊急討伐開催
		public const int Bonus = 2;		// 討伐ボーナス開催
		public const int Exist = 3;		// 討伐有効期限内
	}

	/// <summary>
	/// パーティミッションの検索種別 (AreaListItem.SetUp)
	/// </summary>
	public static class AreaId
	{
		public const int Party1 = 1;	// ローカル
		public const int Party2 = 2;	// フレンド
		public const int Party3 = 3;	// ワールド
	}
}
