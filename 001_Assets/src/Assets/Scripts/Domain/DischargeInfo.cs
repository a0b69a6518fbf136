/*
 * Wraps one discharge message and, at construction, picks out the resource entry for each of six
 * resource types so the count properties need no further search. Ratio passes the message's damage
 * percent through. Used starts false and is set by callers.
 */
using System;

public class DischargeInfo{

    private Dorbetor.PELRILIO.DragonFever.Protocol.MessageDischargeInfo source;
	private Dorbetor.PELRILIO.DragonFever.Protocol.MessageResourceInfo silver;
	private Dorbetor.PELRILIO.DragonFever.Protocol.MessageResourceInfo gold;
	private Dorbetor.PELRILIO.DragonFever.Protocol.MessageResourceInfo cure;
	private Dorbetor.PELRILIO.DragonFever.Protocol.MessageResourceInfo purple;
	private Dorbetor.PELRILIO.DragonFever.Protocol.MessageResourceInfo skillbox;
	private Dorbetor.PELRILIO.DragonFever.Protocol.MessageResourceInfo pvp;

	public DischargeInfo(Dorbetor.PELRILIO.DragonFever.Protocol.MessageDischargeInfo source)
	{
		this.source = source;

		//GC
		silver = this.source.Resources.Find(obj => obj.ResType == ConstResourceType.SILVER_COIN);
		//GP
		gold = this.source.Resources.Find(obj => obj.ResType == ConstResourceType.GOLD_COIN);
		//治療薬
		cure = this.source.Resources.Find(obj => obj.ResType == ConstResourceType.CURE_COIN);
		//RC
		purple = this.source.Resources.Find(obj => obj.ResType == ConstResourceType.PURPLE_COIN);
		//スキルボックス
		skillbox = this.source.Resources.Find(obj => obj.ResType == ConstResourceType.SKILL_BOX);
		//pvp用ポイント
		pvp = this.source.Resources.Find(obj => obj.ResType == ConstResourceType.PVP_COIN);

		//初期化
		Used = false;
	}

	public int Ratio{
		get { return source.DamagePercent; }
	}

	public int Silver{
		// A null field means the message had no entry of that type, and it reads as 0. The other
		// count getters below follow the same rule.
		get { return silver != null ? silver.Num : 0;}
	}

	public int Gold{
		get { return gold != null ? gold.Num : 0;}
	}

	public int Cure{
		get { return cure != null ? cure.Num : 0;}
	}

	public int Purple{
		get { return purple != null ? purple.Num : 0;}
	}

	public int Pvp{
		get { return pvp != null ? pvp.Num : 0;}
	}

	public int SkillBox{
		get { return skillbox != null ? skillbox.Num : 0;}
	}

	/// <summary>
	/// 使用したかどうか
	/// </summary>
	public bool Used{
		get; set;
	}

}
