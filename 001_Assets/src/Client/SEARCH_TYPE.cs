/// <summary>パーティミッションの探す範囲(MessageCacheData.PartyMissionSearchType、部屋の作成・検索の search_type).</summary>
public enum SEARCH_TYPE
{
	SEARCHTYPE_LOCAL = 1,	// 近く
	SEARCHTYPE_FRIEND = 2,	// フレンド
	SEARCHTYPE_GLOBAL = 3,	// 世界
}
