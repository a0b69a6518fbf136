/*
 * Tracks timed skills 107, 108 and 1005, which set how many coins are fired at once. StartSkill
 * queues each activation, and it is added to one timer on the game loop; frames with nothing
 * queued count the timer down. GetCoinNum reports the top active value. The cancel methods clear
 * all entries or one owner's entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// コインショット系.
public class CoinShotSkill : AbstractSkillController
{
    Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();

	// 一回に発射するコイン数.
    SkillTimeChecker timeShot = new SkillTimeChecker();

    // スキルを持っているかどうか
    public override bool HasSkill(MonsterSkillInfo skillInfo)
    {
        switch (skillInfo.GetId())
        {
	        case 107:	// コインショットV
            case 1005:	// コインショットV(クエスト用)
            case 108:	// コインショットXV
                return true;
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
					int id = info.GetId();
                    if (id == 107 || id == 108 || id == 1005)
                    {
                        timeShot.Add(info);
                    }
                }
            }
        }
        else
        {
			timeShot.MinusTimeAndClear(Time.deltaTime, true);
        }
    }

    public int GetCoinNum()
    {
        var num = timeShot.GetTopEnableSkillValue(true);
        // A top value of 0 or less, as when no skill is active, falls back to one coin.
        if (num > 0) return num;
        return 1;
    }

    // スキルを強制解除.
    public override void ForceCancel()
    {
        timeShot.ClearAndSetAllZeroTime();
    }

    // モンスターのスキルを強制解除.
    public override void ForceCancelByOwner(MonsterInfo mi)
    {
        timeShot.AllCancelByOwner(mi);
    }

    // スキル持続中かどうか
    public override bool IsEnableEffect(MonsterInfo mi)
    {
        // 持続中の効果の場合、trueを返します
        if (timeShot.ContainOwner(mi)) return true;
        return false;
    }
}
