/// <summary>
/// パーティーミッションのマップパネルの状態（MessageSetPartyMissionFinishResponse.PanelStatus）
/// </summary>
public enum PanelState
{
	GetHeal = 0,		// 清浄の水
	GetItem = 2,		// 宝箱
	StairsFound = 6,	// 階段
	PartyClear = 7,		// 踏破
}
