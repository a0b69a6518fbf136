/*
 * Queues skill ids 117 and 186 as they start. On the next game-loop frame it records each one in a
 * timer for its coin size and drops one big or giga silver coin at the user coin position. When
 * nothing is queued, each frame counts down only one timer: the giga one while it still has time,
 * otherwise the big one. GetSilverCoinSize reads both timers, preferring giga over big and falling
 * back to plain silver. ForceCancel and ForceCancelByOwner clear both timers, and IsEnableEffect
 * checks whether the monster owns an entry in either.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 大銀コイン.
public class CoinBigSkill : AbstractSkillController
{
	/// <summary>
	/// StartSkill fills this queue and UpdateSequence drains it, and both lock on the queue itself.
	/// </summary>
	Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();

	SkillTimeChecker timeBigSilver = new SkillTimeChecker();
	SkillTimeChecker timeGigaSilver = new SkillTimeChecker();

	// スキルを持っているかどうか
	public override bool HasSkill(MonsterSkillInfo skillInfo)
	{
		switch (skillInfo.GetId())
		{
			case 117: return true;	// ビッグコイン.
			case 186: return true;	// ギガコイン.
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
		lock(queues)
			queues.Enqueue(skillInfo);
	}

	// 演算.
	// gameloop中呼ばれます.
	public override void UpdateSequence()
	{
		if (queues.Count > 0)
		{
			lock (queues)
			{
				while (queues.Count > 0)
				{
					var info = queues.Dequeue();
                    // Big is the default, so id 117 drops CoinSilverBig and only id 186 switches
                    // the drop to the giga coin.
                    var drop = DropObjectType.CoinSilverBig;
					switch (info.GetId())
					{
						case 117:	// ビッグコイン.
						    timeBigSilver.Add(info);
						    break;
						
						case 186:	// ギガコイン.
						    timeGigaSilver.Add(info);
						    drop = DropObjectType.CoinSilverGiga;
						    break;
					}
					// Every activation cancels the enemy SmallSilver skill before its coin drops.
					MissionGlobal.EnemySkill.ForceCancel(EnemySkillId.SmallSilver);
					MissionGlobal.Stage.Stage3D.DropObjectPool.DropObject(drop,MissionGlobal.Stage.Stage3D.DropObjectPool.GetDropUserCoinPosition(),true,"BigSilver");
				}
			}
		}
        else if (timeGigaSilver.GetRemainingTimeInt() > 0)
        {
            // The big timer is not counted down while giga time remains, so big time is kept until
            // the giga effect ends.
            timeGigaSilver.MinusTimeAndClear(Time.deltaTime);
        }
        else
        {
		    timeBigSilver.MinusTimeAndClear(Time.deltaTime);
        }
	}

    public DropObjectType GetSilverCoinSize()
    {
        // Giga is checked first, so an active giga effect wins even when big time also remains.
        if (timeGigaSilver.GetRemainingTimeInt() > 0)
        {
            return DropObjectType.CoinSilverGiga;
        }
        if (timeBigSilver.GetRemainingTimeInt() > 0)
        {
            return DropObjectType.CoinSilverBig;
        }
        return DropObjectType.CoinSilver;
    }

	// スキルを強制解除.
	public override void ForceCancel()
	{
		timeBigSilver.ClearAndSetAllZeroTime();
		timeGigaSilver.ClearAndSetAllZeroTime();
	}

	// モンスターのスキルを強制解除.
	public override void ForceCancelByOwner(MonsterInfo mi)
	{
		timeBigSilver.AllCancelByOwner(mi);
		timeGigaSilver.AllCancelByOwner(mi);
	}

	// スキル持続中かどうか
	public override bool IsEnableEffect(MonsterInfo mi)
	{
		// 持続中の効果の場合、trueを返します
		if (timeBigSilver.ContainOwner(mi)) return true;
		if (timeGigaSilver.ContainOwner(mi)) return true;
		return false;
	}
}
