/*
 * Mission data for a raid, built from the raid info, the boss detail and the attack type info. The
 * constructor wraps the single boss enemy into one synthetic round, so RoundInfoList always holds
 * exactly one round and CurrentMissionData builds one enemy team from it. Several values are fixed
 * instead of read: speed 1, stamina and clear bonus 0, no enemy skill, start at round 0, and null
 * special rules and gimmicks.
 */
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// レイドミッションの情報。
/// </summary>
public class MissionRaidInfo : MissionInfo {

	private string viewName;

	/// <summary>
	/// 敵モンスターが新しいバージョンのレイドでは１なのでそれ用のラウンド
	/// </summary>
	private List<MessageRoundInfo> roundInfoList;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MissionRaidInfo (MessageRaidInfo info, MessageGetRaidDetailResponse detail, MessageRaidAttackTypeInfo attack) {
		this.RaidInfo = info;
		this.RaidDetail = detail;
		this.RaidAttackTypeInfo = attack;

		//敵は１体限定のため、新しい方式
		List<MessageEnemyInfo> enemyList = new List<MessageEnemyInfo>();
		enemyList.Add(detail.Enemy);
		roundInfoList = new List<MessageRoundInfo>();
		// The round gets 1 and 0 as its first two arguments and the boss as its only enemy.
		roundInfoList.Add( new MessageRoundInfo(1, 0, enemyList));
		
		// The display name is fixed at construction. It is the boss name and boss level formatted
		// into the message template, or a fallback literal when no monster row matches the boss's
		// monster id.
		var bossData = DataTableUtility.GetMonsterData(detail.Enemy.MonsterId);
		if (bossData != null) {
			this.viewName = string.Format(StaticMessage.GetMessage("$_RAIDBOSS_BOSSNAME"), MonsterViewName.Name(bossData), RaidInfo.BossLevel);
		}else{
			this.viewName = "nanasi";
		}

		SetupChanceBoxMonsterList(detail.ChanceBox);
		// Gimmicks is null here, so no guest monsters are added.
		SetupGuestMonsterList();
	}
	
	public override int ID{
        get{
			return this.RaidInfo.BossId;
		}
    }

	public override string ViewName{
        get{
			return this.viewName;
		}
    }

	public override int BgmID{
        get{
			return RaidDetail.BgmId;
		}
	}

	public override int BgmIDBoss {
        get{
			// Raids use one music id for both the normal and the boss track.
			return RaidDetail.BgmId;
		}
	}

	public override string BackGroundImage{
        get{ 
			return this.RaidDetail.BackgroundImage;
		}
    }

	public override int StageModelID{
        get{ return this.RaidDetail.StageModelId;}
	}

	public override int DispositionCoin{
        get { return RaidDetail.DispositionCoin;}
	}

	public override int DispositionSkillBox{
        get { return RaidDetail.DispositionSkillBox;}
	}

	public override int Speed{
        get { return 1;}
	}
	
	public override int EdgeAngle{
        get { return RaidDetail.EdgeAngle;}
	}
	
	public override int PusherMaterial{
        get { return RaidDetail.PusherMaterial;}
	}

	public override int Stamina{
        get { return 0; }
	}

	public override int ClearBonusGC {
		get { return 0; }
	}

	/// <summary>
	/// ランキング情報
	/// </summary>
	public Dorbetor.PELRILIO.DragonFever.Protocol.MessageRaidInfo RaidInfo
	{
		get; private set;
	}
	
	/// <summary>
	/// レイドボススペック情報
	/// </summary>
	public Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetRaidDetailResponse RaidDetail
	{
		get; private set;
	}

	/// <summary>
	/// 算定情報
	/// </summary>
	public Dorbetor.PELRILIO.DragonFever.Protocol.MessageRaidAttackTypeInfo RaidAttackTypeInfo
	{
		get; private set;
	}

	public override List<MessageRoundInfo> RoundInfoList {
		get { return this.roundInfoList; }
	}

	public override string Certify {
        get {
            return RaidDetail.Certify;
        }
    }

	public override bool IsRaidEvent		{ get { return true; }	}

	public override bool IsPartyEvent		{ get { return false; }	}

	public override bool EnemySkillEnabled
	{
		get { return false; }
	}
	public override int StartRoundNo
	{
		get { return 0; }
	}
	public override List<MessageSpecialEffectInfo> SpecialRules
	{
		get { return null;  }
	}
    public override List<MessageGimmickInfo> Gimmicks
	{
		get { return null;  }
	}
}
