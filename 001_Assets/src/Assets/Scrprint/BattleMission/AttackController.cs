/*
 * Queues attack requests and runs the attack sequences that play them out. The static entry points
 * decide what a monster or enemy panel does: a normal, sweep or relay attack, a confused or failed
 * one, a double attack, or other enemies joining in. Each decision becomes a ProcAttack record
 * sent through MissionGlobal.Attack.StartAttack. Each unpaused UpdateSequece first releases
 * requests held by the attack-turn skill. It then starts a sequence for every queued request whose
 * attacker has no sequence younger than DelayTime, and advances every sequence. The sequence list
 * is emptied once none is still playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackController
{
    public AttackController()
    {

    }

    public bool AlwaysGreenCoin
    {
        get
        {
            // Green coins are always on if a skill requests it or the flag is set. Setting false
            // cannot turn off the skill's effect.
            return MissionGlobal.Skill.EnemyCoin.isAlwaysGreenCoin() || allgreen;
        }
        set
        {
            allgreen = value;
        }
    }

    public bool AlwaysGoldCoin
    {
        get
        {
            return allgold;
        }
        set
        {
            allgold = value;
        }
    }

    public bool DisableSkillBox
    {
        get;
        set;
    }

    // モンスター迎撃
    public static void ProcAttackMonster(MonsterPanel2D panel)
    {
        // A sweep starts one attack per enemy panel, each with that panel as an explicit target.
        // Otherwise a single attack starts with no target given.
        if (MissionGlobal.Skill.Sweep.CheckSweepAttack(panel.GetMonsterInfo()))
        {
            List<EnemyPanel2D> list = MissionGlobal.Stage.GUI2D.EnemyPanels;
            for (int i = 0; i < list.Count; i++)
            {
                _callStartAttackMonster(panel, list[i]);
            }
        }
        else
        {
            _callStartAttackMonster(panel, null);
        }

        // A non-negative relay attribute makes every other monster whose effective attribute
        // matches attack as well. Each relayed attack goes through the same confusion, failure and
        // double checks. Relays do not chain, because _callStartAttackMonster never reaches the
        // relay code.
        int attr = MissionGlobal.Skill.AttackRelay.GetAttackRelayAttribute(panel);
        if (attr >= 0)
        {
            List<MonsterPanel2D> monsters = MissionGlobal.Stage.GUI2D.MonsterPanels;
            for (int i = 0; i < monsters.Count; i++) {
                MonsterPanel2D checkPanel = monsters[i];
                if (checkPanel != panel && AttackLogic.GetAttributeAfterSkills(checkPanel.GetMonsterInfo()) == attr) {
                    _callStartAttackMonster(checkPanel, null);
                }
            }
        }
    }

    private static void _callStartAttackMonster(MonsterPanel2D panel, EnemyPanel2D manuallyTarget)
    {
        ProcAttack.ProcType type = ProcAttack.ProcType.MonsterToEnemy;
        float ratio = 1.0f;

        // 撤退予約を行っているモンスターは攻撃しない
        if (panel.IsOutGame())
        {
            return;
        }

        // 一定確率で混乱迎撃(同士討ち)
        if (Random.Range(0, 100) < panel.ConfusionRatio)
        {
            // The roll is 0–99, so ConfusionRatio is a percentage. A confused attack skips the
            // risky-attack check and keeps a ratio of 1.
            type = ProcAttack.ProcType.MonsterConfusion;
        }
        else
        {
            // 迎撃失敗チェック
            float checkratio = MissionGlobal.Skill.AttackParamRatio.GetRiskyAttackRatio(panel.GetMonsterInfo());
            // A risky ratio of exactly 0 turns the hit into a failed attack. Any other value
            // becomes the damage ratio.
            if (checkratio == 0.0f)
            {
                type = ProcAttack.ProcType.MonsterFailed;
            }
            else
            {
                ratio = checkratio;
            }
        }

        // The request's ratio also includes the controller's global additional ratio. The sequence
        // receives it through SetDamageRatio.
        MissionGlobal.Attack.StartAttack(new ProcAttack(type, panel, ratio * MissionGlobal.Controller.AdditionalAttackRatio(), manuallyTarget));

        // ダブルアタックチェック
        float doubleRatio = MissionGlobal.Skill.DoubleAttack.GetDoubleAttackDamageRatio(panel.GetMonsterInfo());
        // A second request of the same type and target is queued with the ratio scaled by
        // doubleRatio. Because both requests share an attacker, the second waits in the queue
        // until the first sequence is DelayTime old.
        if (doubleRatio > 0.0f)
        {
            MissionGlobal.Attack.StartAttack(new ProcAttack(type, panel, ratio * doubleRatio * MissionGlobal.Controller.AdditionalAttackRatio(), manuallyTarget));
            string info = string.Format("DOUBLE ATTACK {0}: RATIO={1}", panel.GetMonsterInfo().GetMaster().ViewName, doubleRatio);
        }
    }

    // エネミー迎撃
    public static void ProcAttackEnemy(EnemyPanel2D panel)
    {
        bool isForceConfusion = MissionGlobal.Skill.State.IsConfusion();
        bool isConfusion = false;
        // Forced confusion from the skill state only affects a locked-on enemy. Other enemies roll
        // their own ConfusionRatio as a percentage.
        if (isForceConfusion && panel.IsLockOn())
        {
            isConfusion = true;
        }
        // 一定確率で混乱攻撃
        else if (Random.Range(0, 100) < panel.ConfusionRatio)
        {
            isConfusion = true;
        }

        if (isConfusion)
        {
            // A confused enemy is both attacker and defender, with its own attack point as the
            // damage.
            ProcAttack proc = new ProcAttack();
            proc.Type = ProcAttack.ProcType.EnemyConfusion;
            proc.Attacker = panel;
            proc.Defenser = panel;
            proc.DamagePoint = panel.GetMonsterInfo().AttackPoint;
            MissionGlobal.Attack.StartAttack(proc);
        }
        else
        {
            MissionGlobal.Attack.StartAttack(new ProcAttack(ProcAttack.ProcType.EnemyToMonsters, panel, 1.0f, null));
        }

        // Runs after either branch, so enemies with skill 130 join in whether or not this enemy
        // was confused.
        _ProcEnemyAllForOne(panel);
    }

    private static void _ProcEnemyAllForOne(EnemyPanel2D parent)
    {
        List<EnemyPanel2D> enemies = MissionGlobal.Stage.GUI2D.EnemyPanels;
        for (int i = 0; i < enemies.Count; i++) {
            EnemyPanel2D panel = enemies[i];
            if (panel == parent) {
                continue;
            }
            if (panel.IsOutGame()) {
                continue;
            }
            // Each other in-game enemy holding skill 130 queues its own team attack with a ratio
            // of 1. NotUseAttackTurn is set and passed on to EnemyAttackSequence.
            if (MissionGlobal.EnemySkill.HasEnableSkill(130, panel)) {
                ProcAttack proc = new ProcAttack();
                proc.Type = ProcAttack.ProcType.EnemyToMonsters;
                proc.Attacker = panel;
                proc.NotUseAttackTurn = true;
                MissionGlobal.Attack.StartAttack(proc);
            }
        }
    }

    // ATTACK開始
    public void StartAttack(ProcAttack proc)
    {
        // Requests are only enqueued here. Nothing starts until the next UpdateSequece.
        lock (queue)
        {
            queue.Enqueue(proc);
        }
    }

    // Update
    public void UpdateSequece()
    {
        // Returning early also freezes the NoDamageTime countdown while paused.
        if(pauseFlg)
        {
            return;
        }

        if (NoDamageTime > 0.0f)
        {
            // This can go slightly negative; AttackLogic only tests whether it is above 0.
            NoDamageTime -= Time.deltaTime;
        }

        lock (sequence)
        {
            lock (queue)
            {
                // The wait queue is processed first, so requests it releases can start in this
                // same update.
                _UpdateSequeceCheckWaitQueue();

                _UpdateSequeceCheckRegistQueue();
            }

            for (int i = 0; i < sequence.Count; i++)
            {
                // Each sequence is given the shared list and runs while it is locked.
                sequence[i].UpdateSequece(sequence);
            }

            bool isClear = true;
            for (int i = 0; i < sequence.Count; i++)
            {
                if (sequence[i].IsPlay())
                {
                    isClear = false;
                    break;
                }
            }

            // Sequences stay in the list after finishing, still counting for IsAttackSequence and
            // SequenceCount, until every one has stopped playing.
            if (isClear)
            {
                sequence.Clear();
            }
        }
    }

    public void ForceCancel()
    {
        // Pending requests are dropped. Running sequences are only flagged, so they stay in the
        // list until they stop playing.
        lock (queue)
        {
            queue.Clear();
            queueWait.Clear();
        }

        lock (sequence)
        {
            for (int i = 0; i < sequence.Count; i++)
            {
                sequence[i].ForceCancel = true;
            }
        }
    }


    // 遅れテ発動
    const float DelayTime = 0.3f;

    // 攻撃キュー
    private Queue<ProcAttack> queue = new Queue<ProcAttack>();
    /// <summary>
    /// Drains the queue once. Requests held by the attack-turn skill move to the wait queue.
    /// Requests whose attacker has a sequence younger than 0.3 seconds are parked in queueTmp and
    /// put back in order to retry next update, which keeps this loop from spinning on them. All
    /// other requests start now.
    /// </summary>
    private void _UpdateSequeceCheckRegistQueue()
    {
        queueTmp.Clear();
        while (queue.Count > 0)
        {
            ProcAttack p = queue.Dequeue();

            if (_IsAttackWaitBySkill(p))
            {
                queueWait.Enqueue(p);
                continue;
            }

            // 誰かが攻撃しているか
            bool hit = false;
            for (int i = 0; i < sequence.Count; i++)
            {
                if (sequence[i].GetAttackerPanel() == p.Attacker && sequence[i].GetPassageTime() < DelayTime)
                {
                    hit = true;
                    break;
                }
            }

            if (hit)
            {
                queueTmp.Enqueue(p);
            }
            else
            {
                _startAttack(p);
            }
        }

        while (queueTmp.Count > 0)
        {
            queue.Enqueue(queueTmp.Dequeue());
        }
    }

    // IDLE待機キュー
    private Queue<ProcAttack> queueWait = new Queue<ProcAttack>();
    /// <summary>
    /// Runs only while the mission is enabled and a round is playing. Requests no longer held are
    /// appended to the main queue, and held ones keep their order through queueTmp.
    /// </summary>
    private void _UpdateSequeceCheckWaitQueue()
    {
        if(!MissionGlobal.IsEnable)
        {
            return;
        }

        if (!MissionGlobal.Controller.IsRoundPlaying())
        {
            return;
        }

        queueTmp.Clear();
        while (queueWait.Count > 0)
        {
            ProcAttack p = queueWait.Dequeue();
            if (_IsAttackWaitBySkill(p))
            {
                queueTmp.Enqueue(p);
                continue;
            }
            queue.Enqueue(p);
        }
        while (queueTmp.Count > 0)
        {
            queueWait.Enqueue(queueTmp.Dequeue());
        }
    }

    private bool _IsAttackWaitBySkill(ProcAttack p)
    {
        // モンスター攻撃以外は待機しない
        if (p.Type != ProcAttack.ProcType.MonsterToEnemy && p.Type != ProcAttack.ProcType.MonsterConfusion && p.Type != ProcAttack.ProcType.MonsterFailed)
        {
            return false;
        }

        MonsterPanel2D mp = p.Attacker as MonsterPanel2D;
        if (mp == null)
        {
            return false;
        }

        // 攻撃ターン
        if (MissionGlobal.Skill.AttackTurn.IsAttackWait(mp.GetMonsterInfo()))
        {
            return true;
        }

        return false;
    }


    // ポーズ
    public bool pauseFlg = false;
    public void SetPause(bool pause)
    {
        // The pause flag stops the update loop, and each running sequence is paused or resumed as
        // well.
        pauseFlg = pause;

        lock (sequence)
        {
            for (int i = 0; i < sequence.Count; i++)
            {
                sequence[i].SetPause(pause);
            }
        }
    }

    // シーケンス情報
    private List<AbstractAttackSequence> sequence = new List<AbstractAttackSequence>();
    public int SequenceCount
    {
        get
        {
            return sequence.Count;
        }
    }

    public void ClearAllSequence()
    {
        lock (sequence)
        {
            lock (queue)
            {
                // Sequences are dropped without being flagged to cancel, unlike ForceCancel.
                sequence.Clear();
                queue.Clear();
                queueWait.Clear();
            }
        }
    }

    // 指定したモンスターが攻撃中かどうか
    public bool IsAttackSequence(AbstractMonsterPanel2D attacker)
    {
        lock (sequence)
        {
            for (int i = 0; i < sequence.Count; i++)
            {
                // Finished sequences still count until the list is cleared.
                if (sequence[i].GetAttackerPanel() == attacker)
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Maps each request type to its sequence class, reading only the fields that type needs. An
    /// unmatched type leaves seq null, so the request is dropped.
    /// </summary>
    private void _startAttack(ProcAttack proc)
    {
        AbstractAttackSequence seq = null;
        switch (proc.Type)
        {
            case ProcAttack.ProcType.MonsterToEnemy:
                seq = new MonsterAttackSequence(proc.Attacker as MonsterPanel2D, proc.Defenser as EnemyPanel2D);
                break;
            case ProcAttack.ProcType.EnemyToMonsters:
                seq = new EnemyAttackSequence(proc.Attacker as EnemyPanel2D, proc.NotUseAttackTurn);
                break;
            case ProcAttack.ProcType.MonsterConfusion:
                seq = new MonsterConfusionSequence(proc.Attacker as MonsterPanel2D);
                break;
            case ProcAttack.ProcType.EnemyBomb:
                seq = new EnemyBombSequence(proc.DamagePoint, proc.HalfDeth, proc.DamageAttribute);
                break;
            case ProcAttack.ProcType.EnemySuicide:
                seq = new EnemySuicideSequence(proc.DamagePoint, proc.Defenser as EnemyPanel2D);
                break;
            case ProcAttack.ProcType.EnemyEscape:
                seq = new EnemyEscapeSequence(proc.Defenser as EnemyPanel2D);
                break;
            case ProcAttack.ProcType.EnemyConfusion:
                seq = new EnemyConfusionSequence(proc.DamagePoint, proc.Attacker as EnemyPanel2D);
                break;
            case ProcAttack.ProcType.EnemyPoison:
                seq = new EnemyPoisonSequence(proc.DamagePoint, proc.Attacker as EnemyPanel2D);
                break;
            case ProcAttack.ProcType.MonsterBomb:
                seq = new MonsterBombSequence(proc.DamagePoint, proc.Attacker as MonsterPanel2D , proc.HalfDeth);
                break;
            case ProcAttack.ProcType.MonsterPoison:
                seq = new MonsterPoisonSequence(proc.DamagePoint, proc.Attacker as MonsterPanel2D);
                break;
            case ProcAttack.ProcType.MonsterFailed:
                seq = new MonsterFailedSequence(proc.Attacker as MonsterPanel2D, proc.Defenser as EnemyPanel2D);
                break;
        }

        if (seq != null)
        {
            // The start time is set before the sequence joins the list, so the DelayTime check
            // measures its age from this update.
            seq.SetStartTime();
            seq.SetDamageRatio(proc.DamageRatio);
            seq.StartSequece();
            sequence.Add(seq);
        }
    }

    private bool allgreen = false;
    private bool allgold = false;
    public bool DisableBounusCoin = false;

    // エネミーの最大体力
    public float EnemyHPLimiter;

    // ダメージ無効時間
    public float NoDamageTime = 0.0f;

    /// <summary>
    /// Scratch queue shared by both queue passes. Each pass clears it first and empties it before
    /// returning.
    /// </summary>
    private Queue<ProcAttack> queueTmp = new Queue<ProcAttack>();
}


// プロセス定義
public class ProcAttack
{
    // プロセスタイプ
    public enum ProcType
    {
        // 収集時の攻撃プロセス
        MonsterToEnemy,     // モンスター攻撃プロセス
        EnemyToMonsters,    // エネミー攻撃プロセス
        MonsterConfusion,   // モンスター混乱攻撃プロセス
        // エネミーアクション
        EnemyBomb,			// エネミー自爆処理
        EnemySuicide,		// エネミー巻き添えダメージ
        EnemyEscape,		// エネミー逃亡
        EnemyConfusion,		// エネミー自滅
        EnemyPoison,		// エネミー毒ダメージ
        MonsterBomb,        // モンスター自爆
        MonsterPoison,      // モンスター毒
        // その他攻撃プロセス
        MonsterFailed       // モンスター攻撃ミス
    }

    // 情報
    public ProcType Type;
    public AbstractMonsterPanel2D Attacker;
    public AbstractMonsterPanel2D Defenser;
    public int DamagePoint;
    public int DamageAttribute;

    public bool NotUseAttackTurn;
    public bool HalfDeth;

    /// <summary>
    /// Requests built with the parameterless constructor, such as enemy confusion and all-for-one
    /// attacks, keep this ratio of 1.
    /// </summary>
    public float DamageRatio = 1.0f;
    public ProcAttack()
    {
    }

    /// <summary>
    /// The target may be null, in which case the sequence gets no explicit defender.
    /// </summary>
    public ProcAttack(ProcType type, AbstractMonsterPanel2D panel, float ratio, AbstractMonsterPanel2D target)
    {
        Type = type;
        Attacker = panel;
        DamageRatio = ratio;

        Defenser = target;
    }
}
