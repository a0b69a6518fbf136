/*
 * Deals a poison tick of point damage to one enemy. The panel given to the constructor is both
 * attacker and defender. FlushEnemy shows the poison effect, then after 0.1 the states run
 * vibration and ShowDamageCount. HidePanel runs if the enemy dies, then Finalize and End follow.
 * Validation checks only references, so the tick still runs on an enemy at zero HP.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyPoisonSequence : AbstractAttackSequence {
    private EnemyPanel2D attackerPanel;
    private EnemyMonsterInfo attacker;
    private EnemyPanel2D defenserPanel;
    private EnemyMonsterInfo defenser;
    private int point;

    // フロート表示
    private int showCountPanelId;
    
    /// <summary>
    /// Attacker and defender fields refer to the same panel and monster info.
    /// </summary>
    public EnemyPoisonSequence(int point, EnemyPanel2D attackerPanel) {
        this.point = point;
        
        this.attackerPanel = attackerPanel;
        this.attacker = attackerPanel.GetMonsterInfo();
        
        this.defenserPanel = attackerPanel;
        this.defenser = this.attacker;
        
        this.showCountPanelId = -1;
    }

    public override AbstractMonsterPanel2D GetAttackerPanel() {
        return attackerPanel;
    }

    public override AbstractMonsterPanel2D GetDefenserPanel() {
        return defenserPanel;
    }
    
    public override void StartSequece() {
        state = AttackState.FlushEnemy;
        showCountPanelId = -1;
    }
    
    public override void UpdateSequece(List<AbstractAttackSequence> sequence) {
        if (! CheckValidation()) {
            state = AttackState.End;
            return;
        }
        
        switch (state) {
        case AttackState.FlushEnemy:
            MissionGlobal.Stage.SE.Play(8);
            MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(defenserPanel.GetCenterPosition(), EffectObjectType.PoisonDamage01);
            WaitNextState(0.1f, AttackState.VibeEnemy);
            break;
        
        case AttackState.VibeEnemy:
            defenserPanel.GetAnimationIconState().StartAnimation(AnimationObject.EnemyDamageVibe);
            WaitNextState(0.01f, AttackState.ShowDamageCount);
            break;

        case AttackState.ShowDamageCount:
            // The raw point is subtracted with no attribute ratio, and the same amount is added to
            // the total damage.
            defenser.MinusHP(point);
            MissionGlobal.Mission.Result.TotalDamage += point;
            
            // ボーナスコイン
            DropDamageRatioBounusCoin(defenserPanel, null);

            // ダメージカウンター表示
            Vector3 pos = this.CalcEnemyDamageCounterPosition(defenserPanel.transform.position, defenserPanel.GetPanelPosition(), sequence);
            showCountPanelId = defenserPanel.GetPanelPosition();
            // Poison counters are always magenta, whatever the enemy's attribute.
            MissionGlobal.Stage.GUI2D.EffectObjectPool.PutCounterEffect(
                pos,
                point,
                Color.magenta,
                1f,
                false);

            // ダメージ通知
            MissionMessageProxy.SendToEnemy(MissionMessage.OnPoisonDamaged, null, defenserPanel);

            // If the tick kills the enemy, HidePanel follows its death animation; otherwise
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

        // Deactivates the panel and clears its dying flag.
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
    /// Only the poisoned panel is paused, since there is no bullet.
    /// </summary>
    public override void SetPause(bool pause) {
        if (this.defenserPanel != null) {
            this.defenserPanel.PauseAnimation(pause);
        }
    }
    
    /// <summary>
    /// Only null references fail, so dead enemies do not stop the sequence early.
    /// </summary>
    private bool CheckValidation() {
        if (this.defenserPanel == null || this.defenser == null) {
            return false;
        }

        return true;
    }
}
