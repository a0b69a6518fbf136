/// <summary>
/// ガチャの定数.
/// </summary>
public class StaticGacha
{
	/// <summary>
	/// サービス種別(MessageRollGachaRequest の service_type、MessageGetGachaListResponse の time_service / first_service).
	/// 0:所持リソースで引く 5:デラックスの回数付き 6:モンスタースペシャル は GachaPanel / GachaPanelMenu が数値で送る.
	/// </summary>
	public enum ServiceType
	{
		NONE = 0,				// 所持リソースで引く
		DISCOUNT = 1,			// 初回割引
		LUNCH = 2,				// お昼の無料
		DINNER = 3,				// 夜の無料
		DAILY = 4,				// 毎日の無料
		MAGICAL_COIN = 7,		// 魔法召喚(コイン)
		MAGICAL_POINT_0 = 8,	// 魔法召喚(ポイント)
		MAGICAL_POINT_1 = 9,
		MAGICAL_POINT = 10,
	}
}

/// <summary>
/// モンスターの定数.
/// </summary>
public class StaticMonster
{
	/// <summary>モンスター補充ボタン(MessageBoxGachaInfo.SupplyButtonEnable).</summary>
	public enum SupplyButtonEnable
	{
		ENABLE = 1,
	}
}
