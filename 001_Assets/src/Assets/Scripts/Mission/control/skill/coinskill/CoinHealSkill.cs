/*
 * Keeps two timed buffs that scale how much a collected coin heals. One covers every coin kind
 * (124) and the other multiplies green coin healing (160 and 161). Each activation is queued, then
 * added on the game loop, where it also shows the build-up effect on all monsters and cancels the
 * enemy CureCoinWeak skill. Frames with nothing queued count both timers down. GetHealRatio turns
 * the top active values into a ratio for one coin type.
 */
using UnityEngine;
using System.Collections.Generic;

// コイン増減系.
public class CoinHealSkill : AbstractSkillController
{
    Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();

	// 全コインを回復.
    SkillTimeChecker timeHealAll = new SkillTimeChecker();

    // 緑コインを回復量増加.
    SkillTimeChecker timeHealRatio = new SkillTimeChecker();

    // スキルを持っているかどうか
    public override bool HasSkill(MonsterSkillInfo skillInfo)
    {
        switch (skillInfo.GetId())
        {
            case 124: return true;	// キュアUP.
            case 160: return true;	// キュアUP(全体)
            case 161: return true;	// キュアUP(クエスト専用)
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
        lock (queues)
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
					var id = info.GetId();
					if(id == 124) timeHealAll.Add(info);
                    if(id == 160 || id == 161) timeHealRatio.Add(info);
                    // Both follow-up calls run for every activation, whichever timer it joined.
                    PutBuildUpEffect2MonsterAll();
                    MissionGlobal.EnemySkill.ForceCancel(EnemySkillId.CureCoinWeak);
                }
            }
        }
        else
        {
			timeHealAll.MinusTimeAndClear(Time.deltaTime, true);
		    timeHealRatio.MinusTimeAndClear(Time.deltaTime, true);
        }
    }

    public float GetHealRatio(DropObjectType type)
    {
	    // Coin types not listed below heal nothing and return 0.
	    var ratio = 0.0f;
        switch (type)
        {
	        case DropObjectType.CoinGold:
	        case DropObjectType.CoinSilver:
	        case DropObjectType.CoinSilverBig:
	        case DropObjectType.CoinSilverSmall:
	        case DropObjectType.CoinSilverGiga:
		    case DropObjectType.CoinPurple:
		    case DropObjectType.CoinPvp:
			    // Non-green coins use only the all-coins buff: a value of 20 gives 0.2, and no
			    // active buff gives 0.
			    ratio = timeHealAll.GetTopEnableSkillValue(true) * 0.01f;
			    break;

            case DropObjectType.CoinGreen:
		        // While the enemy CureCoinWeak skill is active, its fixed weak ratio replaces the
		        // whole calculation and both buffs are ignored.
		        if (MissionGlobal.EnemySkill.HasEnableSkill(EnemySkillId.CureCoinWeak))
			        ratio = EnemySkillCureCoinWeak.RatioWeak;
		        else
		        {
		            // Green coins start at 1, add the all-coins buff, then multiply by the green
		            // buff. All-coins 20 and green 50 give (1 + 0.2) × 1.5 = 1.8.
		            ratio = 1.0f;
		            ratio += timeHealAll.GetTopEnableSkillValue(true) * 0.01f;
		            ratio *= timeHealRatio.GetTopEnableSkillValue(true) * 0.01f + 1f;
		        }
                break;
        }
        return ratio;
    }

    // スキルを強制解除.
    public override void ForceCancel()
    {
		timeHealAll.ClearAndSetAllZeroTime();
		timeHealRatio.ClearAndSetAllZeroTime();
    }

    // モンスターのスキルを強制解除.
    public override void ForceCancelByOwner(MonsterInfo mi)
    {
        timeHealAll.AllCancelByOwner(mi);
        timeHealRatio.AllCancelByOwner(mi);
    }

    // スキル持続中かどうか
    public override bool IsEnableEffect(MonsterInfo mi)
    {
        // 持続中の効果の場合、trueを返します
		if (timeHealAll.Count > 0) return true;
		// Either timer holding any entry counts as active for every monster.
		if (timeHealRatio.Count > 0) return true;
        return false;
    }
}
