/*
 * Keeps timed buffs that change how many coins are gained or where they go. These are a count
 * multiplier, two kinds of coin sharing, taking coins from another panel, and doubled green or
 * gold gains for one monster or the whole team. StartSkill queues each skill. On the game loop it
 * is either merged per owner with MergeSkill or added team-wide with AddSkillAndEffectAll, and in
 * frames with nothing queued the timers count down. Other code reads the results through
 * GetCoinShareNum, IsCoinShareNeighborEnabled, CheckCoinGetFromOtherMonster and
 * AdditionalCoinProceedCount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// コイン獲得補助系.
public class CoinGetSkill : AbstractSkillController
{
	Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
	
	// 枚数2倍のスキルを持ってるか.
	SkillTimeChecker timeDoubleCount = new SkillTimeChecker();
	
	// コインをシェア.
	SkillTimeChecker timeCoinShare = new SkillTimeChecker();
	
	// コインを隣接パネルにシェア.
	SkillTimeChecker timeCoinShareNeighbor = new SkillTimeChecker();

	// 隣接パネルからコインを取得.
	SkillTimeChecker timeCoinGetFromOther = new SkillTimeChecker();

	// キュア獲得枚数アップ.
	SkillTimeChecker timeCureDouble = new SkillTimeChecker();

	// 全モンスターのキュア獲得枚数アップ.
	SkillTimeChecker timeAllCureDouble = new SkillTimeChecker();

	// ゴールド獲得枚数アップ.
	SkillTimeChecker timeGoldDouble = new SkillTimeChecker();

	// 全モンスターのゴールド獲得枚数アップ.
	SkillTimeChecker timeAllGoldDouble = new SkillTimeChecker();
	
	// スキルを持っているかどうか
	public override bool HasSkill(MonsterSkillInfo skillInfo)
	{
		switch (skillInfo.GetId())
		{
			case 170: return true;	// コイン多めスキル.
			case 169: return true;	// コインをシェア.
			case 1001: return true;	// コインをシェア(既存クエスト用)
			case 189: return true;	// コインを隣接パネルにシェア.
			case 1010: return true;	// コインを隣接パネルにシェア(既存クエスト用).
			case 209: return true;	// 他者のパネルから当人の所持数を無視してコイン取得.
			case 218: return true;	// 獲得枚数2倍キュア.
			case 219: return true;	// 全体獲得枚数2倍キュア.
			case 220: return true;	// 獲得枚数2倍ゴールド.
			case 221: return true;	// 全体獲得枚数2倍ゴールド.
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
					int id = info.GetId();
					// These are separate ifs, not else-ifs, but each id matches at most one of
					// them.
					if (id == 170) {AddSkillAndEffectAll(info, timeDoubleCount);}
				    if (id == 169 || id == 1001) {MergeSkill(info, timeCoinShare);}
				    if (id == 189 || id == 1010) {MergeSkill(info, timeCoinShareNeighbor);}
				    if (id == 209) {MergeSkill(info, timeCoinGetFromOther);}
					if (id == 218) {MergeSkill(info, timeCureDouble);}
				    if (id == 219) {AddSkillAndEffectAll(info, timeAllCureDouble);}
				    if (id == 220) {MergeSkill(info, timeGoldDouble);}
				    if (id == 221) {AddSkillAndEffectAll(info, timeAllGoldDouble);}
				}
			}
		}
		else
		{
			timeDoubleCount.MinusTimeAndClear(Time.deltaTime);
			timeCoinShare.MinusTimeParallelAndClear(Time.deltaTime);
			timeCoinShareNeighbor.MinusTimeParallelAndClear(Time.deltaTime);
			timeCoinGetFromOther.MinusTimeAndClear(Time.deltaTime, true);
			// While a team-wide cure double is active, the single-monster cure timer is not
			// counted down, so its time is kept for later. The gold pair below works the same way.
			if (timeAllCureDouble.Count > 0) {timeAllCureDouble.MinusTimeAndClear(Time.deltaTime);}
			else {timeCureDouble.MinusTimeParallelAndClear(Time.deltaTime);}
			if (timeAllGoldDouble.Count > 0) {timeAllGoldDouble.MinusTimeAndClear(Time.deltaTime);}
			else {timeGoldDouble.MinusTimeParallelAndClear(Time.deltaTime);}
		}
	}

	// スキルを強制解除.
	public override void ForceCancel()
	{
		timeDoubleCount.ClearAndSetAllZeroTime();
		timeCoinShare.ClearAndSetAllZeroTime();
		timeCoinShareNeighbor.ClearAndSetAllZeroTime();
		timeCoinGetFromOther.ClearAndSetAllZeroTime();
		timeCureDouble.ClearAndSetAllZeroTime();
		timeAllCureDouble.ClearAndSetAllZeroTime();
		timeGoldDouble.ClearAndSetAllZeroTime();
		timeAllGoldDouble.ClearAndSetAllZeroTime();
	}

	// モンスターのスキルを強制解除.
	public override void ForceCancelByOwner(MonsterInfo mi)
	{
		timeDoubleCount.AllCancelByOwner(mi);
		timeCoinShare.AllCancelByOwner(mi);
		timeCoinShareNeighbor.AllCancelByOwner(mi);
		timeCoinGetFromOther.AllCancelByOwner(mi);
		timeCureDouble.AllCancelByOwner(mi);
		timeAllCureDouble.AllCancelByOwner(mi);
		timeGoldDouble.AllCancelByOwner(mi);
		timeAllGoldDouble.AllCancelByOwner(mi);
	}

	// スキル持続中かどうか
	public override bool IsEnableEffect(MonsterInfo mi)
	{
		// 持続中の効果の場合、trueを返します
		if (timeDoubleCount.Count > 0) return true;
		if (timeCoinShare.ContainOwner(mi)) return true;
		if (timeCoinShareNeighbor.ContainOwner(mi)) return true;
		if (timeCoinGetFromOther.ContainOwner(mi)) return true;
		if (timeCureDouble.ContainOwner(mi)) return true;
		if (timeAllCureDouble.Count > 0) return true;
		if (timeGoldDouble.ContainOwner(mi)) return true;
		if (timeAllGoldDouble.Count > 0) return true;
		return false;
	}

	// コインをおすそ分けする枚数を算出.
	public int GetCoinShareNum(MonsterInfo mi)
	{
		// 枚数
		int num = 0;

		// コインをシェアする枚数
		{
			// 最強
			var s = timeCoinShare.GetTopEnableSkill(mi,true);
			if (s != null) num += s.GetSkillValue();
		}
		return num;
	}

	public bool IsCoinShareNeighborEnabled(MonsterInfo mi)
	{
		return timeCoinShareNeighbor.ContainOwner(mi);
	}
	
	public MonsterInfo CheckCoinGetFromOtherMonster()
	{
		// Returns null at once when nothing is registered. Otherwise it returns the owner of the
		// top entry.
		if (timeCoinGetFromOther.Count == 0) return null;
		var skill = timeCoinGetFromOther.GetTopEnableSkill(true);
		if (skill != null)
			return skill.GetOwner();
		return null;
	}
	
	public int AdditionalCoinProceedCount(DropObjectType drop, MonsterInfo mi)
	{
		int count = 0;
		// A multiplier value of 3 adds 2 extra, and a value of 1 or less adds nothing. A doubler
		// then adds 1 for green or gold coins, with the team-wide one checked first. For example,
		// multiplier 2 on a green coin with a cure double gives 2.
		int countX = timeDoubleCount.GetTopEnableSkillValue();
		if (countX > 1)
			count += countX - 1;
		switch (drop)
		{
		case DropObjectType.CoinGreen:
			if (timeAllCureDouble.Count > 0) count += 1;
			else if (timeCureDouble.GetTopEnableSkill(mi, true) != null) count += 1;
			break;
		case DropObjectType.CoinGold:
			if (timeAllGoldDouble.Count > 0) count += 1;
			else if (timeGoldDouble.GetTopEnableSkill(mi, true) != null) count += 1;
			break;
		}
		return count;
	}

	void MergeSkill(MonsterSkillInfo s,SkillTimeChecker time)
	{
		// MergeTime returns either the given skill or an existing entry. When it is a different
		// entry, that entry is registered as active for the new skill's owner, and the owner then
		// gets the build-up effect.
		var old = time.MergeTime(s);
		if(old != s)
		{
			AddActiveSkill(old,s.GetOwner());
		}
		PutBuildUpEffect2Monster(s.GetOwner());
	}

	void AddSkillAndEffectAll(MonsterSkillInfo s, SkillTimeChecker time)
	{
		// Team-wide skills are added without merging, and the effect is shown on all monsters.
		time.Add(s);
		PutBuildUpEffect2MonsterAll();
	}
}
