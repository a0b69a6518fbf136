/*
 * Builds coin towers on the field for thirteen skill ids, each calling CoinTower.AddCoin on a set
 * tower or wall with a coin kind and the skill value. StartSkill sets remaining time to zero for
 * every id except the wall skills 206, 207 and 224. Those keep their duration and are also added
 * to the wall's left, right or mixed timers. UpdateSequence handles one queued skill per frame and
 * then shows the build-up effect on its owner. ForceCancel breaks the player's towers, and
 * IsEnableEffect asks the wall whether the monster owns any of its entries.
 */
using UnityEngine;
using System.Collections.Generic;

// コイン生成系.
// タワーのコイン増減はここ.
public class CoinTowerSkill : AbstractSkillController
{
	/// <summary>
	/// StartSkill fills this queue and UpdateSequence reads it, and both lock on the queue itself.
	/// </summary>
	Queue<MonsterSkillInfo> queue = new Queue<MonsterSkillInfo>();

	// スキルを持っているかどうか
	public override bool HasSkill(MonsterSkillInfo skillInfo)
	{
		switch (skillInfo.GetId())
		{
			case 109: return true;	// 見張り台.
			case 110: return true;	// 見張り台右.
			case 111: return true;	// 見張り台左.
			case 112: return true;	// 後援塔.
			case 113: return true;	// 上層塔.
			case 114: return true;	// グレートウォール.
			case 185: return true;	// ビッグビッグタワー
			case 206: return true;	// 塔増殖_大銀(左)
			case 207: return true;	// 塔増殖_大銀(右)
			case 223: return true;	// 三重大塔(ブルー)
			case 253: return true;	// 二重大塔
			case 222: return true;	// キュアタワー
			case 224: return true;	// 塔増殖_大銀
		}
		return false;
	}

	// スキルの初期化.
	public override void InitSkill()
	{
		;
	}

	// スキル発動.
	// ターン開始時に、モンスターのパネルごとに呼ばれます.
	// targetは、SkillConverter.Activeを参照
	public override void StartSkill(MonsterSkillInfo skillInfo)
	{
        // Only the three wall ids keep their duration; every other id is one-shot and has its time
        // set to 0 before queuing.
        switch (skillInfo.GetId())
        {
            case 206:
            case 207:
	        case 224:
                break;
            default:
		        skillInfo.SetRemainingTime(0f);
                break;
        }
		lock(queue)
			queue.Enqueue(skillInfo);
	}

	// 演算.
	// gameloop中呼ばれます.
	public override void UpdateSequence()
	{
		var pool = MissionGlobal.Stage.Stage3D.DropObjectPool;
		if (queue.Count > 0)
		{
			lock (queue)
			{
				// One skill per frame; the rest wait in the queue for later frames.
				var info = queue.Dequeue();
				switch (info.GetId())
				{
					case 109:	// 見張り台.
						pool.CoinTower.AddCoin(pool.CoinTower.CoinTowerNorth,DropObjectType.CoinSilver,info.GetSkillValue());						
						break;
					case 110:	// 見張り台右.
						pool.CoinTower.AddCoin(pool.CoinTower.CoinTowerEast,DropObjectType.CoinSilver,info.GetSkillValue());						
						break;
					case 111:	// 見張り台左.
						pool.CoinTower.AddCoin(pool.CoinTower.CoinTowerWest,DropObjectType.CoinSilver,info.GetSkillValue());						
						break;
					case 113:	// 上層塔.
						// The upper tower and the cure tower both cancel the enemy CoinTowerLR
						// skill before adding to the central tower.
						MissionGlobal.EnemySkill.ForceCancel(EnemySkillId.CoinTowerLR);
						pool.CoinTower.AddCoin(pool.CoinTower.CoinTowerCentral,DropObjectType.CoinSilver,info.GetSkillValue());						
						break;
					case 112:	// 後援塔.
						pool.CoinTower.AddCoin(pool.CoinTower.CoinTowerSouth,DropObjectType.CoinSilver,info.GetSkillValue());						
						break;
					case 114:	// グレートウォール.
						pool.CoinTower.AddCoin(pool.CoinTower.LineTower,DropObjectType.CoinSilver,info.GetSkillValue());												
						break;
					case 185:	// ビッグビッグタワー.
						// The same value goes to three towers, so a skill value of 5 passes 5 to
						// AddCoin for each of central, east and west.
						pool.CoinTower.AddCoin(pool.CoinTower.CoinTowerCentral,DropObjectType.CoinSilver,info.GetSkillValue());						
						pool.CoinTower.AddCoin(pool.CoinTower.CoinTowerEast,DropObjectType.CoinSilver,info.GetSkillValue());						
						pool.CoinTower.AddCoin(pool.CoinTower.CoinTowerWest,DropObjectType.CoinSilver,info.GetSkillValue());						
						break;
	                case 206:	// 塔増殖_大銀(左)
		                pool.CoinTower.AddCoin(pool.CoinTower.CoinWall.WallLeft, DropObjectType.CoinSilver, info.GetSkillValue());
		                pool.CoinTower.CoinWall.TimeLeft.Add(info);
	                    break;
	                case 207:	// 塔増殖_大銀(右)
		                pool.CoinTower.AddCoin(pool.CoinTower.CoinWall.WallRight, DropObjectType.CoinSilver, info.GetSkillValue());
		                pool.CoinTower.CoinWall.TimeRight.Add(info);
	                    break;
                    case 224:   // 塔増殖_大銀(両方)
	                    // The two-sided wall fills both halves and is tracked in its own mixed
	                    // timer, not in the left or right one.
	                    pool.CoinTower.AddCoin(pool.CoinTower.CoinWall.WallLeft, DropObjectType.CoinSilver, info.GetSkillValue());
	                    pool.CoinTower.AddCoin(pool.CoinTower.CoinWall.WallRight, DropObjectType.CoinSilver, info.GetSkillValue());
	                    pool.CoinTower.CoinWall.TimeMix.Add(info);
                        break;
					case 223:	// 三重大塔(ブルー).
						// The two big towers use big silver coins instead of regular silver.
						pool.CoinTower.AddCoin(pool.CoinTower.BigTriTower,DropObjectType.CoinSilverBig,info.GetSkillValue());						
						break;
					case 253:	// 二重大塔.
						pool.CoinTower.AddCoin(pool.CoinTower.BigTwinTower,DropObjectType.CoinSilverBig,info.GetSkillValue());						
						break;
					case 222:	// キュアタワー
						MissionGlobal.EnemySkill.ForceCancel(EnemySkillId.CoinTowerLR);
						// The cure tower is the only one filled with green coins.
						pool.CoinTower.AddCoin(pool.CoinTower.CoinTowerCentral,DropObjectType.CoinGreen,info.GetSkillValue());						
						break;
				}
				// Runs for every dequeued skill, whichever tower it built.
				PutBuildUpEffect2Monster(info.GetOwner());
			}
		}
	}

	// スキルを強制解除.
	public override void ForceCancel()
	{
        // Tower state lives in CoinTower, so cancelling happens there. ForceCancelByOwner, below,
        // leaves towers in place.
        MissionGlobal.Stage.Stage3D.DropObjectPool.CoinTower.ForceBreakPlayerTowers();
	}

	// モンスターのスキルを強制解除.
	public override void ForceCancelByOwner(MonsterInfo mi)
	{
	}

	// スキル持続中かどうか
	public override bool IsEnableEffect(MonsterInfo mi)
	{
		// 持続中の効果の場合、trueを返します
		var pool = MissionGlobal.Stage.Stage3D.DropObjectPool;
        // Only the wall skills keep lasting state, so only the wall is checked.
        if(pool.CoinTower.CoinWall.ContainOwner(mi))
            return true;
		return false;
	}
}
