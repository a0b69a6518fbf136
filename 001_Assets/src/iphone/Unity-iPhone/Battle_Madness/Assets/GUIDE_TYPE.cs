namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// バナーの誘導先(MessageGuideImageInfo.GuideType).
	/// </summary>
	public enum GUIDE_TYPE
	{
		GACHA = 1,				// ガチャ画面
		MULTI_GACHA = 2,		// ガチャ画面(連続)
		SPECIAL_MISSION = 3,	// ミッション(スペシャル)
		QUIZ = 4,				// クイズ
		VERSUS = 5,				// フレンド画面(初友)
		OPENURL = 6,			// URL
		GIFT = 7,				// トレジャーメニュー
		TWITTER = 8,			// SNSの連携メニュー
		PVE_MISSION = 9,		// ミッション(バトル陣)
		HATSUTOMO_CAMPAIGN = 10,// 初友キャンペーン
		EVENTSHOP = 11,			// イベントプリズム交換
		SYNTHESIS = 12,			// モンスター合成画面
		PVP_MISSION = 13,		// ミッション(PVP)
	}
}
