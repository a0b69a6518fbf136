namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// ガチャ種別(MessageGachaInfo / MessageBoxGachaInfo の gacha_type).
	/// </summary>
	public enum GachaType
	{
		Normal = 1,		// 通常召喚(友情コイン)
		Premium = 2,	// プレミアム召喚(召喚券)
		Big = 3,		// 豪華召喚
		Special = 4,	// 特別召喚(伝説コイン)
		Deluxe = 6,		// 豪華真・降誕召喚
		Magic = 7,		// 魔法召喚
		BoxSpecial = 8,	// 特別召喚(BOX) モンスタースペシャル
		BoxDeluxe = 9,	// 豪華召喚(BOX) 幸運の煌き
		Featured = 10,	// 発表会召喚
	}
}
