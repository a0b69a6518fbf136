/*
 * Pools the stage's drop objects (coins, spheres, boxes and bombs) in one stack per kind. A prefab
 * is instantiated only when that stack is empty, and every instance ever made is kept in
 * allobject. SetObject and its wrappers take an object from CreateDropObject and either show it at
 * once or hand it to Scatter, which reveals queued objects over later frames. ReleaseObject
 * deactivates an object and pushes it back onto its stack. UpdateSequence is the per-frame step
 * that advances Scatter, caps silver coins and updates the coin tower. SetPause freezes and
 * restores the physics of all instances, and its stored flag also makes newly popped objects
 * kinematic.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DropObjectPool : MonoBehaviour
{
	//ステージあたりの銀コインの最大数
	private const int MaxStageSilverCoin = 250;
	
	//gate args
	public GameObject dropCoinPosObj;
	public GameObject dropJewelPosObj;
	public GameObject dropBoxPosObj;
	public GameObject dropUserCoinPosObj;
	public GameObject dropUserCoinPosObjOnShake;
	public GameObject DropSkillBoxXPosition2 = null;
	public GameObject DropSkillBoxXPosition3 = null;
	public GameObject DropLoopObjectPosition = null;
	public Scatter Scatter = new Scatter();
	public CoinTowerManager CoinTower = new CoinTowerManager();
	
	public CoinMulti coinPrefabMulti;
	public SphereBlue spherePrefabBlue;
	public SphereRed spherePrefabRed;
	public ChanceBox boxPrefabChance;
	public SkillBox boxPrefabSkill;

	public Bomb prefabBomb;
	public ConfusionBomb prefabConfusionBomb;
	public PoisonBomb prefabPoisonBomb;
	public PoisonBombBig prefabPoisonBombBig;
	public SleepBomb prefabSleepBomb;
	
	/// <summary>
	/// Set by SetPauseScatter; while true, UpdateSequence skips Scatter.Scat, so queued drops stay
	/// hidden while coin trimming and the coin tower keep running.
	/// </summary>
	private bool pauseScatter = false;
	
	/// <summary>
	/// Every coin type shares this stack, because all coins come from the one CoinMulti prefab and
	/// CreateDropObject retypes them with ChangeCoinType.
	/// </summary>
	private Stack<AbstractDropObject> coins = new Stack<AbstractDropObject>();
	private Stack<AbstractDropObject> blues = new Stack<AbstractDropObject>();
	private Stack<AbstractDropObject> reds = new Stack<AbstractDropObject>();
	private Stack<AbstractDropObject> boxies = new Stack<AbstractDropObject>();
	private Stack<AbstractDropObject> skills = new Stack<AbstractDropObject>();
	
	private Stack<AbstractDropObject> bombs = new Stack<AbstractDropObject>();
	private Stack<AbstractDropObject> confusions = new Stack<AbstractDropObject>();
	private Stack<AbstractDropObject> poisons = new Stack<AbstractDropObject>();
	private Stack<AbstractDropObject> poisonBigs = new Stack<AbstractDropObject>();
	private Stack<AbstractDropObject> sleeps = new Stack<AbstractDropObject>();
	
	/// <summary>
	/// Every instance PopObject has instantiated, whether active or pooled; the scans below walk
	/// this list and filter on activeSelf where they need only live objects.
	/// </summary>
	private List<AbstractDropObject> allobject = new List<AbstractDropObject>();
	
	/// <summary>
	/// Incremented by each CreateDropObject call and decremented, never below zero, by
	/// ReleaseObject, so it tracks how many objects are out of the pool.
	/// </summary>
	private int activeObjectNumber = 0;

	/// <summary>
	/// Scratch list of removal candidates, reused by RemoveSilverCoinOverMax and emptied before and
	/// after each use.
	/// </summary>
	private List<AbstractDropObject> tmps = new List<AbstractDropObject>();
	
	/** ポーズ中はtrue、ログアウトやゲーム全体のポーズ時にtrueになる */
	private bool pause = false;
	
	private int silverActiveNum = 0;

	/// <summary>
	/// Scratch list for InitLoad; holding all n objects before releasing any forces n distinct
	/// instances, where create-then-release in turn would keep reusing one.
	/// </summary>
	private List<AbstractDropObject> tmp = new List<AbstractDropObject>();

	void OnDestroy()
	{
		coins.Clear();
		blues.Clear();
		reds.Clear();
		boxies.Clear();
		skills.Clear();
		bombs.Clear();
		confusions.Clear();
		poisons.Clear();
		poisonBigs.Clear();
		sleeps.Clear();
		
		allobject.Clear();
		
		tmps.Clear();
		tmp.Clear();
	}

	/// <summary>
	/// Pre-creates pooled instances so early drops are served from the stacks; bomb pools are
	/// filled only when the matching MissionGlobal.Analyzer flag is true.
	/// </summary>
	public void Init()
	{
		//generate trick
		InitLoad(DropObjectType.CoinSilver,		150);//coin
		InitLoad(DropObjectType.SphereBlue,		3);
		InitLoad(DropObjectType.SphereRed,		1);
		InitLoad(DropObjectType.ChanceBox,		1);
		InitLoad(DropObjectType.SkillBox,		10);//for gravity 10個分
		
		if (MissionGlobal.Analyzer.Bomb)
		{
			InitLoad(DropObjectType.Bomb,			1);
		}
		if (MissionGlobal.Analyzer.BombConfusion)
		{
			InitLoad(DropObjectType.ConfusionBomb,	1);
		}
		if (MissionGlobal.Analyzer.BombSleep)
		{
			InitLoad(DropObjectType.SleepBomb,		1);
		}
		if (MissionGlobal.Analyzer.BombPoison)
		{
			InitLoad(DropObjectType.PoisonBomb,		1);
		}
		if (MissionGlobal.Analyzer.BombHighPoison)
		{
			InitLoad(DropObjectType.PoisonBombBig,	1);
		}
		// Clears any thief left on Scatter, so queued drops are not intercepted until one is set
		// again.
		Scatter.Thief = null;
	}
	
	private void InitLoad(DropObjectType type, int n) 
	{
		tmp.Clear();
		for (int i = 0; i < n; i++) 
		{
			tmp.Add(CreateDropObject(type));
		}
		for (int i = 0; i < tmp.Count; i++) 
		{
			tmp[i].ReleaseInstance();
		}
		tmp.Clear();
	}

	/// <summary>
	/// Order per frame: timed Scatter drops unless paused, then the silver-coin cap, then the coin
	/// tower.
	/// </summary>
	public void UpdateSequence()
	{
		if (!this.pauseScatter)
		{
			this.Scatter.Scat();
		}

		// check silver coin num and limit max silver.
		RemoveSilverCoinOverMax();
		this.CoinTower.Update();
	}
	
	public void SetPauseScatter(bool pause)
	{
		this.pauseScatter = pause;
		
	}
	public int GetActiveDropObjectNum()
	{
		return this.activeObjectNumber;
	}

	/// <summary>
	/// Scatter.ReleaseAll goes first so queued and reserved objects, which may be inactive and
	/// would be skipped by the activeSelf check below, are released too.
	/// </summary>
	public void ReleaseAllObject()
	{
		this.Scatter.ReleaseAll();
		for(int i=0;i<allobject.Count;i++)
		{
			AbstractDropObject obj = allobject[i];
			if (obj.gameObject.activeSelf)
			{
				obj.ReleaseInstance();
			}
		}
	}
	
	/// <summary>
	/// Releases each active object the thief claims; objects still waiting in Scatter are only
	/// checked by Scatter.Thief when they drop.
	/// </summary>
	public void ThiefObject(DropObjectThief thief)
	{
		for(int i=0; i<allobject.Count; i++)
		{
			AbstractDropObject obj = allobject[i];
			if (obj.gameObject.activeSelf && thief.Thief(obj))
			{
				obj.ReleaseInstance();
			}
		}
	}
	
	/// <summary>
	/// エリアにドロップしているオブジェクトのうち、指定タイプのものの数を数えます。
	/// </summary>
	public int GetStageObjectNum(DropObjectType objectType)
	{
		int num = 0;
		for (int i = 0; i < allobject.Count; i++)
		{
			AbstractDropObject obj = allobject[i];
			// Inactive objects and those with a DropArea assigned are not counted.
			if (!obj.gameObject.activeSelf || obj.DropArea != null)
			{
				continue;
			}
						
			if (obj.GetDropObjectType() == objectType)
			{
				num++;
			}
		}
		return num;
	}
	
	
	/** コインをドロップにいく配置 */
	public Vector3 GetDropCoinPosition()
	{
		return dropCoinPosObj.transform.localPosition;
	}
	/** ジュエルをドロップにいく配置 */
	public Vector3 GetDropJewelPosition()
	{
		return dropJewelPosObj.transform.localPosition;
	}
	
	public Vector3 GetDropBoxPosition()
	{
		return dropBoxPosObj.transform.localPosition;
	}
	/** コインをプレイヤーにいく配置 */
	public Vector3 GetDropUserCoinPosition()
	{
		// While the stage is shaking, coins head for the alternate shake position instead.
		if (MissionGlobal.Stage.Stage3D.StageController.IsShaking())
		{
			return dropUserCoinPosObjOnShake.transform.localPosition;
		}
		return dropUserCoinPosObj.transform.localPosition;
	}

	public Vector3 GetDropPositionOnShake()
	{
		return this.dropUserCoinPosObjOnShake.transform.localPosition;
	}
	
	/** 画面外ループからコリジョンにいく配置 */
	public Vector3 GetLoopPosition()
	{
		return DropLoopObjectPosition.transform.localPosition;
	}
	
	public List<AbstractDropObject> GetAllObject()
	{
		return allobject;
	}
	
	/**
	 * idが指定したユニットを画面に生成します。
	 * 最初から生成すると処理が重くなるので、都度生成方式に切り替えています。
	 */
	public AbstractDropObject SetObject(DropObjectType objectType, Vector3 pos, 
		Quaternion qut, bool delay, string groupId, bool se)
	{
		// CreateDropObject has already counted this object in activeObjectNumber, whether it is
		// shown now or later by Scatter.
		AbstractDropObject drop = CreateDropObject(objectType);
		drop.transform.localPosition = pos;
		drop.transform.rotation = qut;
		// With delay the object stays hidden and Scatter activates it on a later tick, one per
		// groupId per interval; otherwise it is shown and woken at once.
		if (delay)
		{
			this.Scatter.Add(drop, groupId);
		}
		else
		{
			if (se)
			{
				SeHandler.Instance.Play(drop.GetSEIdDrop());				
			}
			drop.gameObject.SetActive(true);
			drop.rigidbody.WakeUp();
		}
		return drop;
	}
	
	public AbstractDropObject SetObject(DropObjectType objectType, Vector3 pos, 
		Quaternion qut, bool delay, string groupId)
	{
		return this.SetObject(objectType, pos, qut, delay, groupId, true);
	}
	
	/// <summary>
	/// Uses a fixed 302-degree X rotation, and the drop sound plays whenever the object is shown
	/// immediately.
	/// </summary>
	public AbstractDropObject DropObject(DropObjectType objectType, Vector3 pos, bool delay, string groupId )
	{
		return this.SetObject(objectType, pos, Quaternion.Euler(302f, 0f, 0f), delay, groupId);
	}
	
	public AbstractDropObject DropCoinUnderTarget(
			EnemyPanel2D panel, Vector3 pos, DropObjectType coinType )
	{
		// Grouping by panel ID gives each panel its own Scatter queue, so several panels release
		// coins in parallel.
		return this.DropObject( coinType, pos, true, panel.GetPanelIDString() );
	}
	
	public void ReserveObject(ScatterReserve r)
	{
		this.Scatter.Reserve(r);
	}
	
	public void ReleaseObject(AbstractDropObject obj)
	{
		// Clamped at zero so extra releases cannot drive the count negative.
		activeObjectNumber--;
		if (activeObjectNumber < 0)
		{
			activeObjectNumber = 0;
		}
		
		// Deactivated before pushing so a pooled object is hidden until SetObject or Scatter
		// activates it again.
		obj.gameObject.SetActive(false);
		switch(obj.GetDropObjectType())
		{
			case DropObjectType.CoinGold:
			case DropObjectType.CoinSilver:
			case DropObjectType.CoinSilverBig:
			case DropObjectType.CoinSilverSmall:
			case DropObjectType.CoinSilverGiga:
			case DropObjectType.CoinGreen:
			case DropObjectType.CoinPurple:
			case DropObjectType.CoinPvp:				
				coins.Push(obj);
				break;
			case DropObjectType.SphereBlue:
				blues.Push(obj);
				break;
			case DropObjectType.SphereRed:
				reds.Push(obj);
				break;
			case DropObjectType.ChanceBox:
				boxies.Push(obj);
				break;
			case DropObjectType.SkillBox:
				skills.Push(obj);
				break;
			
			case DropObjectType.Bomb:
				bombs.Push(obj);
				break;
			case DropObjectType.ConfusionBomb:
				confusions.Push(obj);
				break;
			case DropObjectType.SleepBomb:
				sleeps.Push(obj);
				break;
			case DropObjectType.PoisonBomb:
				poisons.Push(obj);
				break;			
			case DropObjectType.PoisonBombBig:
				poisonBigs.Push(obj);
				break;
			// Types without a stack are deactivated but stay only in allobject.
			default:
				break;
		}
	}

	//設計書  p33 11.2.4 [ステージ中]オブジェクト総数緩和対応
	//silver が250個以上になっていたら、下の方から一個だけ削除
	public void RemoveSilverCoinOverMax()
	{
		// Cheap early exit: the scan below only runs once out-of-pool objects of all types reach
		// 250.
		if (activeObjectNumber < MaxStageSilverCoin)
		{
			return;
		}
		lock(this.tmps)
		{
			// Local count of silver coins that are active and have CullingableObject set, unlike
			// activeObjectNumber, which counts every type.
			int silverActiveNum = 0;
			this.tmps.Clear();

			for(int i=0;i<allobject.Count;i++)
			{
				AbstractDropObject obj = allobject[i];
				if(obj.GetDropObjectType () == DropObjectType.CoinSilver && 
				   obj.gameObject.activeSelf &&
				   obj.CullingableObject
				)
				{
					silverActiveNum++;
					// Only coins with positive z become removal candidates.
					if(obj.transform.localPosition.z > 0)
					{
						this.tmps.Add (obj);
					}
				}
			}
			// Example: 260 counted coins with 30 candidates moves one coin; 260 with 8 candidates
			// moves none. At most one coin goes per call, so an excess drains over several frames.
			if (silverActiveNum > MaxStageSilverCoin && this.tmps.Count > 10)
			{
				// The chosen coin is not released here but teleported to y = -100, below the
				// stage.
				AbstractDropObject removeCoin = this.tmps[UnityEngine.Random.Range(0, this.tmps.Count-1)] as AbstractDropObject;
				//なるべく上の方から削除したいけど、それだと消している時に目立って他のオブジェクトが出てくるので、下の方から消す！
				removeCoin.transform.localPosition = new Vector3(0f, -100f, 0f);
			}	
			this.tmps.Clear();
		}
	}

	public AbstractDropObject CreateDropObject(DropObjectType type)
	{
		activeObjectNumber++;
		AbstractDropObject obj = null;
		
		switch(type)
		{
			case DropObjectType.CoinGold:
			case DropObjectType.CoinSilver:
			case DropObjectType.CoinSilverBig:
			case DropObjectType.CoinSilverSmall:
			case DropObjectType.CoinSilverGiga:
			case DropObjectType.CoinGreen:
			case DropObjectType.CoinPurple:	
			case DropObjectType.CoinPvp:
				// A pooled coin may have been another coin type last time, so it is retyped on
				// every pop.
				obj = this.PopObject(this.coins, this.coinPrefabMulti);
				if (null != obj)
				{
					((CoinMulti)obj).ChangeCoinType(type);
				}
				break;
			
			case DropObjectType.SphereBlue:
				obj = this.PopObject(this.blues, this.spherePrefabBlue);
				break;
			
			case DropObjectType.SphereRed:
				obj = this.PopObject(this.reds, this.spherePrefabRed);
				break;
			
			case DropObjectType.ChanceBox:
				obj = this.PopObject(this.boxies, this.boxPrefabChance);
				break;
			
			case DropObjectType.SkillBox:
				obj = this.PopObject(this.skills, this.boxPrefabSkill);
				break;
			
			case DropObjectType.Bomb:
				obj = this.PopObject(this.bombs, this.prefabBomb);
				break;
			
			case DropObjectType.ConfusionBomb:
				obj = this.PopObject(this.confusions, this.prefabConfusionBomb);
				break;
			
			case DropObjectType.SleepBomb:
				obj = this.PopObject(this.sleeps, this.prefabSleepBomb);
				break;
			
			case DropObjectType.PoisonBomb:
				obj = this.PopObject(this.poisons, this.prefabPoisonBomb);
				break;
			
			case DropObjectType.PoisonBombBig:
				obj = this.PopObject(this.poisonBigs, this.prefabPoisonBombBig);
				break;
			
		}
		
		return obj;
	}
	
	private AbstractDropObject PopObject(Stack<AbstractDropObject>list, UnityEngine.Object prefab)
	{
		AbstractDropObject obj = null;
		// Reuse comes first; only an empty stack leads to Instantiate, and a new instance is
		// parented under this pool and recorded in allobject.
		if (list.Count > 0) 
		{
			obj = list.Pop();
		} 
		else 
		{
			obj = (AbstractDropObject)GameObject.Instantiate(prefab);
			UnityUtil.addChildGameObject(this.gameObject,obj.gameObject);
			this.allobject.Add(obj);
		}
		
		if (obj != null) 
		{
			// Each pop rebinds the pool and resets parameters, and the body takes the current
			// pause state as its kinematic flag.
			obj.SetDropObjectPool(this);
			obj.ResetParams();
			obj.rigidbody.isKinematic = this.pause;
		}
		
		return obj;
	}
	
	public void SetPause(bool pause, bool wakeupOrSleep)
	{
		if (pause) //ポーズ時は、すべてを止める; 動作前のpos, rotationを保存しておかないと、再開時に補正されて落ちる、回転する現象が起きる
		{
			for (int i=0; i<allobject.Count; i++) 
			{
				AbstractDropObject obj = allobject[i];
				// Sleep and kinematic state are stored on the object before freezing, so resume
				// can tell which bodies were asleep.
				obj.IsSleepBeforePause = obj.rigidbody.IsSleeping();
				obj.IsKinematicBeforePause = obj.rigidbody.isKinematic;
				obj.rigidbody.isKinematic = true;
				if (wakeupOrSleep)
				{
					this.allobject[i].rigidbody.Sleep();
				}
			}
		} 
		else 
		//再開時は、止めた位置から再度始動する
		{
			for (int i=0; i<allobject.Count; i++) 
			{
				AbstractDropObject obj = allobject[i];
				// Every body becomes non-kinematic on resume, whatever IsKinematicBeforePause
				// held.
				obj.rigidbody.isKinematic = false;
				// Only bodies that were awake before the pause are woken here.
				if (wakeupOrSleep && !obj.IsSleepBeforePause)
				{
					obj.rigidbody.WakeUp();
				}
				//ドロップが地に付いているかの簡易チェック(プロテジオ、リヴェラのオブジェ出現阻止対策)；写真と説明参照
				if (obj.GetDropObjectType() == DropObjectType.SphereBlue || obj.GetDropObjectType() == DropObjectType.SphereRed)
				{
					// Spheres above y = 1 are woken regardless of their saved state, so they do
					// not stay resting in mid-air.
					if (obj.transform.localPosition.y > 1f)
					{
						obj.rigidbody.WakeUp();
					}						
				}
				obj.IsSleepBeforePause = false;
				obj.IsKinematicBeforePause = false;
			}
		}
		// Stored last so PopObject makes objects created while paused kinematic.
		this.pause = pause;
	}
	
	public void UnsetKinematic()
	{
		// Inactive pooled objects are left as they are.
		for (int i=0; i<allobject.Count; i++) 
		{
			AbstractDropObject obj = allobject[i];
			if (obj.gameObject.activeSelf)
			{
				obj.rigidbody.isKinematic = false;
			}
		}
	}
	
	public void LoopObject(AbstractDropObject drop)
	{
		if(drop == null)
		{
			return;
		}

		// Clearing DropArea lets an active looped object be counted again by GetStageObjectNum.
		drop.SideLoop = true;
		drop.DropArea = null;
		
		// Coins jump straight to the player coin position; anything else is hidden at the loop
		// position and queued in Scatter's LoopObjects group, so it reappears on a later tick.
		if (CoinMulti.IsCoin(drop.GetDropObjectType())) 
		{
			//新仕様では画面外に消えたコインは一気にプレイヤーまで移動する。
			drop.gameObject.transform.position = this.GetDropUserCoinPosition();
		}
		else
		{
			//コイン以外は、今まで通りループさせる。
			drop.gameObject.transform.position = this.GetLoopPosition();
			drop.gameObject.SetActive(false);
			this.Scatter.Add(drop, "LoopObjects");
		}
	}

}
