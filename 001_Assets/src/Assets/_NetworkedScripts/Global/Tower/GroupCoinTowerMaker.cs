/// <summary>
/// A composite tower that forwards coin, position and break calls to its leader and then to each
/// child. Skills and ownership live only on the leader. The group counts as holding coins if any
/// member does.
/// </summary>
public class GroupCoinTowerMaker : global::CoinTowerMaker
{
	public global::CoinTowerMaker LeaderTower;
	public global::System.Collections.Generic.List<global::ChildTowerMaker> ChildTowers = new global::System.Collections.Generic.List<global::ChildTowerMaker>();
	public GroupCoinTowerMaker(global::CoinTowerMaker leader)
	{
		this.LeaderTower = leader;
	}
	public override void AddCoin(global::DropObjectType coin, int num)
	{
		// Each member receives the full num, so a three-tower group with num 5 places 15 coins.
		this.LeaderTower.AddCoin(coin, num);
		for (int i = 0; i < this.ChildTowers.Count; i++)
		{
			this.ChildTowers[i].AddCoin(coin, num);
		}
	}
	public override void UpdateCoinPosition()
	{
		this.LeaderTower.UpdateCoinPosition();
		for (int i = 0; i < this.ChildTowers.Count; i++)
		{
			this.ChildTowers[i].UpdateCoinPosition();
		}
	}
	public override void ForceBreak()
	{
		this.LeaderTower.ForceBreak();
		for (int i = 0; i < this.ChildTowers.Count; i++)
		{
			this.ChildTowers[i].ForceBreak();
		}
	}
	public override void AddSkillInfo(global::MonsterSkillInfo s)
	{
		// Skills go to the leader alone; child towers are tied to that leader when they are
		// constructed.
		this.LeaderTower.AddSkillInfo(s);
	}
	public override bool HasCoin()
	{
		if (this.LeaderTower.HasCoin())
		{
			return true;
		}
		for (int i = 0; i < this.ChildTowers.Count; i++)
		{
			if (this.ChildTowers[i].HasCoin())
			{
				return true;
			}
		}
		return false;
	}
	public override bool ContainOwner(global::MonsterInfo mi)
	{
		return this.LeaderTower.ContainOwner(mi);
	}
	public override void GetBaseCoinPositions(global::System.Collections.Generic.List<global::UnityEngine.Vector3> ret)
	{
		this.LeaderTower.GetBaseCoinPositions(ret);
		for (int i = 0; i < this.ChildTowers.Count; i++)
		{
			this.ChildTowers[i].GetBaseCoinPositions(ret);
		}
	}
}
