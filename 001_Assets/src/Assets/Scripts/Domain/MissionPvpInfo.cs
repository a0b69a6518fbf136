using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// P2Pバトルに必要な情報
/// </summary>
public class MissionPvpInfo : MissionNormalInfo {

	/// <summary>
	/// All data and setup come from MissionNormalInfo. Only IsPvpEvent differs.
	/// </summary>
	public MissionPvpInfo(MessageMissionInfo info, MessageGetMissionDetailResponse response) : base(info, response) {
    }

	/// <summary>
    /// 対戦ミッションかどうか
    /// </summary>
    /// <value><c>true</c> if this instance is pvp event; otherwise, <c>false</c>.</value>
    public override bool IsPvpEvent
    {
        get
		{
			return true;
		}
    }
}
