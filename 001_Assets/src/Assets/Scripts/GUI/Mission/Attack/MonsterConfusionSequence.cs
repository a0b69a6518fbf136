/*
 * Plays a confused player monster attacking its own team. A bullet is launched from the attacker,
 * and after 1.5 AttackLogic.AttackMonsterConfusion computes damage against the player team using
 * the combo count. Effects and the counter play at the attacker's own position. The HP is
 * subtracted in MinusDamage, half a second after the counter appears. CheckValidation runs on
 * every update and ends the sequence, releasing the bullet, once the attacker is missing or the
 * player team's HP is zero or less.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterConfusionSequence : AbstractAttackSequence {
    // target
    private EnemyTeamInfo enemies;

    // attacker
    private MonsterInfo attacker;
    private MonsterPanel2D attackerPanel;
    private MonsterBullet bullet;

    /// <summary>
    /// Set in FlushEnemy and read by ShowDamageCount and MinusDamage.
    /// </summary>
    private AttackLogicResult damage;
    // damage counter effect
    private int comboNum;
    /// <summary>
    /// Set to -1 in StartSequece and not changed afterwards, so GetTargetId reports -1.
    /// </summary>
    private int showCountPanelId = 0;

    private float tmpTimer;

    /// <summary>
    /// attackerPanel must be non-null because its monster info is read here.
    /// </summary>
    public MonsterConfusionSequence(MonsterPanel2D attackerPanel) {
        this.attackerPanel = attackerPanel;
        this.attacker = attackerPanel.GetMonsterInfo();
    }


    public override AbstractMonsterPanel2D GetAttackerPanel() {
        return attackerPanel;
    }

    public override AbstractMonsterPanel2D GetDefenserPanel() {
        // Null, so MonsterAttackSequence's duplicate-effect scan ignores this sequence.
        return null;
    }

    /// <summary>
    /// Unlike a normal monster attack, no OnAttackStart message is sent to the attacker.
    /// </summary>
    public override void StartSequece() {
        // Put effect
        MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(attackerPanel.transform.position, EffectObjectType.AttackMyMonster);

        state = AttackState.MoveOneStep;
        showCountPanelId = -1;

        MissionGlobal.Controller.OnStartAttackToEnemy(attackerPanel);
    }

    public override void UpdateSequece(List<AbstractAttackSequence> sequence) {
        // check validation
        if (CheckValidation() == false) {
            // Validation runs before every state, so a dead player team stops the sequence even in
            // the middle of a wait.
            ClearAttacker();
            state = AttackState.End;
            return;
        }

        switch (state) {
            case AttackState.MoveOneStep:
                MissionGlobal.Stage.SE.Play(SeID.Attack);

                // bullet trigger
                EffectScale effectScale = AttackLogic.GetEffectScale(attacker, damageRatio);
                // The trail flag is always false for confusion bullets.
                bullet = MissionGlobal.Stage.GUI2D.EffectObjectPool.PutMonsterBulletConfusion(attackerPanel.transform.position, attackerPanel, false, effectScale);
                // Staggers depth by list position, as in the other sequences; index 4 gives z
                // -1.2.
                bullet.transform.position += new Vector3(0.0f, 0.0f, -0.3f * (sequence.IndexOf(this) % 100));

                WaitNextState(1.5f, AttackState.FlushEnemy);
                break;

            case AttackState.FlushEnemy:
                // The bullet is released on impact, before damage is computed.
                ClearAttacker();

                // update combo num and attack
                MissionGlobal.Stage.GUI2D.ComboCounter.PutCombo(1);
                comboNum = MissionGlobal.Stage.GUI2D.ComboCounter.GetComboNum();
                damage = AttackLogic.AttackMonsterConfusion(attackerPanel, MissionGlobal.Mission.MyMonsterTeam, comboNum, damageRatio);

                DebugLog(damage, attackerPanel.GetMonsterInfo());

                if (damage.IsCritical) {
                    MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(MissionGlobal.Stage.GUI2D.MonsterPosition, MissionGlobal.Stage.GUI2D.EffectObjectPool.effectCriticalHit);
                }

                MissionGlobal.Stage.SE.Play(damage.HitSE);
                // Effects use the attacker's position because the target is the player's own team.
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutDamageEffect(attackerPanel.transform.position, damage.Attribute, damage.IsBigDamage);

                WaitNextState(0.01f, AttackState.VibeEnemy);
                break;

            case AttackState.VibeEnemy:
                // vibe monster panel
                var monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
                for (int i = 0; i < monsterPanels.Count; ++i) {
                    monsterPanels[i].GetAnimationIconState().StartAnimation(AnimationObject.MonsterDamageVibe);
                }

                WaitNextState(0.01f, AttackState.ShowDamageCount);
                break;

            case AttackState.ShowDamageCount:
                // The counter shows the damage before it is applied; the HP only drops in
                // MinusDamage.
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutJumpCounterEffect(attackerPanel.transform.position, damage.Damage, damage.DamageFontColor, damage.IsCritical);

                MissionMessageProxy.SendToMonsters(MissionMessage.OnDamaged, attackerPanel);
                WaitNextState(0.5f, AttackState.MinusDamage);
                break;

            case AttackState.MinusDamage:
                // Guards against a missing result before the HP is reduced.
                if (damage != null) {
                    MissionGlobal.Mission.MyMonsterTeam.MinusHP(damage.Damage);
                }

                WaitNextState(0.5f, AttackState.Finalize);
                break;

            // --- End common behavior
            case AttackState.WaitNext:
                // Counts waitTimer down by the frame time and switches to next once it drops below
                // zero.
                waitTimer -= Time.deltaTime;
                if (waitTimer < 0.0f) {
                    state = next;
                }
                break;

            case AttackState.Finalize:
                // The bullet was already released in FlushEnemy, so this does nothing unless that
                // step was skipped.
                ClearAttacker();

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
        if (attackerPanel != null) {
            attackerPanel.PauseAnimation(pause);
        }

        if (bullet != null) {
            bullet.SetPause(pause);
        }
    }

    /// <summary>
    /// Fails when the attacker is missing or the player team has no HP left; unlike the other
    /// sequences, it sends no cancel message.
    /// </summary>
    private bool CheckValidation() {
        if (attacker == null || attackerPanel == null) {
            return false;
        }

        if (MissionGlobal.Mission.MyMonsterTeam.GetHP() <= 0) {
            return false;
        }

        return true;
    }

    private void ClearAttacker() {
        if (bullet) {
            bullet.OnEndBullet();
            bullet = null;
        }
    }


    /// <summary>
    /// Formats the attack with "OWN" as the target name, since the damage goes to the player's own
    /// team.
    /// </summary>
    private void DebugLog(AttackLogicResult damage, MonsterInfo attacker) {
        string format = @"CONFUSION {0}(AP={1},ATTR={2}) -> {3} : DAMAGE={4}, ADD_POINT={5}, ADD_RATIO={6}, ATTR={7}, CRITICAL={8}({9}%), Combo={10}";

        string message = string.Format(format,
                                        attacker.GetMaster().ViewName, attacker.AttackPoint, attacker.Attribute,
                                        "OWN", damage.Damage,
                                        damage.AdditionalPoint, damage.AdditionalRatio, damage.Attribute, damage.IsCritical, damage.CriticalPoint,
                                        damage.Combo);
    }


}
