/// <summary>
/// Single tower that counts its skill timers down by frame time while waiting, and breaks once
/// their remaining whole time reaches zero or less.
/// </summary>
public class SkillTimerTowerMaker : global::AbstractSingleTowerMaker
{
	public SkillTimerTowerMaker(global::UnityEngine.Vector3 pos)
	{
		this.startPos = new global::UnityEngine.Vector3(pos.x, pos.y - 0.22f, pos.z);
	}
	public override void OnStartWaitTower()
	{
	}
	public override void OnWaitTower()
	{
		this.Skills.MinusTimeAndClear(global::UnityEngine.Time.deltaTime);
	}
	public override bool CheckBreakTower()
	{
		return this.Skills.GetRemainingTimeInt() <= 0;
	}
}
