using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// コインの塔を作るものの基底（CoinTowerManager が毎フレーム UpdateCoinPosition を呼ぶ）
/// </summary>
public abstract class CoinTowerMaker
{
	public enum TeamType
	{
		Player,
		Enemy
	}

	public CoinTowerMaker.TeamType Team = CoinTowerMaker.TeamType.Player;

	public abstract void AddCoin(DropObjectType coin, int num);
	public abstract void UpdateCoinPosition();
	public abstract void ForceBreak();
	public abstract void AddSkillInfo(MonsterSkillInfo s);
	public abstract bool HasCoin();
	public abstract bool ContainOwner(MonsterInfo mi);
	public abstract void GetBaseCoinPositions(List<Vector3> ret);
}

/// <summary>
/// 自分でコインを持つ塔（積むコインと、塔を立てたスキルの時間）
/// </summary>
public abstract class AbstractCoinTowerMaker : CoinTowerMaker
{
	public List<AbstractDropObject> Coins = new List<AbstractDropObject>();
	public SkillTimeChecker Skills = new SkillTimeChecker();

	public override bool HasCoin()
	{
		return this.Coins.Count > 0;
	}

	public override void AddSkillInfo(MonsterSkillInfo s)
	{
		this.Skills.Add(s);
	}

	public override bool ContainOwner(MonsterInfo mi)
	{
		return this.Skills.ContainOwner(mi);
	}
}

/// <summary>
/// startPos に一本の塔を積み、崩す条件（CheckBreakTower）が来たら崩す
/// </summary>
public abstract class AbstractSingleTowerMaker : AbstractCoinTowerMaker
{
	private enum State
	{
		Ready,
		PutCoins,
		WaitTower,
		BreakTower
	}

	public const float CoinHeight = 0.22f;

	protected Vector3 startPos;
	private AbstractSingleTowerMaker.State state;
	private bool flagBreakTower;

	public abstract void OnStartWaitTower();
	public abstract void OnWaitTower();
	public abstract bool CheckBreakTower();

	public override void AddCoin(DropObjectType coin, int num)
	{
		for (int i = 0; i < num; i++)
		{
			AbstractDropObject c = MissionGlobal.Stage.Stage3D.DropObjectPool.CreateDropObject(coin);
			c.SetKinematic(true);
			c.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			c.gameObject.SetActive(false);
			c.CullingableObject = false;
			this.Coins.Add(c);
		}
	}

	public override void UpdateCoinPosition()
	{
		switch (this.state)
		{
		case AbstractSingleTowerMaker.State.Ready:
			if (this.HasCoin())
			{
				this.state = AbstractSingleTowerMaker.State.PutCoins;
			}
			break;
		case AbstractSingleTowerMaker.State.PutCoins:
			for (int i = 0; i < this.Coins.Count; i++)
			{
				AbstractDropObject c = this.Coins[i];
				c.SetKinematic(true);
				c.transform.position = this.startPos + new Vector3(0f, (float)(i + 1) * CoinHeight, 0f);
				c.gameObject.SetActive(true);
			}
			if (this.Coins.Count > 0)
			{
				MissionGlobal.Stage.SE.Play(this.Coins[0].GetSEIdDrop());
			}
			this.OnStartWaitTower();
			this.state = AbstractSingleTowerMaker.State.WaitTower;
			break;
		case AbstractSingleTowerMaker.State.WaitTower:
			this.OnWaitTower();
			if (this.flagBreakTower || this.CheckBreakTower())
			{
				this.state = AbstractSingleTowerMaker.State.BreakTower;
			}
			break;
		case AbstractSingleTowerMaker.State.BreakTower:
			for (int i = 0; i < this.Coins.Count; i++)
			{
				this.Coins[i].SetKinematic(false);
			}
			this.Coins.Clear();
			this.Skills.ClearAndSetAllZeroTime();
			this.flagBreakTower = false;
			this.state = AbstractSingleTowerMaker.State.Ready;
			break;
		}
	}

	public override void ForceBreak()
	{
		if (this.HasCoin())
		{
			this.flagBreakTower = true;
		}
	}

	public override void GetBaseCoinPositions(List<Vector3> ret)
	{
		ret.Add(this.startPos);
	}
}

/// <summary>
/// リーダーの塔と一緒に立ち、リーダーの塔が崩れたら崩れる塔
/// </summary>
public class ChildTowerMaker : AbstractSingleTowerMaker
{
	public CoinTowerMaker Leader;

	public ChildTowerMaker(Vector3 pos, CoinTowerMaker leader)
	{
		this.startPos = new Vector3(pos.x, pos.y - CoinHeight, pos.z);
		this.Leader = leader;
	}

	public override void OnStartWaitTower()
	{
	}

	public override void OnWaitTower()
	{
	}

	public override bool CheckBreakTower()
	{
		return !this.Leader.HasCoin();
	}
}
