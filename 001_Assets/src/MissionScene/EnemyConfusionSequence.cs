/*
 * Makes an enemy hurt itself by a fixed point of damage. The attacker and defender are the same
 * panel and the same monster info. MoveOneStep fires a confusion bullet, then after 1.8 the states
 * run FlushEnemy effects, vibration and ShowDamageCount, where the HP drops. HidePanel runs if the
 * enemy dies, and Finalize then releases the bullet. Any failed CheckValidation goes directly to
 * End.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyConfusionSequence : AbstractAttackSequence {
    private EnemyPanel2D attackerPanel;
    private EnemyMonsterInfo attacker;
    private EnemyPanel2D defenserPanel;
    private EnemyMonsterInfo defenser;
    
    // バレット
    private EnemyBullet bullet;
    
    // 混乱
    private int point;

    // フロート表示
    private int showCountPanelId;
    
    /// <summary>
    /// The defender fields are set to the attacker's own panel and info, so damage lands on the
    /// enemy that fired.
    /// </summary>
    public EnemyConfusionSequence(int point, EnemyPanel2D attackerPanel) {
        this.point = point;
        
        this.attackerPanel = attackerPanel;
        this.attacker = attackerPanel.GetMonsterInfo();
        
        this.defenserPanel = attackerPanel;
        this.defenser = this.attacker;
        
        this.showCountPanelId = -1;
    }
    
    /// <summary>
    /// Returns defenserPanel, which is the same object as attackerPanel.
    /// </summary>
    public override AbstractMonsterPanel2D GetAttackerPanel() {
        return defenserPanel;
    }

    public override AbstractMonsterPanel2D GetDefenserPanel() {
        return defenserPanel;
    }
    
    public override void StartSequece() {
        MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(attackerPanel.transform.position, EffectObjectType.EnemyStartAttack);
        state = AttackState.MoveOneStep;
        showCountPanelId = -1;
    }
    
    public override void UpdateSequece(List<AbstractAttackSequence> sequence) {
        switch (state) {
        case AttackState.MoveOneStep:
            // Validation fails once the enemy's HP is zero or less, so a confused enemy killed by
            // something else stops here.
            if (! CheckValidation()) {
                state = AttackState.End;
                break;
            }
            
            MissionGlobal.Stage.SE.Play(SeID.EnemyAttack);
            
            // バレットへ
            this.bullet = MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEnemyBullet(attackerPanel.transform.position, this.attackerPanel, EnemyBullet.BulletAnimationType.Confusion, EffectScale.Normal);
            // The bullet uses the Confusion animation at normal scale, and its hit follows 1.8
            // later.
            WaitNextState(1.8f, AttackState.FlushEnemy);
            break;

        case AttackState.FlushEnemy:
            if (! CheckValidation()) {
                state = AttackState.End;
                break;
            }
            
            MissionGlobal.Stage.SE.Play(8);
            // The damage effect uses the enemy's own attribute and appears at its center.
            MissionGlobal.Stage.GUI2D.EffectObjectPool.PutDamageEffect(defenserPanel.GetCenterPosition(), this.attacker.Attribute, true);
            MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(defenserPanel.GetCenterPosition(), MissionGlobal.Stage.GUI2D.EffectObjectPool.effectCriticalHit);
            WaitNextState(0.5f,AttackState.VibeEnemy);
            break;

        case AttackState.VibeEnemy:
            if (! CheckValidation()) {
                state = AttackState.End;
                break;
            }
            
            defenserPanel.GetAnimationIconState().StartAnimation(AnimationObject.EnemyDamageVibe);
            WaitNextState(0.01f, AttackState.ShowDamageCount);
            break;
        
        case AttackState.ShowDamageCount:
            if (! CheckValidation()) {
                state = AttackState.End;
                break;
            }
            
            // The raw point is subtracted with no attribute ratio, and the same amount is added to
            // the total damage.
            defenser.MinusHP(point);
            
            // ボーナスコイン
            DropDamageRatioBounusCoin(defenserPanel, null);
            
            // Refills the attack turn once it has run out. Unlike the player-targeted attack,
            // there is no flag to skip this.
            if (attacker.GetAttackTurn() <= 0) {
                attacker.FullAttackTurn();
            }
            MissionGlobal.Mission.Result.TotalDamage += point;

            // ダメージカウンター表示
            Vector3 pos = this.CalcEnemyDamageCounterPosition(defenserPanel.transform.position, defenserPanel.GetPanelPosition(), sequence);
            // This enemy's panel position becomes its target id, which other sequences can read
            // through GetTargetId.
            showCountPanelId = defenserPanel.GetPanelPosition();
            MissionGlobal.Stage.GUI2D.EffectObjectPool.PutCounterEffect(
                pos,
                point,
                AttackLogic.GetDamageFont(attacker.Attribute, false),
                1f,
                false);
            
            // ダメージ通知
            MissionMessageProxy.SendToEnemy(MissionMessage.OnDamaged, attackerPanel, defenserPanel);
            
            // If the self-damage kills it, HidePanel follows the death animation; otherwise
            // Finalize comes after 1.5.
            if (defenser.GetHP() <= 0 && ! defenserPanel.IsDeadAnimation) {
                float t = StartEnemyDeadAnimation(defenserPanel);
                WaitNextState(t, AttackState.HidePanel);
            }
            else {
                WaitNextState(1.5f, AttackState.Finalize);
            }
            
            // ボーナスコイン
            CheckSkillBounusCoinOnDamageEnemy(defenserPanel);
            break;
            
        // This state does no validation, so it still runs after the HP reaches zero.
        case AttackState.HidePanel:
            defenserPanel.gameObject.SetActive(false);
            defenserPanel.IsDeadAnimation = false;
            state = AttackState.Finalize;
            break;
            
        case AttackState.WaitNext:
            waitTimer -= Time.deltaTime;
            if (waitTimer < 0) {
                state = next;
            }
            break;
            
        case AttackState.Finalize:
            ClearAttacker();
            state = AttackState.End;
            break;
            
        case AttackState.End:
            break;
        }
    }
    
    public override int GetTargetId() {
        return this.showCountPanelId;
    }
    
    /// <summary>
    /// The attacker and defender share one panel, so pausing defenserPanel covers both.
    /// </summary>
    public override void SetPause(bool pause) {
        if (this.defenserPanel != null) {
            this.defenserPanel.PauseAnimation(pause);
        }
        
        if (this.bullet != null) {
            this.bullet.SetPause(pause);
        }
    }
    
    /// <summary>
    /// Unlike the player-targeted attack, a dead attacker sends no cancel message here.
    /// </summary>
    private bool CheckValidation() {
        if (this.attacker == null || this.attackerPanel == null) {
            return false;
        }

        // 攻撃者のHPが0になったら中断
        if (this.attacker.GetHP() <= 0) {
            return false;
        }

        return true;
    }
    
    private void ClearAttacker() {
        if (this.bullet != null) {
            this.bullet.OnEndBullet();
            this.bullet = null;
        }
    }
}
