/*
 * Handles skill 247 by turning a share of the coins now on the field into green coins. StartSkill
 * sets the skill's remaining time to zero and queues it. UpdateSequence drains the queue on the
 * game loop and passes the skill value to DoCureChange as a percentage. Nothing lasts over time,
 * so the cancel methods do nothing and IsEnableEffect always returns false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinChangeSkill : AbstractSkillController
{
	Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();

	// 表示中のコイン(グリーンに変える専用)
	List<CoinMulti> coins = new List<CoinMulti>();

	// スキルを持っているかどうか
	public override bool HasSkill(MonsterSkillInfo skillInfo)
	{
		switch (skillInfo.GetId())
		{
			case 247: return true;	// キュアチェンジ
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
        // A remaining time of zero makes this an instant skill with no duration.
        skillInfo.SetRemainingTime(0f);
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
					switch (info.GetId())
					{
						case 247:	// キュアチェンジ.
							DoCureChange(info.GetSkillValue());
							break;
					}
				}
			}
		}
		else
		{
		}
	}

	// スキルを強制解除.
	public override void ForceCancel()
	{
	}

	// モンスターのスキルを強制解除.
	public override void ForceCancelByOwner(MonsterInfo mi)
	{
	}

	// スキル持続中かどうか
	public override bool IsEnableEffect(MonsterInfo mi)
	{
		// 持続中の効果の場合、trueを返します
		return false;
	}

	// コインをグリーンに変える.
	void DoCureChange(int ratio)
	{
		MissionGlobal.EnemySkill.ForceCancel(EnemySkillId.SmallSilver);
		var dropObjs = MissionGlobal.Stage.Stage3D.DropObjectPool.GetAllObject();
		coins.Clear();
		for (int i = 0; i < dropObjs.Count; i++)
		{
			var obj = dropObjs[i];
			switch (obj.GetDropObjectType())
			{
				case DropObjectType.CoinGold:
				case DropObjectType.CoinSilver:
				case DropObjectType.CoinSilverBig:
				case DropObjectType.CoinSilverSmall:
                case DropObjectType.CoinSilverGiga:
				case DropObjectType.CoinPurple:
				case DropObjectType.CoinPvp:
					CoinMulti coin = obj as CoinMulti;
					if (coin != null && coin.gameObject.activeSelf)
					{
                        // Coins at even pool indexes go to the end and coins at odd indexes go to
                        // the front. The converted coins are taken from the front, so they are not
                        // simply the first ones in pool order.
                        if (i % 2 == 0)
                            coins.Add(coin);
                        else
						    coins.Insert(0, coin);
					}
					break;
			}
		}
		// The ratio is a percentage of the active coins collected, truncated toward zero: 10 coins
		// at ratio 35 gives (int)3.5 = 3 coins.
		var num = (int)((float)coins.Count * ratio * 0.01f);
        for (int i = 0; i < num; i++)
		{
            // Stops the loop when a ratio above 100 asks for more coins than were collected.
            if(i >= coins.Count) break;
            coins[i].ChangeCoinType(DropObjectType.CoinGreen);
		}
		// Emptied again so the list holds no pooled coins between calls.
		coins.Clear();
	}
}
