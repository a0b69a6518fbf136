/*
 * Plays an enemy's self-destruct attack on the player team as a state machine that UpdateSequece
 * advances once per call. StartSequece sets MoveOneStep, which fires a bullet and hides the
 * attacker. Then one of two paths runs. With no mirror skill, FlushEnemy, VibeEnemy and
 * ShowDamageCount deal the fixed point damage to the player team. With a mirror skill, BarrierBump
 * shows the deflection and deals no damage. Every path, including a failed validation, ends in
 * Finalize, which sets the attacker's HP to zero and releases the bullet. Timed gaps between
 * states are counted down in the WaitNext case.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySuicideSequence : AbstractAttackSequence {
    private EnemyMonsterInfo attacker;
    private EnemyPanel2D attackerPanel;
    private int combo;
    /// <summary>
    /// Set to -1 in StartSequece and never reassigned here, so GetTargetId reports -1 once the
    /// sequence has started.
    /// </summary>
    private int showCountPanelId = 0;
    private EnemyBullet bullet;
    /// <summary>
    /// Mirror skill looked up at launch; when it is non-null, the bullet uses the barrier animation
    /// and the flow branches to BarrierBump instead of dealing damage.
    /// </summary>
    private MonsterSkillInfo mirror;

    /// <summary>
    /// Fixed damage that ShowDamageCount subtracts from the player team's HP and shows on the
    /// counter.
    /// </summary>
    private int point;

    /// <summary>
    /// Caches the enemy info from the panel so CheckValidation and Finalize can read and zero its
    /// HP; attackerPanel must be non-null because it is dereferenced here.
    /// </summary>
    public EnemySuicideSequence(int point, EnemyPanel2D attackerPanel) {
        this.point = point;
        this.attackerPanel = attackerPanel;
        this.attacker = attackerPanel.GetMonsterInfo();
    }

    public override AbstractMonsterPanel2D GetAttackerPanel() {
        return attackerPanel;
    }

    public override AbstractMonsterPanel2D GetDefenserPanel() {
        return null;
    }

    /// <summary>
    /// Plays the start effect, notifies the controller and the enemy, and sets MoveOneStep so that
    /// the next update fires the bullet.
    /// </summary>
    public override void StartSequece() {
        MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(attackerPanel.transform.position, EffectObjectType.EnemyStartAttack);
        state = AttackState.MoveOneStep;
        showCountPanelId = -1;
        MissionGlobal.Controller.OnStartAttackFromEnemy(attackerPanel);
        MissionMessageProxy.SendToEnemy(MissionMessage.OnAttackSuicideStart, null, attackerPanel);
    }

    /// <summary>
    /// The sequence list holds the running sequences; here it is only used to stagger the bullet's
    /// depth by this sequence's position in it.
    /// </summary>
    public override void UpdateSequece(List<AbstractAttackSequence> sequence) {
        var monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;

        switch (state) {
            case AttackState.MoveOneStep:
                // A failed check jumps to Finalize rather than End, so the attacker is still
                // killed when its attack is cancelled.
                if (CheckValidation() == false) {
                    state = AttackState.Finalize;
                    break;
                }

                MissionGlobal.Stage.SE.Play(SeID.EnemyAttack);

                mirror = MissionGlobal.Skill.Mirror.GetEnableMirrorSkill();
                EffectScale effectScale = EffectScale.Normal;
                var ratio = MissionGlobal.Skill.AttackParamEnemyRatio.GetEnemyAttackRatio();
                // The effect shrinks when either this sequence's damageRatio or the skill-wide
                // enemy ratio is below 1; for example, ratio 0.5 with damageRatio 1.0 still gives
                // Small.
                if (damageRatio < 1.0f || ratio < 1.0f) { effectScale = EffectScale.Small; }

                if (mirror == null) {
                    bullet = MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEnemyBullet(attackerPanel.transform.position, attackerPanel, EnemyBullet.BulletAnimationType.Normal, effectScale);
                    WaitNextState(1.6f, AttackState.FlushEnemy);
                } else {
                    bullet = MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEnemyBullet(attackerPanel.transform.position, attackerPanel, EnemyBullet.BulletAnimationType.BarrierBump, effectScale);
                    WaitNextState(1.7f, AttackState.BarrierBump);
                    MissionGlobal.Skill.Mirror.SetExtension(2.0f);
                }

                // Staggers the bullet's z by list position so overlapping bullets get distinct
                // depths; index 3 gives -0.9, and the modulo wraps index 103 back to the same
                // -0.9.
                bullet.transform.position += new Vector3(0.0f, 0.0f, -0.3f * (sequence.IndexOf(this) % 100));

                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(attackerPanel.GetCenterPosition(), MissionGlobal.Stage.GUI2D.EffectObjectPool.effectBomb, string.Empty, 2.0f);

                // disable attacker Panel
                attackerPanel.gameObject.SetActive(false);

                break;
            case AttackState.FlushEnemy:
                // check validation
                if (CheckValidation() == false) {
                    state = AttackState.Finalize;
                    break;
                }

                MissionGlobal.Stage.SE.Play(SeID.EnemyHit);
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutMyMonsterDamageEffect();

                WaitNextState(0.01f, AttackState.VibeEnemy);
                break;
            case AttackState.VibeEnemy:
                // check validation
                if (CheckValidation() == false) {
                    state = AttackState.Finalize;
                    break;
                }

                // vibe monster panel
                Vector3 vec = new Vector3(bullet.gameObject.transform.localPosition.x, MissionGlobal.Stage.GUI2D.MonsterPosition.y, 0.0f);
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutDamageEffect(vec, 1, true);
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(vec, MissionGlobal.Stage.GUI2D.EffectObjectPool.effectCriticalHit);

                for (int i = 0; i < monsterPanels.Count; ++i) {
                    monsterPanels[i].GetAnimationIconState().StartAnimation(AnimationObject.MonsterDamageVibe);
                }

                WaitNextState(0.01f, AttackState.ShowDamageCount);
                break;
            case AttackState.ShowDamageCount:
                // check validation
                if (CheckValidation() == false) {
                    state = AttackState.Finalize;
                    break;
                }

                // damage to monster
                MissionGlobal.Mission.MyMonsterTeam.MinusHP(point);
                MissionGlobal.Stage.SE.Play(SeID.EnemyHit);
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutJumpCounterEffect(CalcPlayerDamageCounterPosition(attackerPanel.transform.position, MissionGlobal.Stage.GUI2D.MonsterPosition, 0), point, FontDefines.DamageColorFire, false);
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutMyMonsterDamageEffect();

                CheckSkillBounusCoinOnDamageEnemy(attackerPanel);

                MissionMessageProxy.SendToMonsters(MissionMessage.OnDamaged, attackerPanel);

                WaitNextState(0.5f, AttackState.Finalize);
                break;
            // BarrierBump skips CheckValidation and all HP changes; it only shows the mirror
            // effect and reports the failed suicide to the enemy.
            case AttackState.BarrierBump:
                MissionGlobal.Stage.SE.Play(SeID.EnemyHit);
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(bullet.GetBarrierEffectWrap().transform.position, MissionGlobal.Stage.GUI2D.EffectObjectPool.effectMirrorDamage);

                MissionMessageProxy.SendToEnemy(MissionMessage.OnAttackSuicideFailedByMirror, null, attackerPanel);

                WaitNextState(1.0f, AttackState.Finalize);
                break;
            case AttackState.Finalize:
                // Zeroing HP here, whatever the outcome, makes the suicide always consume the
                // enemy.
                attacker.SetHP(0);

                ClearAttacker();

                state = AttackState.End;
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

            case AttackState.End:
                break;
        }
    }

    public override int GetTargetId() {
        return showCountPanelId;
    }

    /// <summary>
    /// The player monster panels are paused as well because the vibe animation plays on them.
    /// </summary>
    public override void SetPause(bool pause) {
        if (attackerPanel != null) {
            attackerPanel.PauseAnimation(pause);
        }

        if (bullet != null) {
            bullet.SetPause(pause);
        }

        var monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
        for (int i = 0; i < monsterPanels.Count; ++i) {
            monsterPanels[i].PauseAnimation(pause);
        }
    }

    /// <summary>
    /// Returns false when the attacker is missing, the attacker is already dead, or the player team
    /// is dead; only the last case also sends OnAttackSuicideCancel to the enemy.
    /// </summary>
    private bool CheckValidation() {
        if (attacker == null || attackerPanel == null) {
            return false;
        }

        if (attacker.GetHP() <= 0) {
            return false;
        }

        if (MissionGlobal.Mission.MyMonsterTeam.GetHP() <= 0) {
            MissionMessageProxy.SendToEnemy(MissionMessage.OnAttackSuicideCancel, null, attackerPanel);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Nulling the bullet after ending it makes repeat calls, and SetPause, skip it.
    /// </summary>
    private void ClearAttacker() {
        if (bullet != null) {
            bullet.OnEndBullet();
            bullet = null;
        }
    }
}
