/*
 * A crawl filter that finds the multiplier for TargetAttribute. BeforeCrawl resets Result to 1 and
 * clears the flags. Proc skips expired skills and any skill whose attributes overlap a skill seen
 * earlier. It stops at the first remaining skill that covers the target, adding value times 0.01.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class CrawlAttributeRatio : SkillTimeChecker.ListFilter
{
	public int TargetAttribute;
	public float Result;
	
	bool end;
	private AttributeFlagSet flagFinish = new AttributeFlagSet();
	private AttributeFlagSet flagTmp = new AttributeFlagSet();

	public void BeforeCrawl()
	{
		Result = 1;
		flagFinish.ClearFlag();
		flagTmp.ClearFlag();
		end  = false;
	}
	public void AfterCrawl(){}
	public void Proc(MonsterSkillInfo s)
	{
		if (end) return;

		if (s.GetReminingTime() <= 0) return;
		flagTmp.Init(s.GetId());
		if (flagFinish.IsCollide(flagTmp)) return;
		// Seen attributes are recorded even when the skill does not cover the target, so a later
		// overlapping skill cannot count either.
		flagFinish.SetFlag(s.GetId());

		if (flagTmp.IsEnable(TargetAttribute))
		{
			Result += s.GetSkillValue() * 0.01f;
			end = true;
		}
	}
}
