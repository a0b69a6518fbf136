/// <summary>エリア種別(MessageAreaInfo.AreaType).</summary>
public enum AreaType
{
	Normal = 1,	// 通常
	Event = 2,	// スペシャル(期間限定)
	Arena = 3,	// 通信対戦
}

/// <summary>エリアのボーナスイベント種別(MessageAreaInfo.EventType).</summary>
public enum EventType
{
	BONUS_NON = 0,	// ボーナスなし
}
