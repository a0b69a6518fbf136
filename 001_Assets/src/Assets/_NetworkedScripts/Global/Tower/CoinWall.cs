/// <summary>
/// Holds three skill timers shared by the left and right wall groups, whose leaders consult it
/// through Parent. A leader may break only when the mixed timer and its own side's timer are both
/// empty. ForceBreak clears all three timers.
/// </summary>
public class CoinWall
{
	public global::GroupCoinTowerMaker WallLeft;
	public global::GroupCoinTowerMaker WallRight;
	public global::SkillTimeChecker TimeMix = new global::SkillTimeChecker();
	public global::SkillTimeChecker TimeLeft = new global::SkillTimeChecker();
	public global::SkillTimeChecker TimeRight = new global::SkillTimeChecker();
	/// <summary>
	/// The mixed timer blocks both sides. A leader that matches neither wall is blocked only by the
	/// mixed timer.
	/// </summary>
	public bool CheckBreakTower(global::CoinTowerMaker LeaderTower)
	{
		if (this.TimeMix.Count > 0)
		{
			return false;
		}
		if (this.WallLeft.LeaderTower == LeaderTower)
		{
			if (this.TimeLeft.Count > 0)
			{
				return false;
			}
		}
		else if (this.WallRight.LeaderTower == LeaderTower && this.TimeRight.Count > 0)
		{
			return false;
		}
		return true;
	}
	public void PassedWallWaitTime(float time, global::CoinWallLeaderTowerMaker LeaderTower)
	{
		// Both leaders call this each frame, so only the left leader advances the mixed timer.
		// This keeps it from being decremented twice per frame.
		if (this.TimeMix.Count > 0)
		{
			if (this.WallLeft.LeaderTower == LeaderTower)
			{
				this.TimeMix.MinusTimeAndClear(time);
			}
			return;
		}
		if (this.WallLeft.LeaderTower == LeaderTower)
		{
			this.TimeLeft.MinusTimeAndClear(global::UnityEngine.Time.deltaTime);
		}
		else if (this.WallRight.LeaderTower == LeaderTower)
		{
			this.TimeRight.MinusTimeAndClear(global::UnityEngine.Time.deltaTime);
		}
	}
	public void ForceBreak()
	{
		this.TimeMix.ClearAndSetAllZeroTime();
		this.TimeLeft.ClearAndSetAllZeroTime();
		this.TimeRight.ClearAndSetAllZeroTime();
	}
	public bool ContainOwner(global::MonsterInfo mi)
	{
		return this.TimeMix.ContainOwner(mi) || this.TimeLeft.ContainOwner(mi) || this.TimeRight.ContainOwner(mi);
	}
}
/// <summary>
/// Wall leader tower whose waiting and breaking defer to the shared CoinWall. With no Parent, it
/// may break at any time.
/// </summary>
public class CoinWallLeaderTowerMaker : global::AbstractSingleTowerMaker
{
	public global::CoinWall Parent;
	public CoinWallLeaderTowerMaker(global::UnityEngine.Vector3 pos)
	{
		this.startPos = new global::UnityEngine.Vector3(pos.x, pos.y - 0.22f, pos.z);
	}
	public override void OnStartWaitTower()
	{
	}
	public override void OnWaitTower()
	{
		if (this.Parent != null)
		{
			this.Parent.PassedWallWaitTime(global::UnityEngine.Time.deltaTime, this);
		}
	}
	public override bool CheckBreakTower()
	{
		return this.Parent == null || this.Parent.CheckBreakTower(this);
	}
	public override void ForceBreak()
	{
		// Breaking one leader also clears the wall timers, which lifts the hold on the other side
		// too.
		base.ForceBreak();
		if (this.Parent != null)
		{
			this.Parent.ForceBreak();
		}
	}
}
