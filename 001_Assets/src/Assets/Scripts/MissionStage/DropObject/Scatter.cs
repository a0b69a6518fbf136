/*
 * Reveals hidden drop objects gradually. Add queues objects per group ID, and each Scat call, once
 * at least 0.1 seconds have built up, activates the head of every non-empty group, so groups drain
 * in parallel at one object per tick. A reserve holds one object that drops after its WaitTime
 * runs out and once the groups named in its BeforeList are drained. An optional Thief can claim
 * objects at drop time, releasing them instead. _empty lets Scat return early when nothing is
 * pending, and most accesses lock queueMap.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scatter
{
	private const float DefaultInterval = 0.1f;
	public DropObjectThief Thief; //(nullable)
	
	private Dictionary<string, Queue<AbstractDropObject>> queueMap = new Dictionary<string, Queue<AbstractDropObject>>();
	private List<ScatterReserve> reserves = new List<ScatterReserve>();
	
	private float scatTime = 0f;
	/// <summary>
	/// Set false by Add and Reserve, and true when Scat or Empty finds nothing pending; while true,
	/// Scat skips even its timer.
	/// </summary>
	private bool _empty = false;
	
	public bool Empty()
	{
		lock(this.queueMap)
		{
			foreach (KeyValuePair<string, Queue<AbstractDropObject>> pair in this.queueMap)
			{
				if (pair.Value.Count > 0)
				{
					return false;
				}
			}
			if (this.reserves.Count > 0)
			{
				return false;
			}
			this._empty = true;
		}
		return true;
	}
	public void Add(AbstractDropObject obj)
	{
		this.Add(obj, "default");
	}
	public void Add(AbstractDropObject obj, string groupId)
	{
		lock (this.queueMap)
		{
			Queue<AbstractDropObject> q = null;
			if (!this.queueMap.TryGetValue(groupId, out q))
			{
				q = new Queue<AbstractDropObject>();
				this.queueMap.Add(groupId, q);
			}
			q.Enqueue(obj);
			this._empty = false;
		}
	}
	
	public void Reserve(ScatterReserve r)
	{
		lock (this.queueMap)
		{
			this.reserves.Add(r);
			this._empty = false;
		}
	}
	
	public void ExplodeQueues(int cap)
	{
		// Keys are copied first because ExplodeQueue adds groups, and adding to the dictionary
		// would break enumeration of its live key collection.
		List<string> keys = new List<string>(this.queueMap.Keys);
		foreach (string key in keys)
		{
			this.ExplodeQueue(key, cap);
		}
	}
	
	/// <summary>
	/// Splits a group's pending objects into new groups named groupId_1, groupId_2 and so on, each
	/// at most cap long, marks them Fountainous and leaves the original queue empty. Example: 25
	/// objects with cap 10 become groups of 10, 10 and 5, so three drop per tick instead of one. A
	/// cap of zero or less gives each object its own group.
	/// </summary>
	public void ExplodeQueue(string groupId, int cap)
	{
		Queue<AbstractDropObject> q = null;
		if (!this.queueMap.TryGetValue(groupId, out q) || q.Count == 0)
		{
			return; //empty
		}
		int groupNo = 0;
		Queue<AbstractDropObject> nq = null;
		while (q.Count > 0)
		{
			if (nq != null && nq.Count >= cap)
			{
				nq = null;
			}
			if (nq == null)
			{
				nq = new Queue<AbstractDropObject>();
				groupNo++;
				this.queueMap.Add(groupId + "_" + groupNo, nq);
			}
			AbstractDropObject obj = q.Dequeue();
			obj.Fountainous = true;
			nq.Enqueue(obj);
		}
	}
	
	public void Scat()
	{
		if (this._empty)
		{
			return;
		}
		
		//タイミング管理
		this.scatTime += Time.deltaTime;
		if (this.scatTime < DefaultInterval)
		{
			return;
		}
		float elapsed = this.scatTime;
		this.scatTime = 0f;
		// Assumed empty, then set false again if any queue still has items or any reserve is still
		// waiting.
		this._empty = true;		
		lock(this.queueMap)
		{
			foreach (KeyValuePair<string, Queue<AbstractDropObject>> pair in this.queueMap)
			{
				Queue<AbstractDropObject> q = pair.Value;
				if (q.Count <= 0)
				{
					continue;
				}
				
				// Only one object per group per tick.
				AbstractDropObject obj = q.Dequeue();
				this._drop(obj);
				
				if (q.Count > 0)
				{
					this._empty = false;
				}
			}
			bool rEmpty = true;
			for (int i = 0; i < this.reserves.Count; i++)
			{
				ScatterReserve r = this.reserves[i];
				if (r.DropObject != null)
				{
					// CheckTime runs first, so the wait keeps counting down even while BeforeList
					// groups still hold items.
					if (r.CheckTime(elapsed) && r.CheckOtherDrops(this.queueMap))
					{
						AbstractDropObject obj = r.DropObject;
						r.DropObject = null;
						this._drop(obj);						
					}
					else
					{
						rEmpty = false;
						this._empty = false;
					}					
				}
			}
			// Fired reserves keep a null DropObject and are removed only once every reserve has
			// fired.
			if (rEmpty)
			{
				this.reserves.Clear();
			}
		}
	}
	
	public void ReleaseAll()
	{
		lock(this.queueMap)
		{
			foreach (KeyValuePair<string, Queue<AbstractDropObject>> pair in this.queueMap)
			{
				Queue<AbstractDropObject> q = pair.Value;
				while (q.Count > 0)
				{
					q.Dequeue().ReleaseInstance();
				}
			}
			for (int i = 0; i < this.reserves.Count; i++)
			{
				AbstractDropObject obj = this.reserves[i].DropObject;
				if (obj != null)
				{
					obj.ReleaseInstance();
				}
				this.reserves[i].DropObject = null;
			}
			this.reserves.Clear();
		}
	}
	
	/// <summary>
	/// Counts objects of the type still waiting in queues or reserves, which are not yet shown.
	/// </summary>
	public int GetStockNumByType(DropObjectType type)
	{
		int num = 0;
		lock(this.queueMap)
		{
			foreach (KeyValuePair<string, Queue<AbstractDropObject>> pair in this.queueMap)
			{
				Queue<AbstractDropObject> q = pair.Value;
				if (q.Count == 0) {
					continue;
				}
				foreach (AbstractDropObject obj in q.ToArray())
				{
					if (obj != null && obj.GetDropObjectType() == type)
					{
						num++;
					}
				}
			}
			for (int i = 0; i < this.reserves.Count; i++)
			{
				AbstractDropObject obj = this.reserves[i].DropObject;
				if (obj != null && obj.GetDropObjectType() == type)
				{
					num++;
				}
			}
		}
		return num;
	}
	
	
	private void _drop(AbstractDropObject obj)
	{
		// A claimed object goes back through ReleaseInstance without a sound or activation.
		if (this.Thief != null && this.Thief.Thief(obj))
		{
			obj.ReleaseInstance();
			return;
		}
		
		SeHandler.Instance.Play(obj.GetSEIdDrop());
		obj.gameObject.SetActive(true);
		obj.rigidbody.WakeUp();
	}
}

public class ScatterReserve
{
	public AbstractDropObject DropObject
	{
		get;
		set;
	}
	public float WaitTime;
	
	public List<string> BeforeList
	{
		get;
		private set;
	}
	
	public ScatterReserve()
	{
		this.BeforeList = new List<string>();
	}
	
	public bool CheckOtherDrops(Dictionary<string, Queue<AbstractDropObject>> queueMap)
	{
		// An empty BeforeList means ready, and a listed group missing from queueMap counts as
		// drained.
		if (this.BeforeList.Count <= 0)
		{
			return true;
		}
		bool empty = true;
		for (int i = 0; i < this.BeforeList.Count; i++) 
		{
			Queue<AbstractDropObject> q = null;
			if (queueMap.TryGetValue(this.BeforeList[i], out q) && q.Count > 0)
			{
				empty = false;
				break;
			}
		}
		return empty;
	}
	
	/// <summary>
	/// Example: WaitTime 0.3 with 0.12 per tick becomes 0.18, 0.06, then -0.06, returning true on
	/// the third call; exactly zero also counts as expired.
	/// </summary>
	public bool CheckTime(float deltaTime)
	{
		this.WaitTime -= deltaTime;
		if (0 < this.WaitTime)
		{
			return false;
		}
		return true;
	}
}
