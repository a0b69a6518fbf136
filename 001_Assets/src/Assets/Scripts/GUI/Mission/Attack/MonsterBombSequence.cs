/*
 * Plays a bomb going off on a player monster panel and the damage it does to the player team.
 * StartSequece jumps straight to FlushEnemy, and the chain then runs VibeEnemy, ShowDamageCount,
 * MinusDamage and Finalize, with delays counted down in WaitNext. In normal mode the fixed point
 * is shown and then subtracted in MinusDamage. In halfDeath mode, half of the current HP is
 * subtracted at ShowDamageCount, and HP is not left below 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterBombSequence : AbstractAttackSequence {
    private int point;
    private int showCountPanelId = 0;
    private MonsterPanel2D attackerPanel;
    private bool halfDeath;
    /// <summary>
    /// Amount shown on the counter and, in normal mode, subtracted in MinusDamage.
    /// </summary>
    private int damage;

    public MonsterBombSequence(int point, MonsterPanel2D attackerPanel, bool halfDeath) {
        this.point = point;
        this.attackerPanel = attackerPanel;
        showCountPanelId = -1;
        this.halfDeath = halfDeath;
    }

    /// <summary>
    /// Returns null even though a panel is held, so MonsterAttackSequence's duplicate-effect scan
    /// skips this sequence.
    /// </summary>
    public override AbstractMonsterPanel2D GetAttackerPanel() {
        return null;
    }

    public override AbstractMonsterPanel2D GetDefenserPanel() {
        return null;
    }

    /// <summary>
    /// No start effect or messages here; the first update already plays the explosion.
    /// </summary>
    public override void StartSequece() {
        state = AttackState.FlushEnemy;
    }

    public override void UpdateSequece(List<AbstractAttackSequence> sequence) {
        // check validation
        if (CheckValidation() == false) {
            state = AttackState.End;
            return;
        }

        switch (state) {
            case AttackState.FlushEnemy:
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(attackerPanel.transform.position, MissionGlobal.Stage.GUI2D.EffectObjectPool.effectBomb, string.Empty, 2.0f);
                WaitNextState(0.3f, AttackState.VibeEnemy);
                break;
            case AttackState.VibeEnemy:
                MissionGlobal.Stage.SE.Play(SeID.BombGet);
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutMyMonsterDamageEffect();

                // vibe monster panel
                var monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
                for (int i = 0; i < monsterPanels.Count; ++i) {
                    monsterPanels[i].GetAnimationIconState().StartAnimation(AnimationObject.MonsterDamageVibe);
                }

                // A zero delay still moves through WaitNext, so ShowDamageCount runs on a later
                // update.
                WaitNextState(0.0f, AttackState.ShowDamageCount);
                break;
            case AttackState.ShowDamageCount:
                damage = point;
                // halfDeath example: HP 101 gives damage 50, leaving 51, and HP 1 gives damage 0.
                // The SetHP(1) keeps the team from being left at or below zero.
                if (halfDeath) {
                    if (MissionGlobal.Mission.MyMonsterTeam.GetHP() > 1) {
                        damage = MissionGlobal.Mission.MyMonsterTeam.GetHP() / 2;
                    } else {
                        damage = 0;
                    }

                    MissionGlobal.Mission.MyMonsterTeam.MinusHP(damage);
                    if (MissionGlobal.Mission.MyMonsterTeam.GetHP() <= 0) {
                        MissionGlobal.Mission.MyMonsterTeam.SetHP(1);
                    }
                }
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutJumpCounterEffect(attackerPanel.transform.position, damage, Color.red, false);

                WaitNextState(0.4f, AttackState.MinusDamage);
                break;
            case AttackState.MinusDamage:
                // Normal mode subtracts here, 0.4 after the counter appears; halfDeath has already
                // been applied.
                if (!halfDeath) {
                    MissionGlobal.Mission.MyMonsterTeam.MinusHP(damage);
                }
                MissionMessageProxy.SendToMonsters(MissionMessage.OnDamaged, attackerPanel);

                state = AttackState.Finalize;
                break;

            // --- End common behavior
            case AttackState.WaitNext:
                waitTimer -= Time.deltaTime;
                if (waitTimer < 0.0f) {
                    state = next;
                }
                break;

            case AttackState.Finalize:
                state = AttackState.End;
                break;

            case AttackState.End:
                break;

        }
    }

    public override int GetTargetId() {
        return showCountPanelId;
    }

    public override void SetPause(bool pause) {
    }

    /// <summary>
    /// Only the panel reference is checked; the bomb still runs when the player team's HP is zero.
    /// </summary>
    private bool CheckValidation() {

        if (attackerPanel == null) {
            return false;
        }

        return true;
    }


};
