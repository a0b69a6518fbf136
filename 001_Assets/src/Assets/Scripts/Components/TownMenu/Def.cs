/// <summary>
/// お知らせ系の定義値
/// </summary>
public static class Def
{
	/// <summary>
	/// ステータス取得 (MessageGetStatusResponse.Flags) のビット番号
	/// </summary>
	public enum NOTIFY_KIND
	{
		OLD_NEWS,			// 未読のお知らせ（ポップアップ）
		LOGIN_BONUS,		// ログインボーナス
		ALL_PRESENT,		// 全員プレゼント
		NEWS_LATEST,		// 最新のお知らせ
		TICKER_END,			// ホームのティッカー更新
		GACHA_TICKER,		// ガチャのティッカー更新
		LESSON_NEW,			// 新しいレッスン
		LESSON_CLEAR,		// レッスンクリア
		LESSON_CLEAR_LAST,	// 最後のレッスンクリア
		BUY_BEGINNER_PACK,	// ビギナーパック
		FRIEND,				// フレンド申請
		PRESENT,			// プレゼント
		GACHA,				// ガチャ更新
		RECEIVED_GIFTCARD,	// ギフトカード受け取り
		PVP_RESULTS,		// PvP 結果
		RANKING_OPEN,		// ランキングイベント
		FRIEND_GREETING,	// フレンドあいさつ
		QUIZ,				// クイズ
		SC_PRESENT,			// レインボーコインのプレゼント
		NUM,
	}
}
