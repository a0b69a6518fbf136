/*
 * Removes one enemy from the field as an escape. It sets the enemy's HP to zero and, unless a
 * death animation is already running, plays the escape animation and records the enemy as
 * defeated. HidePanel deactivates the panel 0.5 later, then Finalize and End follow. No counter is
 * shown, so GetTargetId stays at -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyEscapeSequence : AbstractAttackSequence {
    private EnemyPanel2D defenserPanel;
    private EnemyMonsterInfo defenser;

    // フロート表示
    private int showCountPanelId;
    
    public EnemyEscapeSequence(EnemyPanel2D target) {
        this.defenserPanel = target;
        this.defenser = target.GetMonsterInfo();
        
        this.showCountPanelId = -1;
    }

    public override AbstractMonsterPanel2D GetAttackerPanel() {
        return null;
    }

    /// <summary>
    /// There is no attacker; only the escaping enemy is involved.
    /// </summary>
    public override AbstractMonsterPanel2D GetDefenserPanel() {
        return defenserPanel;
    }
    
    public override void StartSequece() {
        state = AttackState.FlushEnemy;
    }
    
    public override void UpdateSequece(List<AbstractAttackSequence> sequence) {
        // Only null references stop the sequence; zero HP is expected here because the first step
        // sets it.
        if (! CheckValidation()) {
            state = AttackState.End;
            return;
        }
        
        switch (state) {
        case AttackState.FlushEnemy:
            // HP is forced to zero even if the enemy is already dying, so every HP check treats it
            // as defeated.
            defenser.SetHP(0);
            
            // The guard keeps an enemy that is already dying from getting a second animation and a
            // duplicate entry in the defeated list.
            if (! defenserPanel.IsDeadAnimation) {
                defenserPanel.GetAnimationIconState().StartAnimation(AnimationObject.BossEscape);
                defenserPanel.GetEnemyIcon().StartAnimation(EnemyIcon.AlphaEnemyDead);
                defenserPanel.IsDeadAnimation = true;
                defenserPanel.SetExtentionVisible(false);
                
                // 討伐リストにボスを追加
                MissionGlobal.Mission.Result.DefeatedMonsterId.Add(this.defenserPanel.GetMonsterInfo().GetMaster().Id);
            }
            
            WaitNextState(0.5f, AttackState.HidePanel);
            break;

        // Deactivates the panel and clears the dying flag.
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

    public override void SetPause(bool pause) {
        if (this.defenserPanel != null) {
            this.defenserPanel.PauseAnimation(pause);
        }
    }
    
    /// <summary>
    /// Checks only references, because this sequence zeroes the HP itself.
    /// </summary>
    private bool CheckValidation() {
        if (this.defenserPanel == null || this.defenser == null) {
            return false;
        }

        return true;
    }
}
