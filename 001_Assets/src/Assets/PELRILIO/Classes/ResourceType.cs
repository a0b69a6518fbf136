/// <summary>
/// リソース種別(MessageResourceInfo の res_type). コイン 1xx、消費アイテム 2xx、交換アイテム 3xx.
/// </summary>
public enum ResourceType
{
	CoinRainbow = 100,				// にじ(プレミアム)
	CoinGold = 101,					// きん
	CoinPurple = 102,				// むらさき
	CoinFriend = 103,				// 友情
	CoinArena = 106,				// ランキングコイン
	ConsumptionItemRevival = 200,	// 復活薬
	ConsumptionItemStamina = 201,	// スタミナ回復薬
	ConsumptionItemGuts = 202,		// ガッツ回復薬
	GachaTicketBasic = 203,			// 召喚券
	GachaTicketDeluxe = 204,		// でらっくす召喚券
	GachaTicketSuperNoble = 205,	// うちゅう召喚券
	GiftHotWater = 302,				// ガッツ回復(プレゼント交換)
	GiftSpellLight = 303,			// ガッツ回復(プレゼント交換)
	MonsterBox = 304,				// モンスターBOX拡張
}

/// <summary>
/// アクションリソース種別(MessageActionResourceInfo の action_resource_type).
/// </summary>
public enum ActionResourceType
{
	Stamina = 1,	// スタミナ
	Guts = 2,		// ガッツ
}
