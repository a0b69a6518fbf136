/*
 * Mission data for cooperative play, combining three responses. Stamina comes from the event
 * response and special effects from the panel response. Stage, music, rounds, start round, and the
 * playing friend's name and status come from the detail response. ID and clear bonus are fixed at
 * 0. Gimmicks is null, so the guest monster list stays empty.
 */
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// 協力プレイの情報
/// </summary>
public class MissionPartyInfo : MissionInfo {
	private MessageGetPartyMissionEventResponse messageEventResponse;
	private MessageGetPartyMissionPanelResponse messagePanelResponse;
	private MessageGetPartyMissionDetailResponse messageGetPartyMissionDetailResponse;
	
	public MissionPartyInfo(
		MessageGetPartyMissionEventResponse eventResponse,
		MessageGetPartyMissionPanelResponse panelResponse,
		MessageGetPartyMissionDetailResponse response) {

		messageEventResponse = eventResponse;
		messagePanelResponse = panelResponse;
		messageGetPartyMissionDetailResponse = response;
		// The chance-box list comes from the detail response, not the panel response.
		SetupChanceBoxMonsterList(messageGetPartyMissionDetailResponse.ChanceBox);
		SetupGuestMonsterList();
	}

	public override int ID {
        get {
			// IDなんてもう無いけど、仮で0
            return 0;
        }
    }

	public override string ViewName {
        get {
			//詳細情報から階層を表示するようになった
			if(EnemySkillEnabled)
			{
	            // Both templates take the floor as argument 0 and the tile number as argument 1,
	            // both from MessageCacheData, which must be filled before this is read.
	            return string.Format(StaticMessage.GetMessage("$_PARTYMISSION_MISSIONNAME_ENEMYSKILL"), MessageCacheData.PartyMissionCurrentFloor, 
	            	MessageCacheData.TileInfo.No);
			}else{
	            return string.Format(StaticMessage.GetMessage("$_PARTYMISSION_MISSIONNAME"), MessageCacheData.PartyMissionCurrentFloor, 
	            	MessageCacheData.TileInfo.No);
	        }
        }
    }

	public override int BgmID {
		get { return messageGetPartyMissionDetailResponse.BgmId; }
	}

	public override int BgmIDBoss {
		get { return messageGetPartyMissionDetailResponse.BgmBossId; }
	}

	public override string BackGroundImage {
		get { return messageGetPartyMissionDetailResponse.BackgroundImage; }
	}

	public override int StageModelID {
		get { return messageGetPartyMissionDetailResponse.StageModelId; }
	}

	public override int DispositionCoin {
		get { return messageGetPartyMissionDetailResponse.DispositionCoin; }
	}

	public override int DispositionSkillBox {
		get { return messageGetPartyMissionDetailResponse.DispositionSkillBox; }
	}

	public override int Speed {
		get { return messageGetPartyMissionDetailResponse.Speed; }
	}
	
	public override int EdgeAngle {
		get { return messageGetPartyMissionDetailResponse.EdgeAngle; }
	}
	
	public override int PusherMaterial {
		get { return messageGetPartyMissionDetailResponse.PusherMaterial; }
	}

	public override int Stamina {
		get { return this.messageEventResponse.Stamina ; }
	}

	public override int ClearBonusGC {
		get { return 0; }
	}

	public override List<MessageRoundInfo> RoundInfoList {
		get { return this.messageGetPartyMissionDetailResponse.Rounds; }
	}

	public override string Certify {
        get {
            return messageGetPartyMissionDetailResponse.Certify;
        }
    }

	public override bool IsRaidEvent		{ get { return false; }	}

	public override bool IsPartyEvent		{ get { return true; }	}

	public override bool EnemySkillEnabled
	{
		get
		{
			// Uses the same test as the normal mission but on the panel response's effects: it
			// returns true on the first effect whose condition type and effect type are both 100.
			foreach(MessageSpecialEffectInfo info in messagePanelResponse.SpecialEffects)
			{
				// 常時発動の敵スキル
				if(info.ConditionType == 100 && info.EffectType == 100)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// プレイ中の友達の名前
	/// </summary>
	/// <value>The playing player name.</value>
	public string PlayingPlayerName{
		get { return this.messageGetPartyMissionDetailResponse.Name; }
	}
	/// <summary>
	/// 進捗
	/// </summary>
	/// <value>The status.</value>
	public int Status{
		get { return this.messageGetPartyMissionDetailResponse.Status; }
	}

	public override int StartRoundNo
	{
		// Unlike the other mission types, the start round comes from the server.
		// CurrentMissionData.SetupBeforeMission accepts a start round that callers can take from
		// here.
		get { return this.messageGetPartyMissionDetailResponse.StartRoundNo; }
	}

	public override List<MessageSpecialEffectInfo> SpecialRules
	{
		get { return messagePanelResponse.SpecialEffects; }
	}
    public override List<MessageGimmickInfo> Gimmicks
	{
		get { return null;  }
	}

}
