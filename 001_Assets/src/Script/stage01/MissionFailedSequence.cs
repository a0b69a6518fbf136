/*
 * Plays one failed attack from a player monster panel as a frame-driven state machine.
 * StartSequece shows the flinch effect and enters MoveOneStep. Each UpdateSequece call then
 * advances through these steps: spawn a bullet, wait 1.1 s, pick a target and slide the bullet to
 * a random spot near it over 0.1 s, show a 0 counter, wait 0.3 s, send OnAttackCancel, then end
 * the bullet and reach End. The shared sequence list passed in each frame sets bullet depth,
 * counter placement and the trail check. Validation runs every frame and can end the sequence
 * early.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterFailedSequence : AbstractAttackSequence
{
    private EnemyTeamInfo     enemies;
    private MonsterInfo       attacker;
    private MonsterPanel2D    attackerPanel;
    private MonsterBullet     bullet;
    private EnemyMonsterInfo  enemy;
    private EnemyPanel2D      defenserPanel;
    private EnemyPanel2D      manuallyTarget;
    private int               showCountPanelId;
    private float             tmpTimer;
    private bool              locus;
    private float             dstXOffset;

    /// <summary>
    /// Enemies are taken from the current enemies at construction time. The target is optional;
    /// when it is null, the target is chosen later in SelectTarget.
    /// </summary>
    public MonsterFailedSequence( MonsterPanel2D attackerPanel, EnemyPanel2D target )
    {
        enemies = MissionGlobal.Mission.CurrentEnemies;

        this.attackerPanel  = attackerPanel;
        this.attacker       = attackerPanel.GetMonsterInfo();
        this.manuallyTarget = target;
        locus               = true;
    }

    public override AbstractMonsterPanel2D GetAttackerPanel()
    {
        return attackerPanel;
    }

    public override AbstractMonsterPanel2D GetDefenserPanel()
    {
        return defenserPanel;
    }

    /// <summary>
    /// Must run before UpdateSequece, because it sets the first state and the random landing
    /// offset.
    /// </summary>
    public override void StartSequece()
    {
        //攻撃時の怯みエフェクトを表示
        MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect( attackerPanel.transform.position, EffectObjectType.AttackMyMonster );

        state               = AttackState.MoveOneStep;
        showCountPanelId    = -1;
        MissionGlobal.Controller.OnStartAttackToEnemy(attackerPanel);

        MissionMessageProxy.SendToMonster( MissionMessage.OnAttackStart, null, attackerPanel );
        // The bullet lands between 250 units left and 250 units right of the target's x position.
        dstXOffset          = Random.Range(-250f, 250f);
    }

    /// <summary>
    /// Called once per frame with every active sequence, and this one is expected to be in that
    /// list.
    /// </summary>
    public override void UpdateSequece(List<AbstractAttackSequence> sequence)
    {
        Vector3 pos;

        // The check runs before every state, including End. Once validation fails, the bullet is
        // cleared and the state is forced to End.
        if( !CheckValidation() == true )
        {
            ClearAttacker();
            state   = AttackState.End;
            return;
        }
        switch( state )
        {
        case AttackState.MoveOneStep:
            MissionGlobal.Stage.SE.Play( 1 );
            // Decides whether this bullet shows a trail, based on other recent attacks from the
            // same panel.
            locus   = CheckLocus(sequence);
            EffectScale scale   = AttackLogic.GetEffectScale( attacker, damageRatio );
            bullet  = MissionGlobal.Stage.GUI2D.EffectObjectPool.PutMonsterBulletFailed( attackerPanel.transform.position, attackerPanel, locus, scale );
            // For example, at list index 5 the bullet moves 1.5 toward the camera, and index 100
            // wraps back to 0.
            bullet.transform.position += new Vector3( 0, 0, -0.3f * (sequence.IndexOf(this) % 100) ); // 位置衝突を起こさないように重ね順をまばらにする
            MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, attackerPanel);

            tmpTimer    = 0.0f;
            // The WaitNext case counts waitTimer down by frame time and then switches to the
            // stored next state.
            WaitNextState( 1.1f, AttackState.MoveNearEnemy );
            break;

        case AttackState.MoveNearEnemy :
            // The target is chosen again on every frame of the flight, so without a manual target,
            // a change in lock-on or AI choice mid-flight redirects the bullet.
            SelectTarget(sequence);
            // A failed check has already sent the cancel, cleared the bullet and set End, so there
            // is nothing left to do this frame.
            if( CheckTargetValidation() == false )
            {
                return;
            }

            //防衛対象へ向かって弾を発射する
            float moveTimer     = 0.1f; //防衛対象に到達するまでの時間
            Vector2 start       = attackerPanel.transform.localPosition;
            Vector3 dummy       = bullet.transform.localPosition;
            Vector3 end         = defenserPanel.transform.localPosition;

            // tmpTimer was reset to 0 in MoveOneStep, so it measures time since the flight began.
            tmpTimer            += Time.deltaTime;
            
            // Only x moves, linearly from the attacker toward the target plus the offset, while y
            // and z stay as spawned. With a start x of 0, a target x of 100 and an offset of 50, x
            // is 75 at 0.05 s.
            bullet.transform.localPosition = new Vector3( ( end.x + dstXOffset - start.x ) * ( tmpTimer / moveTimer ) + start.x
                                                        , dummy.y
                                                        , dummy.z);
            // The flight counts as arrived on the first frame after 0.1 s, and later frames do not
            // move the bullet again.
            if( tmpTimer > moveTimer )
            {
                state   = AttackState.ShowDamageCount;
            }
            break;

        case AttackState.ShowDamageCount:
            pos = CalcEnemyDamageCounterPosition( defenserPanel.transform.position, defenserPanel.GetPanelPosition(), sequence );
            // The counter always shows 0, drawn in the font for the attacker's attribute after
            // skills are applied.
            MissionGlobal.Stage.GUI2D.EffectObjectPool.PutCounterEffect( pos, 0, AttackLogic.GetDamageFont( AttackLogic.GetAttributeAfterSkills(attacker), false ), 1.0f, false );
            WaitNextState( 0.3f, AttackState.HidePanel );
            break;

        case AttackState.HidePanel:
            // Sent with the defender panel, unlike the cancels in the validation methods, which
            // pass null.
            MissionMessageProxy.SendToMonster( MissionMessage.OnAttackCancel, defenserPanel, attackerPanel );
            state   = AttackState.Finalize;
            break;

        case AttackState.WaitNext:
            waitTimer   -= Time.deltaTime;
            if( waitTimer < 0.0f )
            {
                state   = next;
            }
            break;

        case AttackState.Finalize : //次フレームになるまで呼び出したくない処理
            ClearAttacker();
            state   = AttackState.End;
            break;

        case AttackState.End:
            //すでに終わってるので何もしない；
            break;
        default:
            break;
        }
    }
    public override int GetTargetId()
    {
        return showCountPanelId;
    }
    /// <summary>
    /// Each reference is checked for null because the defender is unset until a target is picked,
    /// and the bullet is unset before spawning and after it is cleared.
    /// </summary>
    public override void SetPause(bool pause)
    {
        if( attackerPanel != null )
            attackerPanel.PauseAnimation(pause);
        if( defenserPanel != null)
            defenserPanel.PauseAnimation(pause);
        if(bullet != null)
            bullet.SetPause(pause);
    }

    public bool UseLocusEffect()
    {
        return locus;
    }


    //アタックターゲットを設定する
    //アタックターゲットは敵にロックオンがかかれば優先し、なければ敵AIに則って選択する
    private void SelectTarget(List<AbstractAttackSequence> sequence)
    {
        //マニュアル指定がないか
        if( manuallyTarget != null )
        {
            defenserPanel   = manuallyTarget;
        }
        else
        {
            //コンボによるロックオンがあるか
            defenserPanel   = MissionGlobal.Stage.GUI2D.GetLockOnEnemy();
        }
        //どっちもない
        if( defenserPanel != null )
        {
            // A manual or lock-on panel supplies the enemy data directly. Otherwise the enemy is
            // chosen by priority logic and its panel is looked up.
            enemy   = defenserPanel.GetMonsterInfo();
        }
        else
        {
            // This can return null, leaving both enemy and defenserPanel empty;
            // CheckTargetValidation then ends the sequence.
            enemy   = AttackLogic.GetAttackTargetByPriorityLogic(enemies, attacker);

            if( enemy != null )
            {
                defenserPanel   = MissionGlobal.Stage.GUI2D.GetEnemyPanel(enemy);
            }
        }
    }

    private bool CheckTargetValidation()
    {
        // Fails on no enemies, no chosen target, no panel for it, or a target already at 0 HP. On
        // failure it cancels, clears and ends the sequence itself.
        if( enemies == null || enemies.Count() <= 0 || enemy == null || defenserPanel == null || enemy.GetHP() <= 0 )
        {
            MissionMessageProxy.SendToMonster( MissionMessage.OnAttackCancel, null, attackerPanel );
            ClearAttacker();
            state   = AttackState.End;
            return false;
        }
        return true;
    }

    /// <summary>
    /// The attacker, the enemies, and a living or auto-reviving team are all needed for any state
    /// to proceed.
    /// </summary>
    private bool CheckValidation()
    {
        //nullチェックとか
        if( attacker == null || attackerPanel == null )
        {//落ちる可能性あるしね
            return false;
        }
        if( enemies == null || enemies.Count() <= 0 )
        {
            return false;
        }

        //自分のHPが０。生き返りはしない
        if(MissionGlobal.Mission.MyMonsterTeam.GetHP() <= 0 && !MissionGlobal.LeaderSkill.HasAutoRevive())
        {
            MissionMessageProxy.SendToMonster( MissionMessage.OnAttackCancel, null, attackerPanel );
            return false;
        }
        return true;
    }

    private void ClearAttacker()
    {
        // Clearing the reference means later calls, for example from Finalize after a validation
        // failure, do not end the same bullet twice.
        if(bullet)
        {
            bullet.OnEndBullet();
            bullet  = null;
        }

        if( attackerPanel != null )
        {
            MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, attackerPanel);
        }
    }

    //過去の攻撃順分、描画が出来ているか
    //だめなら0.8秒遅延になって見た目に不自然なので
    private bool CheckLocus(List<AbstractAttackSequence> sequence)
    {
        // Only MonsterAttackSequence entries from the same attacker panel count. If one of them
        // shows a trail and began less than 0.8 s ago, as at 0.5 s, this bullet gets no trail.
        for(int i = 0; i < sequence.Count; i ++)
        {
            AbstractAttackSequence abstractSeq  = sequence[i];
            if( abstractSeq == this )//自分は次の遅延を考えない
                continue;

            MonsterAttackSequence seq   = abstractSeq as MonsterAttackSequence;
            if(seq == null)             //他の遅延を考える
                continue;

            if( seq.GetAttackerPanel() != attackerPanel ) //別の攻撃者は考えない
                continue;

            if( seq.UseLocusEffect() && abstractSeq.GetPassageTime() < 0.8f )//もう終わった攻撃はみぎゃー
                return false;
        }
        return true;
    }

    private void DebugLog( AttackLogicResult damage, MonsterInfo attacker, EnemyMonsterInfo defenser )
    {
        string message = string.Format( "ATTACK {0}(AP={1},ATTR={2}) -> {3} : DAMAGE={4}, ADD_POINT={5}, ADD_RATIO={6}, ATTR={7}, CRITICAL={8}({9}%), Combo={10}"
                                  ,attacker.GetMaster().ViewName
                                  ,attacker.AttackPoint
                                  ,attacker.Attribute
                                  ,defenser.GetMaster().ViewName
                                  ,damage.Damage
                                  ,damage.AdditionalPoint
                                  ,damage.AdditionalRatio
                                  ,damage.Attribute
                                  ,damage.IsCritical
                                  ,damage.CriticalPoint
                                  ,damage.Combo);
    }
}
