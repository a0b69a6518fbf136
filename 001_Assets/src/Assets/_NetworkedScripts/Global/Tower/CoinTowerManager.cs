/// <summary>
/// Builds a fixed set of coin towers at positions offset from CoinSetupper, groups several of them
/// as a leader plus children, and registers eleven entries in Towers. AddCoin only enqueues a
/// request under a lock. Update drains that queue under the same lock and then advances every
/// registered tower's coins. While draining, any other tower that holds coins and stands within 3.2
/// units of the target, measured on x-z, is force-broken. The request is then held back for a later
/// Update, so two towers never build on the same ground at once. ForceBreakPlayerTowers breaks
/// player-team towers and also clears the shared wall timers.
/// </summary>
public class CoinTowerManager
{
	public DefaultTowerMaker CoinTowerCentral;
	public DefaultTowerMaker CoinTowerNorth;
	public DefaultTowerMaker CoinTowerEast;
	public DefaultTowerMaker CoinTowerWest;
	public DefaultTowerMaker CoinTowerSouth;
	public GroupCoinTowerMaker EnemyWallCenter;
	public CoinWall CoinWall = new global::CoinWall();
	private EnemyTowerMaker EnemyTowerL;
	private global::ChildTowerMaker EnemyTowerR;
	public CoinTowerMaker LineTower;
	private GroupCoinTowerMaker CoinWallLeft;
	private GroupCoinTowerMaker CoinWallRight;
	private global::CoinWallLeaderTowerMaker CoinWallLeftLeader;
	private global::ChildTowerMaker CoinWallLeftChild01;
	private global::ChildTowerMaker CoinWallLeftChild02;
	private global::CoinWallLeaderTowerMaker CoinWallRightLeader;
	private global::ChildTowerMaker CoinWallRightChild01;
	private global::ChildTowerMaker CoinWallRightChild02;
	public GroupCoinTowerMaker BigTriTower;
	private DefaultTowerMaker BigTriTowerCenter;
	private global::ChildTowerMaker BigTriTowerLeft;
	private global::ChildTowerMaker BigTriTowerRight;
	public GroupCoinTowerMaker BigTwinTower;
	private DefaultTowerMaker BigTwinTowerLeft;
	private global::ChildTowerMaker BigTwinTowerRight;
	/// <summary>
	/// Only these top-level entries are advanced and scanned for overlap. Child towers are reached
	/// through their group, whose base positions include the leader's and the children's.
	/// </summary>
	public global::System.Collections.Generic.List<global::CoinTowerMaker> Towers = new global::System.Collections.Generic.List<global::CoinTowerMaker>();
	/// <summary>
	/// Holds pending AddCoin requests. AddCoin and the drain both lock on this queue object.
	/// </summary>
	private global::System.Collections.Generic.Queue<global::AddCoinInfo> queue = new global::System.Collections.Generic.Queue<global::AddCoinInfo>();
	/// <summary>
	/// A scratch queue that, during one drain, holds requests deferred to a later Update.
	/// </summary>
	private global::System.Collections.Generic.Queue<global::AddCoinInfo> tmpQueue = new global::System.Collections.Generic.Queue<global::AddCoinInfo>();
	/// <summary>
	/// Reusable buffers for IsOverlap, cleared on each call, so only one overlap test can use them
	/// at a time.
	/// </summary>
	private global::System.Collections.Generic.List<global::UnityEngine.Vector3> tmpVList1 = new global::System.Collections.Generic.List<global::UnityEngine.Vector3>();
	private global::System.Collections.Generic.List<global::UnityEngine.Vector3> tmpVList2 = new global::System.Collections.Generic.List<global::UnityEngine.Vector3>();
	public CoinTowerManager()
	{
		this.CoinTowerCentral = new global::DefaultTowerMaker(global::CoinSetupper.center01);
		this.CoinTowerNorth = new global::DefaultTowerMaker(global::CoinSetupper.centerPusher);
		this.CoinTowerEast = new global::DefaultTowerMaker(global::CoinSetupper.center01 + new global::UnityEngine.Vector3(3.2f, 0f, 0f));
		this.CoinTowerWest = new global::DefaultTowerMaker(global::CoinSetupper.center01 + new global::UnityEngine.Vector3(-3.2f, 0f, 0f));
		this.CoinTowerSouth = new global::DefaultTowerMaker(global::CoinSetupper.center02);
		this.CoinWallLeftLeader = new global::CoinWallLeaderTowerMaker(global::CoinSetupper.center01 + new global::UnityEngine.Vector3(-3.2f, 0f, 0.8f));
		// Linking the leader to the shared wall makes its wait and break checks consult CoinWall's
		// timers.
		this.CoinWallLeftLeader.Parent = this.CoinWall;
		this.CoinWallLeftChild01 = new global::ChildTowerMaker(global::CoinSetupper.center01 + new global::UnityEngine.Vector3(-3.2f, 0f, -0.8f), this.CoinWallLeftLeader);
		this.CoinWallLeftChild02 = new global::ChildTowerMaker(global::CoinSetupper.center01 + new global::UnityEngine.Vector3(-3.2f, 0f, -2.4f), this.CoinWallLeftLeader);
		this.CoinWallLeft = new GroupCoinTowerMaker(this.CoinWallLeftLeader);
		this.CoinWallLeft.ChildTowers.Add(this.CoinWallLeftChild01);
		this.CoinWallLeft.ChildTowers.Add(this.CoinWallLeftChild02);
		// CoinWall tells left from right by comparing a leader with these groups' LeaderTower.
		this.CoinWall.WallLeft = this.CoinWallLeft;
		this.CoinWallRightLeader = new global::CoinWallLeaderTowerMaker(global::CoinSetupper.center01 + new global::UnityEngine.Vector3(3.2f, 0f, 0.8f));
		this.CoinWallRightLeader.Parent = this.CoinWall;
		this.CoinWallRightChild01 = new global::ChildTowerMaker(global::CoinSetupper.center01 + new global::UnityEngine.Vector3(3.2f, 0f, -0.8f), this.CoinWallRightLeader);
		this.CoinWallRightChild02 = new global::ChildTowerMaker(global::CoinSetupper.center01 + new global::UnityEngine.Vector3(3.2f, 0f, -2.4f), this.CoinWallRightLeader);
		this.CoinWallRight = new GroupCoinTowerMaker(this.CoinWallRightLeader);
		this.CoinWallRight.ChildTowers.Add(this.CoinWallRightChild01);
		this.CoinWallRight.ChildTowers.Add(this.CoinWallRightChild02);
		this.CoinWall.WallRight = this.CoinWallRight;
		this.EnemyTowerL = new global::EnemyTowerMaker(global::CoinSetupper.center01 + new global::UnityEngine.Vector3(0.88000005f, 0f, 0f), 128);
		this.EnemyTowerR = new global::ChildTowerMaker(global::CoinSetupper.center01 + new global::UnityEngine.Vector3(-0.88000005f, 0f, 0f), this.EnemyTowerL);
		this.EnemyWallCenter = new GroupCoinTowerMaker(this.EnemyTowerL);
		this.EnemyWallCenter.ChildTowers.Add(this.EnemyTowerR);
		// Marking this group as Enemy keeps ForceBreakPlayerTowers from breaking it.
		this.EnemyWallCenter.Team = global::CoinTowerMaker.TeamType.Enemy;
		this.LineTower = new global::LineTowerMaker(global::CoinSetupper.centerPusher);
		this.BigTriTowerCenter = new global::DefaultTowerMaker(global::CoinSetupper.center02);
		this.BigTriTowerLeft = new global::ChildTowerMaker(global::CoinSetupper.center01 + new global::UnityEngine.Vector3(-3.2f, 0f, 0f), this.BigTriTowerCenter);
		this.BigTriTowerRight = new global::ChildTowerMaker(global::CoinSetupper.center01 + new global::UnityEngine.Vector3(3.2f, 0f, 0f), this.BigTriTowerCenter);
		this.BigTriTower = new GroupCoinTowerMaker(this.BigTriTowerCenter);
		this.BigTriTower.ChildTowers.Add(this.BigTriTowerLeft);
		this.BigTriTower.ChildTowers.Add(this.BigTriTowerRight);
		// At x offset -1.6 this tower is 1.6 units from CoinTowerCentral, under the 3.2 limit, so
		// filling one force-breaks the other if it holds coins.
		this.BigTwinTowerLeft = new global::DefaultTowerMaker(global::CoinSetupper.center01 + new global::UnityEngine.Vector3(-1.6f, 0f, 0f));
		this.BigTwinTowerRight = new global::ChildTowerMaker(global::CoinSetupper.center01 + new global::UnityEngine.Vector3(1.6f, 0f, 0f), this.BigTwinTowerLeft);
		this.BigTwinTower = new GroupCoinTowerMaker(this.BigTwinTowerLeft);
		this.BigTwinTower.ChildTowers.Add(this.BigTwinTowerRight);
		this.Towers.Add(this.CoinTowerCentral);
		this.Towers.Add(this.CoinTowerNorth);
		this.Towers.Add(this.CoinTowerEast);
		this.Towers.Add(this.CoinTowerWest);
		this.Towers.Add(this.CoinTowerSouth);
		this.Towers.Add(this.CoinWallLeft);
		this.Towers.Add(this.CoinWallRight);
		this.Towers.Add(this.EnemyWallCenter);
		this.Towers.Add(this.LineTower);
		this.Towers.Add(this.BigTriTower);
		this.Towers.Add(this.BigTwinTower);
	}
	public void Update()
	{
		// Checking Count first avoids taking the lock on frames with nothing queued.
		if (this.queue.Count > 0)
		{
			lock (this.queue)
			{
				this._procQueue();
			}
		}
		// This runs after the drain, so towers that just received coins, or were just
		// force-broken, advance in the same frame.
		for (int i = 0; i < this.Towers.Count; i++)
		{
			this.Towers[i].UpdateCoinPosition();
		}
	}
	public void OnDestroy()
	{
	}
	public void ForceBreakPlayerTowers()
	{
		for (int i = 0; i < this.Towers.Count; i++)
		{
			global::CoinTowerMaker coinTowerMaker = this.Towers[i];
			if (coinTowerMaker.Team == global::CoinTowerMaker.TeamType.Player)
			{
				coinTowerMaker.ForceBreak();
			}
		}
		// The wall's timers live on CoinWall rather than on any listed tower, so they are cleared
		// here separately.
		this.CoinWall.ForceBreak();
	}
	public void AddCoin(global::CoinTowerMaker tower, global::DropObjectType coin, int num)
	{
		lock (this.queue)
		{
			this.queue.Enqueue(new global::AddCoinInfo(tower, coin, num));
		}
	}
	private void _procQueue()
	{
		this.tmpQueue.Clear();
		while (this.queue.Count > 0)
		{
			global::AddCoinInfo addCoinInfo = this.queue.Dequeue();
			bool flag = false;
			for (int i = 0; i < this.Towers.Count; i++)
			{
				global::CoinTowerMaker coinTowerMaker = this.Towers[i];
				// The requesting tower is compared by reference and never counts as overlapping
				// itself.
				if (coinTowerMaker != addCoinInfo.Tower)
				{
					if (coinTowerMaker.HasCoin())
					{
						if (this.IsOverlap(addCoinInfo.Tower, coinTowerMaker))
						{
							// Every overlapping tower that holds coins is broken, not just the
							// first one found.
							coinTowerMaker.ForceBreak();
							flag = true;
						}
					}
				}
			}
			if (flag)
			{
				// A deferred request is retried next Update. It can stay deferred for several
				// frames until the broken tower reports no coins; LineTowerMaker, for example,
				// clears its coins only when its state machine reaches BreakTower.
				this.tmpQueue.Enqueue(addCoinInfo);
			}
			else
			{
				addCoinInfo.Tower.AddCoin(addCoinInfo.CoinType, addCoinInfo.number);
			}
		}
		// Deferred requests are put back only after the loop. Enqueuing them inside the loop would
		// stop the while loop from ever emptying the queue.
		while (this.tmpQueue.Count > 0)
		{
			this.queue.Enqueue(this.tmpQueue.Dequeue());
		}
	}
	/// <summary>
	/// Returns true as soon as any base position of t1 lies within 3.2 units of any base position
	/// of t2, ignoring height. If either tower reports no positions, the result is false.
	/// </summary>
	private bool IsOverlap(global::CoinTowerMaker t1, global::CoinTowerMaker t2)
	{
		this.tmpVList1.Clear();
		this.tmpVList2.Clear();
		t1.GetBaseCoinPositions(this.tmpVList1);
		t2.GetBaseCoinPositions(this.tmpVList2);
		for (int i = 0; i < this.tmpVList1.Count; i++)
		{
			global::UnityEngine.Vector3 vector = this.tmpVList1[i];
			for (int j = 0; j < this.tmpVList2.Count; j++)
			{
				global::UnityEngine.Vector3 vector2 = this.tmpVList2[j];
				float num = global::UnityEngine.Mathf.Sqrt((vector.x - vector2.x) * (vector.x - vector2.x) + (vector.z - vector2.z) * (vector.z - vector2.z));
				// The test is strict: CoinTowerEast sits exactly 3.2 from CoinTowerCentral, so the
				// two do not count as overlapping.
				if (num < 3.2f)
				{
					return true;
				}
			}
		}
		return false;
	}
}
