/*
 * A crawl filter that subtracts MinusTime from the first live skill of each non-overlapping
 * attribute group, so overlapping skills wait until the earlier one expires. A skill reaching zero
 * notifies all player monsters of a status change. ResultAllZero stays true only when no skill was
 * ticked.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class CrawlMinusTimeAttributeSkill : SkillTimeChecker.ListFilter
{
	public float MinusTime;
	public bool ResultAllZero;
	
	private AttributeFlagSet flagFinish = new AttributeFlagSet();
	private AttributeFlagSet flagTmp = new AttributeFlagSet();

	public void BeforeCrawl()
	{
		flagFinish.ClearFlag();
		flagTmp.ClearFlag();
		ResultAllZero = true;
	}
	public void AfterCrawl(){}
	public void Proc(MonsterSkillInfo s)
	{
		// Expired skills neither tick nor mark their attributes, so the next overlapping skill
		// takes their place.
		if (s.GetReminingTime() <= 0) return;
		flagTmp.Init(s.GetId());
		if (flagFinish.IsCollide(flagTmp)) return;
		flagFinish.SetFlag(s.GetId());

		s.MinusReminingTime(MinusTime);

		if (s.GetReminingTime() <= 0)
		{
			MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
		}

		ResultAllZero = false;
	}
}
