/// <summary>
/// Lays coins in a row of five columns that are 1.6 apart and centred on the given point. Coins are
/// taken from the drop pool, hidden and kept kinematic. They are then placed, held for 2 seconds or
/// until ForceBreak, and released to physics, cycling Ready, PutCoins, WaitTower, BreakTower and
/// back to Ready.
/// </summary>
public class LineTowerMaker : global::AbstractCoinTowerMaker
{
	private enum State
	{
		Ready,
		PutCoins,
		WaitTower,
		BreakTower
	}
	public const float KinematicWait = 2f;
	private global::System.Collections.Generic.List<global::UnityEngine.Vector3> positions = new global::System.Collections.Generic.List<global::UnityEngine.Vector3>();
	/// <summary>
	/// This flag is cleared only in BreakTower. If it is set while the tower sits in Ready, it
	/// persists, and the next batch skips the 2-second hold.
	/// </summary>
	private bool flagBreakTower;
	private global::LineTowerMaker.State state;
	private float timer;
	public LineTowerMaker(global::UnityEngine.Vector3 pos)
	{
		for (int i = 0; i < 5; i++)
		{
			// For i from 0 to 4 the offsets are -3.2, -1.6, 0, 1.6 and 3.2.
			float num = (float)(i % 5 - 2) * 1.6f;
			this.positions.Add(pos + new global::UnityEngine.Vector3(num, 0f, 0f));
		}
	}
	public override void AddCoin(global::DropObjectType coin, int num)
	{
		for (int i = 0; i < num; i++)
		{
			global::AbstractDropObject abstractDropObject = MissionGlobal.Stage.Stage3D.DropObjectPool.CreateDropObject(coin);
			// New coins stay inactive until PutCoins. IsAllPut relies on this to detect coins
			// added after the last placement.
			this.InitCoin(abstractDropObject);
			this.Coins.Add(abstractDropObject);
		}
	}
	public override void UpdateCoinPosition()
	{
		switch (this.state)
		{
		case global::LineTowerMaker.State.Ready:
			if (this.HasCoin())
			{
				this.state = global::LineTowerMaker.State.PutCoins;
				return;
			}
			break;
		case global::LineTowerMaker.State.PutCoins:
			for (int i = 0; i < this.Coins.Count; i++)
			{
				global::AbstractDropObject abstractDropObject = this.Coins[i];
				abstractDropObject.SetKinematic(true);
				// Coin i goes in column i%5 and row i/5, at 4 plus 0.22 per row above the base.
				// For example, coin 7 sits in the middle column at height 4.22.
				abstractDropObject.transform.position = this.positions[i % 5] + new global::UnityEngine.Vector3(0f, (float)(i / 5) * 0.22f + 4f, 0f);
				abstractDropObject.gameObject.SetActive(true);
				if (i == 0)
				{
					MissionGlobal.Stage.SE.Play(abstractDropObject.GetSEIdDrop());
				}
			}
			this.state = global::LineTowerMaker.State.WaitTower;
			this.timer = 0f;
			return;
		case global::LineTowerMaker.State.WaitTower:
			// Coins added during the hold are still inactive, so every coin is re-placed, and the
			// 2-second timer restarts.
			if (!this.IsAllPut())
			{
				this.state = global::LineTowerMaker.State.PutCoins;
				return;
			}
			for (int j = 0; j < this.Coins.Count; j++)
			{
				global::AbstractDropObject abstractDropObject2 = this.Coins[j];
				abstractDropObject2.SetKinematic(true);
			}
			this.timer += global::UnityEngine.Time.deltaTime;
			if (this.flagBreakTower || this.timer >= 2f)
			{
				this.state = global::LineTowerMaker.State.BreakTower;
				return;
			}
			break;
		case global::LineTowerMaker.State.BreakTower:
			if (!this.IsAllPut())
			{
				this.state = global::LineTowerMaker.State.PutCoins;
				return;
			}
			for (int k = 0; k < this.Coins.Count; k++)
			{
				if (k == 0)
				{
					MissionGlobal.Stage.SE.Play(this.Coins[0].GetSEIdDrop());
				}
				this.Coins[k].SetKinematic(false);
				this.Coins[k].GetComponent<global::UnityEngine.Rigidbody>().WakeUp();
			}
			// Once released, the coins belong to physics and no longer to this tower, so HasCoin
			// turns false and deferred requests can proceed.
			this.Coins.Clear();
			this.Skills.ClearAndSetAllZeroTime();
			this.state = global::LineTowerMaker.State.Ready;
			this.flagBreakTower = false;
			return;
		default:
			return;
		}
	}
	/// <summary>
	/// This only requests a break. The coins are released the next time UpdateCoinPosition reaches
	/// WaitTower.
	/// </summary>
	public override void ForceBreak()
	{
		this.flagBreakTower = true;
	}
	public override void GetBaseCoinPositions(global::System.Collections.Generic.List<global::UnityEngine.Vector3> ret)
	{
		for (int i = 0; i < this.positions.Count; i++)
		{
			ret.Add(this.positions[i]);
		}
	}
	private void InitCoin(global::AbstractDropObject c)
	{
		c.SetKinematic(true);
		c.transform.rotation = global::UnityEngine.Quaternion.Euler(0f, 0f, 0f);
		c.gameObject.SetActive(false);
		c.CullingableObject = false;
	}
	/// <summary>
	/// Returns true if every coin is active. It also returns true when there are no coins.
	/// </summary>
	private bool IsAllPut()
	{
		bool result = true;
		for (int i = 0; i < this.Coins.Count; i++)
		{
			if (!this.Coins[i].gameObject.activeSelf)
			{
				result = false;
				break;
			}
		}
		return result;
	}
}
