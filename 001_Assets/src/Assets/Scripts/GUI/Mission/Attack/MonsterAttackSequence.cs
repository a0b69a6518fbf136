/*
 * Plays one player monster's attack on an enemy as a state machine that UpdateSequece advances
 * once per call. MoveOneStep launches a bullet. MoveNearEnemy picks the target and slides the
 * bullet toward it. FlushEnemy computes the damage with the combo count and plays hit effects, and
 * VibeEnemy shakes the target. ShowDamageCount shows the number, heals and sends messages, then
 * either waits for a death animation and HidePanel or waits 1.5 before Finalize. Each update first
 * runs CheckValidation, which ends the sequence early. The shared sequence list decides bullet
 * depth, whether the trail effect is used and whether a duplicate hit effect is skipped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MonsterAttackSequence : AbstractAttackSequence {
    // target
    private EnemyTeamInfo enemies;

    // attacker
    private MonsterInfo attacker;
    private MonsterPanel2D attackerPanel;
    private MonsterBullet bullet;

    // defenser
    private EnemyMonsterInfo enemy;
    private EnemyPanel2D defenserPanel;
    /// <summary>
    /// Target given at construction; when non-null, SelectTarget uses it ahead of lock-on and
    /// priority selection.
    /// </summary>
    private EnemyPanel2D manuallyTarget;

    /// <summary>
    /// Result computed in FlushEnemy and read again in ShowDamageCount for the counter, the heal
    /// and the success message.
    /// </summary>
    private AttackLogicResult damage;
    // damage counter effect
    private int comboNum;
    /// <summary>
    /// -1 until ShowDamageCount sets it to the defender's panel position; GetTargetId returns it.
    /// </summary>
    private int showCountPanelId = 0;

    /// <summary>
    /// Time spent sliding the bullet in MoveNearEnemy; reset to zero in MoveOneStep.
    /// </summary>
    private float tmpTimer;

    // if true, use locus effect
    private bool locus = false;

    /// <summary>
    /// The enemy team is captured once here; target may be null, which leaves the choice to
    /// SelectTarget.
    /// </summary>
    public MonsterAttackSequence(MonsterPanel2D attackerPanel, EnemyPanel2D target) {
        enemies = MissionGlobal.Mission.CurrentEnemies;

        this.attackerPanel = attackerPanel;
        this.attacker = attackerPanel.GetMonsterInfo();
        this.manuallyTarget = target;

        this.locus = true;
    }

    public override AbstractMonsterPanel2D GetAttackerPanel() {
        return attackerPanel;
    }

    public override AbstractMonsterPanel2D GetDefenserPanel() {
        return defenserPanel;
    }

    public override void StartSequece() {
        // Put effect
        MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(attackerPanel.transform.position, EffectObjectType.AttackMyMonster);

        state = AttackState.MoveOneStep;
        showCountPanelId = -1;
        MissionGlobal.Controller.OnStartAttackToEnemy(attackerPanel);
        MissionMessageProxy.SendToMonster(MissionMessage.OnAttackStart, null, attackerPanel);
    }

    /// <summary>
    /// Validation runs before every state, WaitNext included, so the sequence can end during a
    /// wait, with the bullet released.
    /// </summary>
    public override void UpdateSequece(List<AbstractAttackSequence> sequence) {
        // check validation
        if (CheckValidation() == false) {
            ClearAttacker();
            state = AttackState.End;
            return;
        }

        switch (state) {
            case AttackState.MoveOneStep:
                MissionGlobal.Stage.SE.Play(SeID.Attack);

                // Decided before the bullet is created so that the bullet gets the right trail
                // setting.
                locus = CheckLocus(sequence);

                // bullet trigger
                EffectScale effectScale = AttackLogic.GetEffectScale(attacker, damageRatio);
                bullet = MissionGlobal.Stage.GUI2D.EffectObjectPool.PutMonsterBullet(attackerPanel.transform.position, attackerPanel, locus, effectScale);
                // Staggers depth by list position; index 2 gives z -0.6, and indices wrap every
                // 100.
                bullet.transform.position += new Vector3(0.0f, 0.0f, -0.3f * (sequence.IndexOf(this) % 100));

                MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, attackerPanel);

                tmpTimer = 0.0f;

                WaitNextState(1.1f, AttackState.MoveNearEnemy);
                break;

            case AttackState.MoveNearEnemy:
                // select target
                SelectTarget(sequence);
                if (CheckTargetValidation() == false) {
                    // CheckTargetValidation has already sent the cancel message and set End.
                    return;
                }

                // 0.3/3 gives a slide of 0.1 seconds.
                const float MOVE_TIME = 0.3f/3;
                Vector2 start = attackerPanel.transform.localPosition;
                Vector3 bpos = bullet.transform.localPosition;
                Vector3 end = defenserPanel.transform.localPosition;

                tmpTimer += Time.deltaTime;
                // Linear x interpolation from the attacker panel to the defender panel, with the
                // bullet's y and z kept; for start.x 0, end.x 200 and tmpTimer 0.05, x becomes
                // 100.
                bullet.transform.localPosition = new Vector3((end.x - start.x) * (tmpTimer / MOVE_TIME) + start.x, bpos.y, bpos.z);

                if (tmpTimer > MOVE_TIME) {
                    state = AttackState.FlushEnemy;
                }

                break;

            case AttackState.FlushEnemy:
                // The bullet is released on impact; later states only use the panels.
                ClearAttacker();

                // update combo num and attack
                MissionGlobal.Stage.GUI2D.ComboCounter.PutCombo(1);
                comboNum = MissionGlobal.Stage.GUI2D.ComboCounter.GetComboNum();
                damage = AttackLogic.AttackMonster2Enemy(attackerPanel, defenserPanel, comboNum, damageRatio);

                DropDamageRatioBounusCoin(defenserPanel, attackerPanel);

                DebugLog(damage, attackerPanel.GetMonsterInfo(), defenserPanel.GetMonsterInfo());

                EnemyHPLimiter(defenserPanel);

                // total damage
                MissionGlobal.Mission.Result.TotalDamage += damage.Damage;

                if (damage.IsCritical) {
                    MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(defenserPanel.GetCenterPosition(), MissionGlobal.Stage.GUI2D.EffectObjectPool.effectCriticalHit);
                }

                MissionGlobal.Stage.SE.Play(damage.HitSE);

                // search same attributes monster panel tap on this frame
                bool duplicatedTap = false;
                for (int i = 0; i < sequence.Count; ++i) {
                    AbstractAttackSequence m = sequence[i];
                    if (m.IsPlay() == false) {
                        continue;
                    }
                    if (m.GetPassageTime() > 0.8f) {
                        continue;
                    }

                    if (m == this) {
                        break;
                    }

                    MonsterPanel2D attacker = m.GetAttackerPanel() as MonsterPanel2D;
                    EnemyPanel2D defenser = m.GetDefenserPanel() as EnemyPanel2D;

                    // Sequences without a monster attacker or an enemy defender, such as bomb or
                    // confusion ones, are ignored.
                    if (attacker == null || defenser == null) {
                        continue;
                    }

                    if (attacker.GetMonsterInfo().GetMaster().Attribute == this.attacker.GetMaster().Attribute &&
                            defenser == defenserPanel) {
                        duplicatedTap = true;
                        break;
                    }
                }

                if (!duplicatedTap) {
                    MissionGlobal.Stage.GUI2D.EffectObjectPool.PutDamageEffect(defenserPanel.GetCenterPosition(), damage.Attribute, damage.IsBigDamage);
                }

                WaitNextState(0.01f, AttackState.VibeEnemy);
                break;

            case AttackState.VibeEnemy:
                // vibe enemy panel and its around panels
                defenserPanel.GetAnimationIconState().StartAnimation(AnimationObject.EnemyDamageVibe);

                // enemy count up
                MissionGlobal.Skill.AttackTurn.EnemyCountUpOnAttack(defenserPanel);

                WaitNextState(0.01f, AttackState.ShowDamageCount);
                break;

            case AttackState.ShowDamageCount:
                Vector3 damagePos = CalcEnemyDamageCounterPosition(defenserPanel.transform.position, defenserPanel.GetPanelPosition(), sequence);
                showCountPanelId = defenserPanel.GetPanelPosition();

                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutCounterEffect(damagePos, damage.Damage, damage.DamageFontColor, damage.DamageFontSizeRatio, damage.IsCritical);

                MissionGlobal.Skill.ReturnHeal.HealHP(damage.Damage);

                MissionMessageProxy.SendToMonster(MissionMessage.OnAttackEndSuccess, damage, attackerPanel);
                MissionMessageProxy.SendToEnemy(MissionMessage.OnDamaged, attackerPanel, defenserPanel);

                // to other enemy
                var allEnemyPanels = MissionGlobal.Stage.GUI2D.EnemyPanels;
                for (int i = 0; i < allEnemyPanels.Count; ++i) {
                    if (allEnemyPanels[i] == defenserPanel) {
                        continue;
                    }
                    MissionMessageProxy.SendToEnemy(MissionMessage.OnDamagedOtherEnemy, attackerPanel, allEnemyPanels[i]);
                }

                // waiting enemy dead animation
                if (enemy.GetHP() <= 0 && !defenserPanel.IsDeadAnimation) {
                    float wait = StartEnemyDeadAnimation(defenserPanel);
                    WaitNextState(wait, AttackState.HidePanel);
                } else {
                    WaitNextState(1.5f, AttackState.Finalize);
                }

                // bounus skill
                CheckSkillBounusCoinOnDamageEnemy(defenserPanel);
                break;

            case AttackState.HidePanel:
                // Hides the dead enemy and clears the flag set by the death animation.
                defenserPanel.gameObject.SetActive(false);
                defenserPanel.IsDeadAnimation = false;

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
                // The bullet is usually already released in FlushEnemy, so this mostly resends
                // OnStatusChanged.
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

        if (defenserPanel != null) {
            defenserPanel.PauseAnimation(pause);
        }

        if (bullet != null) {
            bullet.SetPause(pause);
        }
    }

    /// <summary>
    /// Read by CheckLocus in other sequences from the same attacker panel.
    /// </summary>
    public bool UseLocusEffect() {
        return locus;
    }

    /// <summary>
    /// Priority is manual target, then lock-on enemy, then AttackLogic's priority pick from the
    /// enemy team. When nothing is found, enemy and defenserPanel stay null and
    /// CheckTargetValidation cancels the attack.
    /// </summary>
    private void SelectTarget(List<AbstractAttackSequence> sequence) {
        if (manuallyTarget != null) {
            defenserPanel = manuallyTarget;
        } else {
            defenserPanel = MissionGlobal.Stage.GUI2D.GetLockOnEnemy();
        }

        if (defenserPanel != null) {
            enemy = defenserPanel.GetMonsterInfo();
        } else {
            enemy = AttackLogic.GetAttackTargetByPriorityLogic(enemies, attacker);

            if (enemy != null) {
                defenserPanel = MissionGlobal.Stage.GUI2D.GetEnemyPanel(enemy);
            }
        }
    }

    /// <summary>
    /// Besides returning false, it cancels the attack, releases the bullet and sets End, so the
    /// caller only needs to return.
    /// </summary>
    private bool CheckTargetValidation() {
        if (enemies == null || enemies.Count() <= 0 || enemy == null || defenserPanel == null || enemy.GetHP() <= 0) {
            MissionMessageProxy.SendToMonster(MissionMessage.OnAttackCancel, null, attackerPanel);
            ClearAttacker();
            state = AttackState.End;
            return false;
        }

        return true;
    }

    /// <summary>
    /// A dead player team is tolerated when the leader skill has auto revive; otherwise the attack
    /// is cancelled.
    /// </summary>
    private bool CheckValidation() {
        if (attacker == null || attackerPanel == null) {
            return false;
        }

        if (enemies == null || enemies.Count() <= 0) {
            return false;
        }

        if (MissionGlobal.Mission.MyMonsterTeam.GetHP() <= 0 && !MissionGlobal.LeaderSkill.HasAutoRevive()) {
            MissionMessageProxy.SendToMonster(MissionMessage.OnAttackCancel, null, attackerPanel);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Resends OnStatusChanged even when there is no bullet left, so the attacker panel refreshes
    /// on every exit path.
    /// </summary>
    private void ClearAttacker() {
        if (bullet) {
            bullet.OnEndBullet();
            bullet = null;
        }

        if (attackerPanel != null) {
            MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, attackerPanel);
        }
    }

    /// <summary>
    /// Returns false when another sequence from the same attacker panel uses the trail and is less
    /// than 0.8 into its run. For example, a second tap 0.5 after the first gets no trail, and one
    /// at 0.9 gets it again.
    /// </summary>
    private bool CheckLocus(List<AbstractAttackSequence> sequence) {
        // check same attacker and other still ongoing
        for (int q = 0; q < sequence.Count; ++q) {
            if (sequence[q] == this) {
                continue;
            }
            // check same attacker
            MonsterAttackSequence a = sequence[q] as MonsterAttackSequence;
            if (a == null) {
                continue;
            }
            if (a.GetAttackerPanel() != this.attackerPanel) {
                continue;
            }
            // no locus on around other
            if (a.UseLocusEffect() == true) {
                if (a.GetPassageTime() < 0.8f) {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Formats the attacker stats and the damage breakdown into one line of text.
    /// </summary>
    private void DebugLog(AttackLogicResult damage, MonsterInfo attacker, EnemyMonsterInfo defenser) {
        string format = @"ATTACK {0}(AP={1},ATTR={2}) -> {3} : DAMAGE={4}, ADD_POINT={5}, ADD_RATIO={6}, ATTR={7}, CRITICAL={8}({9}%), Combo={10}";

        string message = string.Format(format,
                                        attacker.GetMaster().ViewName, attacker.AttackPoint, attacker.Attribute,
                                        defenser.GetMaster().ViewName, damage.Damage,
                                        damage.AdditionalPoint, damage.AdditionalRatio, damage.Attribute, damage.IsCritical, damage.CriticalPoint,
                                        damage.Combo);
    }
}
