/*
 * Runs one poison tick on the player team as a frame-driven state machine. In order it shows the
 * poison flash, waits 0.3 s, plays a damage effect and shakes every monster panel, waits 0.2 s,
 * shows a magenta counter of the point value, waits 0.8 s, subtracts the points from team HP, and
 * then ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterPoisonSequence : AbstractAttackSequence
{
    private int                 point;
    private int                 showCountPanelId;
    MonsterPanel2D      attackerPanel; 

    /// <summary>
    /// The attacker panel is optional. When it is given, it ties the tick to that monster staying
    /// poisoned and sets where the counter appears.
    /// </summary>
    public MonsterPoisonSequence( int point, MonsterPanel2D attackerPanel)
    {
        this.point          = point;
        this.attackerPanel  = attackerPanel;
        showCountPanelId    = -1;

    }

    /// <summary>
    /// This returns null even when a panel was passed in, so callers see no attacker for this
    /// sequence.
    /// </summary>
    public override AbstractMonsterPanel2D GetAttackerPanel()
    {
        return null;
    }

    public override AbstractMonsterPanel2D GetDefenserPanel()
    {
        return null;
    }

    public override void StartSequece()
    {
        state = AttackState.FlushEnemy;
    }

    public override void UpdateSequece(List<AbstractAttackSequence> sequence)
    {
        Vector3 pos;

        // This runs every frame. If a given panel leaves the Poison state before MinusDamage, the
        // sequence jumps to End and no HP is taken. With a null panel, the check always passes.
        if( !CheckValidation() == true )
        {
            state   = AttackState.End;
            return;
        }

        switch( state )
        {
        case AttackState.FlushEnemy:
            MissionGlobal.Stage.GUI2D.EffectObjectPool.PutMyMonsterPoisonEffect();
            MissionGlobal.Stage.SE.Play( 26 );
            WaitNextState( 0.3f, AttackState.VibeEnemy );
            break;

        case AttackState.VibeEnemy:
            MissionGlobal.Stage.GUI2D.EffectObjectPool.PutMyMonsterDamageEffect();
            //全員に震動
            List<MonsterPanel2D> monsters   = MissionGlobal.Stage.GUI2D.MonsterPanels;
            for( int i=0 ; i<monsters.Count ; i++ )
            {
                monsters[i].GetAnimationIconState().StartAnimation( AnimationObject.MonsterDamageVibe );
            }
            WaitNextState( 0.2f, AttackState.ShowDamageCount );
            break;

        case AttackState.ShowDamageCount:
            pos             = Vector3.zero;
            // Without a panel, the counter appears over the third monster panel, so the list needs
            // at least three entries.
            if( attackerPanel != null )
                pos         = attackerPanel.transform.position;
            else
                pos         = MissionGlobal.Stage.GUI2D.MonsterPanels[2].transform.position;
            MissionGlobal.Stage.GUI2D.EffectObjectPool.PutJumpCounterEffect( pos, point, Color.magenta, false );
            WaitNextState( 0.8f, AttackState.MinusDamage );
            break;

        case AttackState.MinusDamage:
            // This is the only step that changes HP, once per sequence, by exactly the point value
            // given to the constructor.
            MissionGlobal.Mission.MyMonsterTeam.MinusHP( point );
            MissionMessageProxy.SendToMonsters( MissionMessage.OnPoisonDamaged, null );
            state   = AttackState.Finalize;
            break;

        case AttackState.WaitNext:
            waitTimer   -= Time.deltaTime;
            if( waitTimer < 0.0f )
            {
                state   = next;
            }
            break;

        case AttackState.Finalize:
            state   = AttackState.End;
            break;

        case AttackState.End:
            break;
        default:
            break;
        }
    }
    public override int GetTargetId()
    {
        return showCountPanelId;
    }
    public override void SetPause(bool pause)
    {
    }

    private bool CheckValidation()
    {
        if(attackerPanel != null && !attackerPanel.StateMachine.IsStateEnable(MonsterStateIds.Poison))
        {
            return false;
        }
        return true;
    }
}
