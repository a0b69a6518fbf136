/*
 * Runs the attribute boost and fever skills, which raise the attack ratio of monsters of one or
 * two attributes for a limited time. StartSkill only queues the skill under a lock.
 * UpdateSequence, the per-frame method, drains the queue. For each skill it builds the attribute
 * flags, cancels enemy power-down skills on matching monsters, then registers the timer and shows
 * effects. Timers count down only in frames with an empty queue and only while a round is playing.
 * GetAttributeRatio reads the current multiplier that attack code and IsEnableEffect use.
 */
using System.Collections.Generic;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class AttackParamSkillAttribute : AbstractSkillController
{
	Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();

	SkillTimeChecker time = new SkillTimeChecker();
	
	/// <summary>
	/// These three helpers are reused on every call to avoid allocation. They hold per-call state,
	/// so calls that use them must not overlap.
	/// </summary>
	AttributeFlagSet flagsTmp = new AttributeFlagSet();
	CrawlAttributeRatio filterCrawlAttributeRatio   = new CrawlAttributeRatio();
	CrawlMinusTimeAttributeSkill filterCrawlMinusTimeAttributeSkill = new CrawlMinusTimeAttributeSkill();

	public override bool HasSkill(MonsterSkillInfo skillInfo)
	{
		// The id matches the twelve single-attribute ids and the twenty two-attribute ids; every
		// other id belongs to a different controller.
		int id = skillInfo.GetId();

		if(
			SkillIds.FlareBoost                 == id 
			|| SkillIds.FlareFever              == id 
			|| SkillIds.AquaBoost            == id 
			|| SkillIds.AquaFever            == id 
			|| SkillIds.TreeBoost              == id 
			|| SkillIds.TreeFever              == id 
			|| SkillIds.LightBoost             == id 
			|| SkillIds.LightFever             == id 
			|| SkillIds.DarkBoost             == id 
			|| SkillIds.DarkFever             == id 
			|| SkillIds.ClearBoost              == id 
			|| SkillIds.ClearFever              == id 

			|| SkillIds.FireWaterBoost        == id
			|| SkillIds.FireTreeBoost         == id
			|| SkillIds.FireShadowBoost        == id
			|| SkillIds.FireLightBoost         == id
			|| SkillIds.WaterTreeBoost      == id
			|| SkillIds.WaterShadowBoost      == id
			|| SkillIds.WaterLightBoost       == id
			|| SkillIds.TreeShadowBoost        == id
			|| SkillIds.TreeLightBoost        == id
			|| SkillIds.ShadowLightBoost         == id

			|| SkillIds.FireWaterFever        == id
			|| SkillIds.FireTreeFever         == id
			|| SkillIds.FireShadowFever        == id
			|| SkillIds.FireLightFever         == id
			|| SkillIds.WaterTreeFever      == id
			|| SkillIds.WaterShadowFever      == id
			|| SkillIds.WaterLightFever       == id
			|| SkillIds.TreeShadowFever        == id
			|| SkillIds.TreeLightFever        == id
			|| SkillIds.ShadowLightFever         == id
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
		// Count is read once without the lock and read again inside it. The else branch means
		// timers do not advance in a frame in which new skills were registered.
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
			// The time is subtracted through a filter that advances only one live skill per
			// attribute group. When the filter reports that no skill was ticked, the checker is
			// cleared.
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
		// The result starts at 1 and gains value times 0.01 from the first live skill that covers
		// the attribute. For example, a skill value of 50 gives 1.5, and no matching skill gives
		// 1.
		time.Crawl(filterCrawlAttributeRatio, true);
		return filterCrawlAttributeRatio.Result;
	}

	void RegistTimer(MonsterSkillInfo s, SkillTimeChecker c, AttributeFlagSet f)
	{
		// The skill is stored before the effects are placed, so the timer holds it even if no
		// monster has a matching attribute.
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
			// Monsters are matched by their attribute after skills, the same rule RegistTimer's
			// effect helper uses.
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
		// The effect shows only when a multiplier above 1 is active for the monster's current
		// attribute.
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
