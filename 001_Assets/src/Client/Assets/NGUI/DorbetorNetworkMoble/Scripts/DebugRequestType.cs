/// <summary>
/// デバッグ要求 (MessageDebugRequest) の種別
/// </summary>
public enum DebugRequestType
{
	STAMINA_RECOVERY = 1,				// 体力回復
	ACTIONPOINT_RECOVERY,				// ガッツ回復
	STAMINA_REDUCE,						// 体力削減
	ACTIONPOINT_REDUCE,					// ガッツ削減
	HELPER_UPDATE,						// ヘルパー更新
	PLAYERINFO_EXP,						// 経験値
	PLAYER_COIN,						// レインボーコイン
	PLAYER_TUTORIALSEQNO,				// チュートリアル進行度
	ADDITIONAL_GACHA_DUMMYTICKET,		// ガチャチケット
	ADDITIONAL_COMPLETE_BOOK,			// 図鑑コンプリート
	ADDITIONAL_RESET_SENDGIFTCARDINFO,	// ギフトカード送信抑制の解除
	ADDITIONAL_FRIEND_GREETING,			// フレンドあいさつのリセット
	ADDITIONAL_STAGE_CLEAR,				// ステージクリア
	FEVERPOINT_ADD,						// FEVERパワー追加
	NEWS,								// お知らせ
	TRIBUTE_STORE,						// 討伐イベント
}

/// <summary>
/// デバッグ要求の値: チュートリアル進行度 (TutorialStatus.Step)
/// </summary>
public enum DebugRequestValue
{
	TUTORIAL_IN_PROGRESS = 1,			// チュートリアル開始
	TUTORIAL_TUTORIALSEQNO12 = 12,		// 最後のシーケンス
	TUTORIAL_SUCCESS = 12,				// チュートリアル完了 (TutorialStatus.IsComplete)
	TUTORIAL_PVP_ENDED = 19,			// PvPチュートリアル完了 (TutorialPvp の Complete)
}
