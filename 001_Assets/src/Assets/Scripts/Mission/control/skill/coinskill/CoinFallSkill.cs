/*
 * Handles instant drop skills. These scatter silver coins, scatter coins and halve team HP, drop a
 * chance box, drop two skill boxes at an HP cost, or turn a share of the gold counter into falling
 * gold or green coins. StartSkill sets each skill's remaining time to zero and queues it.
 * UpdateSequence takes only one queued skill per frame, so several activations are spread over
 * consecutive frames. Nothing lasts over time, so the cancel methods are empty and IsEnableEffect
 * always returns false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// コイン降らせ系.
public class CoinFallSkill : AbstractSkillController
{
	Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();

	/// <summary>
	/// Half-width, in world units, of the square around the origin where DropRandom scatters coins.
	/// </summary>
	const float Range = 2.5f;

	// スキルを持っているかどうか
	public override bool HasSkill(MonsterSkillInfo skillInfo)
	{
		switch (skillInfo.GetId())
		{
			case 115: return true;	// ギフトボックス.
			case 116: return true;	// 生贄.
			case 198: return true;	// チャンスダイス.
			case 197: return true;	// スキルBOXの生贄.
			case 246: return true;	// 他者の資金を減らして他者のキュア.
			case 245: return true;	// 他者の資金を減らして他者のゴールド.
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
				// Only one skill is dequeued per call; the rest wait for later frames.
				var info = queues.Dequeue();
				switch (info.GetId())
				{
					case 115:	// ギフトボックス.
						DropRandom(info.GetSkillValue());
						break;

					case 116:	// 生贄.
						DropRandom(info.GetSkillValue());
						// 自分のHPを削る
						MonsterTeamInfo my = MissionGlobal.Mission.MyMonsterTeam;
						// Halves current team HP with integer division, so an HP of 7 loses 3.
						my.MinusHP(my.GetHP() / 2);
						break;

					case 198:	// チャンスダイス.
						DropChanceBox(info);
						break;

					case 197:
						DoSkillBoxSacrifice(info);
						break;

					case 245:
						DropCoinUseSaveMoney(DropObjectType.CoinGold, info.GetSkillValue());
						break;

					case 246:
						DropCoinUseSaveMoney(DropObjectType.CoinGreen, info.GetSkillValue());
						break;
				}
			}
			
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

	// ギフトコインを降らせる.
	public static void DropRandom(int num)
	{
		// Each coin starts at height 7 with random x and z inside [-Range, Range]. A num of zero
		// or less drops nothing.
		for (int i = 0; i < num; i++)
		{
			MissionGlobal.Stage.Stage3D.DropObjectPool.DropObject(DropObjectType.CoinSilver,
			                             new Vector3(Random.Range(-Range, Range), 7.0f, Random.Range(-Range, Range)),
			                             true,"CoinFallSkill");
		}
	}

	// スキルBOX生贄.
	void DoSkillBoxSacrifice(MonsterSkillInfo s)
	{
		// スキルBOXが降ってくる.
		for(int i=0;i<2;i++)
		{
			var pool = MissionGlobal.Stage.Stage3D.DropObjectPool;
			pool.DropObject(DropObjectType.SkillBox,pool.GetDropJewelPosition(),true,"SkillBoxSacrifice");
		}
		// 自分のHPを削る
		MonsterTeamInfo my = MissionGlobal.Mission.MyMonsterTeam;
		// The HP cost is the base percentage minus the level-up value for each level above 1. For
		// example, base 50, level-up 5 and level 3 give 0.50 - 0.10 = 0.40 of current HP, and the
		// result never goes below 0.
		float ratio = s.GetBaseSkillValue() * 0.01f;
		ratio -= s.GetLevelupValue() * (s.GetSkillLevel()-1) * 0.01f;
		if (ratio <= 0) ratio = 0;
		my.MinusHP((int)(my.GetHP() * ratio));
		// Leaves at least 1 HP, so the cost alone cannot bring the team to zero.
		if (my.GetHP() <= 0)
			my.SetHP(1);

        // モンスターが吹っ飛んで消える.
		var panel = MissionGlobal.Stage.GUI2D.GetMonsterPanel(s.GetOwner());
		// The eject message is sent only when the owner's panel is found.
		if(panel != null)
		{
			MissionMessageProxy.SendToMonster(MissionMessage.OnEject,null,panel);
		}
	}
	
	// チャンスボックスが降る.
	void DropChanceBox(MonsterSkillInfo s)
	{
		var pool = MissionGlobal.Stage.Stage3D.DropObjectPool;
		var box = pool.DropObject(DropObjectType.ChanceBox,
		                   pool.GetDropBoxPosition(),
		                   false,"ChanceBox") as ChanceBox;
		if (box != null)
		{
			// The box is set to random choice and given the owner's skill level.
			box.Choice = ChanceBox.ChoiceType.Random;
			box.SkillLevel = s.GetSkillLevel();
		}
	}

	// 他者の資金を減らしてコイン獲得.
	void DropCoinUseSaveMoney(DropObjectType coinType,int ratio)
	{
		// The coin count is the ratio percent of the gold counter, rounded up: 45 gold at 10 gives
		// ceil(4.5) = 5 coins. A result of zero or less returns before anything changes.
		var addCoin = Mathf.CeilToInt(MissionGlobal.Mission.Result.GoldCoin * ratio * 0.01f);
		if(addCoin <= 0) return;
		
		// Both enemy gold thief skills are cancelled before the gold is spent.
		MissionGlobal.EnemySkill.ForceCancel(EnemySkillId.GoldThiefHigh);
		MissionGlobal.EnemySkill.ForceCancel(EnemySkillId.GoldThief);

		// 数値決定
		MissionGlobal.Mission.Result.GoldCoin -= addCoin;

		MissionGlobal.Stage.GUI2D.GoldCoinCounter.SetCounterTextWithCountAnimation(MissionGlobal.Mission.Result.GoldCoin);

		// コイン飛んでくる.
		for (int i = 0; i < addCoin; i++)
		{
			var pool = MissionGlobal.Stage.Stage3D.DropObjectPool;
			pool.DropObject(coinType,
			                pool.GetDropUserCoinPosition(),true,"UserCoin");
		}
	}
}
