/// <summary>パーティミッションのマスの状態(MessageSetPartyMissionFinishResponse.PanelStatus、PartyMissionMapTile).</summary>
public enum PanelState
{
	GetHeal = 0,		// 清浄の水
	GetItem = 2,		// 宝箱
	StairsFound = 5,	// 階段
	PartyClear = 6,		// 踏破
}
