using System.Collections.Generic;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class AttackParamSkillAttribute : AbstractSkillController
{
	Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();

	SkillTimeChecker time = new SkillTimeChecker();
	
	AttributeFlagSet flagsTmp = new AttributeFlagSet();
	CrawlAttributeRatio filterCrawlAttributeRatio   = new CrawlAttributeRatio();
	CrawlMinusTimeAttributeSkill filterCrawlMinusTimeAttributeSkill = new CrawlMinusTimeAttributeSkill();

	public override bool HasSkill(MonsterSkillInfo skillInfo)
	{
		int id = skillInfo.GetId();

		if(
			SkillFilter.CHANGE_ATTRIBUTE_BURN_A                 == id 
			|| SkillFilter.CHANGE_ATTRIBUTE_BURN_B              == id 
			|| SkillFilter.CHANGE_ATTRIBUTE_LIQUID_A            == id 
			|| SkillFilter.CHANGE_ATTRIBUTE_LIQUID_B            == id 
			|| SkillFilter.CHANGE_ATTRIBUTE_WOOD_A              == id 
			|| SkillFilter.CHANGE_ATTRIBUTE_WOOD_B              == id 
			|| SkillFilter.CHANGE_ATTRIBUTE_SHINE_A             == id 
			|| SkillFilter.CHANGE_ATTRIBUTE_SHINE_B             == id 
			|| SkillFilter.CHANGE_ATTRIBUTE_SHADE_A             == id 
			|| SkillFilter.CHANGE_ATTRIBUTE_SHADE_B             == id 
			|| SkillFilter.CHANGE_ATTRIBUTE_NONE_A              == id 
			|| SkillFilter.CHANGE_ATTRIBUTE_NONE_B              == id 

			|| SkillFilter.CHANGE_ATTRIBUTE_BURN_A_SHINE        == id
			|| SkillFilter.CHANGE_ATTRIBUTE_BURN_A_WOOD         == id
			|| SkillFilter.CHANGE_ATTRIBUTE_BURN_A_SHADE        == id
			|| SkillFilter.CHANGE_ATTRIBUTE_BURN_A_NONE         == id
			|| SkillFilter.CHANGE_ATTRIBUTE_LIQUIT_A_SHINE      == id
			|| SkillFilter.CHANGE_ATTRIBUTE_LIQUIT_A_SHADE      == id
			|| SkillFilter.CHANGE_ATTRIBUTE_LIQUIT_A_NONE       == id
			|| SkillFilter.CHANGE_ATTRIBUTE_WOOD_A_SHINE        == id
			|| SkillFilter.CHANGE_ATTRIBUTE_WOOD_A_SHADE        == id
			|| SkillFilter.CHANGE_ATTRIBUTE_WOOD_A_NONE         == id

			|| SkillFilter.CHANGE_ATTRIBUTE_BURN_X_SHINE        == id
			|| SkillFilter.CHANGE_ATTRIBUTE_BURN_X_WOOD         == id
			|| SkillFilter.CHANGE_ATTRIBUTE_BURN_X_SHADE        == id
			|| SkillFilter.CHANGE_ATTRIBUTE_BURN_X_NONE         == id
			|| SkillFilter.CHANGE_ATTRIBUTE_LIQUIT_X_SHINE      == id
			|| SkillFilter.CHANGE_ATTRIBUTE_LIQUIT_X_SHADE      == id
			|| SkillFilter.CHANGE_ATTRIBUTE_LIQUIT_X_NONE       == id
			|| SkillFilter.CHANGE_ATTRIBUTE_WOOD_X_SHINE        == id
			|| SkillFilter.CHANGE_ATTRIBUTE_WOOD_X_SHADE        == id
			|| SkillFilter.CHANGE_ATTRIBUTE_WOOD_X_NONE         == id
		)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 初期化するときのイベント
	/// </summary>
	public override void InitSkill()
	{
	}

	/// <summary>
	/// スキル開始時のイベント
	/// </summary>
	public override void StartSkill(MonsterSkillInfo skillInfo)
	{
		lock (queues)
		{
			queues.Enqueue(skillInfo);
		}
	}
	
	/// <summary>
	/// 毎フレームのイベント
	/// </summary>
	public override void UpdateSequence()
	{
		if (queues.Count > 0)
		{
			lock (queues)
			{
				while (queues.Count > 0)
				{
					var s = queues.Dequeue();
					flagsTmp.Init(s.GetId());
					ForceCancelPowerDown(flagsTmp);
					RegistTimer(s, time, flagsTmp);
				}
			}
		}
		else
		{
			if (time.Count > 0 && MissionGlobal.Controller.IsRoundPlaying())
			{
				filterCrawlMinusTimeAttributeSkill.MinusTime = Time.deltaTime;
				time.Crawl (filterCrawlMinusTimeAttributeSkill, true);
	
				if (filterCrawlMinusTimeAttributeSkill.ResultAllZero)
				{
					time.ClearAndSetAllZeroTime();
				}
			}
		}
	}

	public float GetAttributeRatio(int attr)
	{
		filterCrawlAttributeRatio.TargetAttribute = attr;
		time.Crawl(filterCrawlAttributeRatio, true);
		return filterCrawlAttributeRatio.Result;
	}

	void RegistTimer(MonsterSkillInfo s, SkillTimeChecker c, AttributeFlagSet f)
	{
		c.Add(s);

		for (int i = 0; i < AttackLogic.ConstAttributes.Length; i++)
		{
			int attr = AttackLogic.ConstAttributes[i];
			if (f.IsEnable(attr))
			{
				PutBuildUpEffect2MonsterAllAttribute(attr);	
			}
		}
	}

	void ForceCancelPowerDown(AttributeFlagSet f)
	{
		var monsters = MissionGlobal.Stage.GUI2D.MonsterPanels;
		for (int i = 0; i < monsters.Count; i++)
		{
			int attr = AttackLogic.GetAttributeAfterSkills(monsters[i].GetMonsterInfo());
			if (f.IsEnable(attr))
			{
				MissionGlobal.EnemySkill.ForceCancelPowerDownEnemySkills(monsters[i]);
			}
		}
	}

	public override void ForceCancel()
	{
		time.ClearAndSetAllZeroTime();
	}

	public override void ForceCancelByOwner(MonsterInfo mi)
	{
		time.AllCancelByOwner(mi);
	}

	public override bool IsEnableEffect(MonsterInfo mi)
	{
		int tw = AttackLogic.GetAttributeAfterSkills(mi);
		if (GetAttributeRatio(tw) > 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
