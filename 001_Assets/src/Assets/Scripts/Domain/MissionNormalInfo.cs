/*
 * Mission data for a normal mission, read from two server messages. Name, stamina, clear bonus and
 * special effects come from the mission info. Stage, music, pusher settings, rounds, gimmicks and
 * the certify key come from the detail response. The constructor fills the inherited chance-box
 * and guest lists from the detail response, so both messages must be non-null when it runs.
 */
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// ノーマルミッションに必要な情報
/// </summary>
public class MissionNormalInfo : MissionInfo {
	private MessageMissionInfo messageMissionInfo;
	private MessageGetMissionDetailResponse messageGetMissionDetailResponse;

	public MissionNormalInfo(MessageMissionInfo info, MessageGetMissionDetailResponse response) {
		messageMissionInfo = info;
		messageGetMissionDetailResponse = response;
		SetupChanceBoxMonsterList(messageGetMissionDetailResponse.ChanceBox);
		// Must run after the response is stored, because it reads Gimmicks, which comes from that
		// response.
		SetupGuestMonsterList();
    }

	public override int ID {
		get { return messageMissionInfo.MissionId; }
	}

	public override string ViewName {
		get { return messageMissionInfo.Name; }
	}

	public override int BgmID {
		get { return messageGetMissionDetailResponse.BgmId; }
	}

	public override int BgmIDBoss {
		get { return messageGetMissionDetailResponse.BgmBossId; }
	}

	public override string BackGroundImage {
		get { return messageGetMissionDetailResponse.BackgroundImage; }
	}

	public override int StageModelID {
		get { return messageGetMissionDetailResponse.StageModelId; }
	}

	public override int DispositionCoin {
		get { return messageGetMissionDetailResponse.DispositionCoin; }
	}

	public override int DispositionSkillBox {
		get { return messageGetMissionDetailResponse.DispositionSkillBox; }
	}

	public override int Speed {
		get { return messageGetMissionDetailResponse.Speed; }
	}

	public override int EdgeAngle {
		get { return messageGetMissionDetailResponse.EdgeAngle; }
	}

	public override int PusherMaterial {
		get { return messageGetMissionDetailResponse.PusherMaterial; }
	}

	public override int Stamina {
		get { return this.messageMissionInfo.Stamina; }
	}

	public override int ClearBonusGC {
		get { return this.messageMissionInfo.ClearBonusCoin; }
	}

	public override List<MessageRoundInfo> RoundInfoList {
		get { return this.messageGetMissionDetailResponse.Rounds; }
	}

	public override string Certify {
        get {
            return messageGetMissionDetailResponse.Certify;
        }
    }

	public override bool IsRaidEvent		{ get { return false; }	}

	public override bool IsPartyEvent		{ get { return false; }	}

	public override bool EnemySkillEnabled
	{
		get
		{
			// Returns true on the first special effect whose condition type and effect type are
			// both 100, the always-on enemy skill. An empty list gives false.
			foreach(MessageSpecialEffectInfo info in messageMissionInfo.SpecialEffects)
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

	public override int StartRoundNo
	{
		// Normal missions always begin at the first round.
		get { return 0; }
	}

	public override List<MessageSpecialEffectInfo> SpecialRules
	{
		get { return messageMissionInfo.SpecialEffects; }
	}
    public override List<MessageGimmickInfo> Gimmicks
	{
		get { return messageGetMissionDetailResponse.Gimmicks; }
	}
}
