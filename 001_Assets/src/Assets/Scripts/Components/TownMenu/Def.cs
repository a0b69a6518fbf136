/// <summary>
/// お知らせ系の定義.
/// </summary>
public class Def
{
	/// <summary>
	/// お知らせの種類. MessageGetStatusResponse.Flags のビット番号.
	/// </summary>
	public enum NOTIFY_KIND
	{
		OLD_NEWS = 0,			// 過去のお知らせ(ポップアップ)
		LOGIN_BONUS = 1,		// ログインボーナス
		ALL_PRESENT = 2,		// 全員プレゼント
		NEWS_LATEST = 3,		// 最新のお知らせ
		TICKER_END = 4,			// ホームのティッカー更新
		PRESENT = 5,			// プレゼントあり(PresentBoxMenu が全部受け取ると落とす)
		FRIEND = 6,				// フレンド申請あり
		BUY_BEGINNER_PACK = 7,	// 初心者パック
		RECEIVED_GIFTCARD = 8,	// ギフトカード受信
		PVP_RESULTS = 9,		// 通信対戦結果
		RANKING_OPEN = 10,		// ランキングイベント
		GACHA = 11,				// 無料召喚あり(SummonMenu が無料召喚で落とす)
		FRIEND_GREETING = 12,	// あいさつ受信
		QUIZ = 13,				// クイズ
		SC_PRESENT = 14,		// 課金プレゼント
		LESSON_NEW = 15,		// レッスン追加
		LESSON_CLEAR = 16,		// レッスンクリア
		LESSON_CLEAR_LAST = 17,	// 最後のレッスンクリア
		GACHA_TICKER = 18,		// 召喚メニューのティッカー更新
		MAGICAL_INFO = 19,		// 魔法召喚の情報あり
		NUM,
	}
}
