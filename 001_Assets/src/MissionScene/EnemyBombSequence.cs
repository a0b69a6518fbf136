/*
 * Damages every living enemy at once with a bomb, with no attacking panel. StartSequece captures
 * the enemy panel list and sets FlushEnemy. From there the states run bomb effects, then
 * vibration, then ShowDamageCount, where each target's damage is worked out and applied. HidePanel
 * then deactivates the dead panels, and Finalize leads to End. Before every step, CheckValidation
 * sends the sequence straight to End once the panels are missing or their combined HP is zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyBombSequence : AbstractAttackSequence {
    private int point;

    // フロート表示
    private int showCountPanelId;
    
    // 半減
    private bool halfDeath = false;
    
    // 属性
    private int attribute = 0;
    
    // 全敵パネル
    private List<EnemyPanel2D> panels;
    
    /// <summary>
    /// point is the base damage. halfDeath replaces it with half the target's current HP. attribute
    /// drives both the matchup ratio and the counter color, and 0 keeps the fire color.
    /// </summary>
    public EnemyBombSequence(int point, bool halfDeath, int attribute) {
        this.point = point;
        this.halfDeath = halfDeath;
        this.attribute = attribute;
        this.showCountPanelId = -1;
    }

    public override AbstractMonsterPanel2D GetAttackerPanel() {
        return null;
    }

    public override AbstractMonsterPanel2D GetDefenserPanel() {
        return null;
    }

    public override void StartSequece() {
        state = AttackState.FlushEnemy;
        // Until this runs, panels is null, so SetPause does nothing and CheckValidation fails.
        this.panels = MissionGlobal.Stage.GUI2D.EnemyPanels;
    }
    
    public override void UpdateSequece(List<AbstractAttackSequence> sequence) {
        // Checked before the switch, so it also cuts short a WaitNext in progress once every
        // enemy's HP reaches zero.
        if (! CheckValidation()) {
            state = AttackState.End;
            return;
        }
        
        List<EnemyPanel2D> enemyPanels = MissionGlobal.Stage.GUI2D.EnemyPanels;
        switch (state) {
        case AttackState.FlushEnemy:
            for (int i = 0; i < enemyPanels.Count; i++) {
                EnemyPanel2D target = enemyPanels[i];
                // Already defeated enemies get no bomb effect; the same skip rule applies in the
                // next two steps.
                if (target.GetMonsterInfo().Hp <= 0) {
                    continue;
                }
                
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(
                    target.GetCenterPosition(),
                    MissionGlobal.Stage.GUI2D.EffectObjectPool.effectBomb,
                    string.Empty,
                    2f);
            }

            WaitNextState(0.8f, AttackState.VibeEnemy);
            break;
        
        case AttackState.VibeEnemy:
            // ダメージ効果音
            MissionGlobal.Stage.SE.Play(8);
            
            for (int i = 0; i < enemyPanels.Count; i++) {
                EnemyPanel2D target = enemyPanels[i];
                if (target.GetMonsterInfo().Hp <= 0) {
                    continue;
                }

                // バイブレーション
                target.GetAnimationIconState().StartAnimation(AnimationObject.EnemyDamageVibe);
            }
            
            WaitNextState(0.5f, AttackState.ShowDamageCount);
            break;
        
        case AttackState.ShowDamageCount:
            // Starts at 1.5 and rises to the longest death animation started below, so HidePanel
            // waits for every dying enemy.
            float deadTime = 1.5f;
            for (int i = 0; i < enemyPanels.Count; i++) {
                EnemyPanel2D target = enemyPanels[i];
                if (target.GetMonsterInfo().Hp <= 0) {
                    continue;
                }

                int damage = point;
                // Half-death takes HP / 2 with integer division, so 7 HP loses 3; at 1 HP the
                // damage is 0, so this mode never kills. No attribute ratio applies in this mode.
                if (halfDeath) {
                    if (target.GetMonsterInfo().GetHP() > 1) {
                        damage = target.GetMonsterInfo().GetHP() / 2;
                    }
                    else {
                        damage = 0;
                    }
                }
                else {
                    // 属性補正
                    float ratio = AttackLogic.CompareAttribute(this.attribute, AttackLogic.GetAttributeAfterSkills(target.GetMonsterInfo()));
                    // The cast truncates: a point of 45 at ratio 0.75 gives 33, and 100 at 1.5
                    // gives 150.
                    damage = (int)(damage * ratio);
                }
                
                // ダメージ処理
                target.GetMonsterInfo().MinusHP(damage);
                MissionGlobal.Mission.Result.TotalDamage += damage;
                EnemyHPLimiter(target);
                
                // ボーナスコイン
                DropDamageRatioBounusCoin(target, null);

                // ダメージカウンター表示
                Vector3 pos = this.CalcEnemyDamageCounterPosition(target.transform.position, target.GetPanelPosition(), sequence);
                // After the loop this holds the panel position of the last enemy damaged.
                showCountPanelId = target.GetPanelPosition();
                
                // ダメージカウンター
                Color color = FontDefines.DamageColorFire;
                // Attribute 0 keeps the fire damage color; any other attribute takes its own font
                // color.
                if (attribute != 0) {
                    color = AttackLogic.GetDamageFont(attribute, false);
                }
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutCounterEffect(
                    pos,
                    damage,
                    color,
                    1f,
                    false);

                // ライフエナジー
                MissionGlobal.Skill.ReturnHeal.HealHP(damage);

                // ダメージ通知
                MissionMessageProxy.SendToEnemy(MissionMessage.OnDamaged, null, target);
                
                // ドロップ
                if (target.GetMonsterInfo().GetHP() <= 0 && ! target.IsDeadAnimation) {
                    float t = StartEnemyDeadAnimation(target);
                    if (t > deadTime) {
                        deadTime = t;
                    }
                }
                
                // ボーナスコイン
                CheckSkillBounusCoinOnDamageEnemy(target);
            }
            // All enemies share this single wait.
            WaitNextState(deadTime, AttackState.HidePanel);
            break;
        
        case AttackState.HidePanel:
            // Deactivates every panel with zero or less Hp, including any that were dead before
            // the bomb, and clears their dying flag.
            for (int i = 0; i < enemyPanels.Count; i++) {
                EnemyPanel2D target = enemyPanels[i];
                if (target.GetMonsterInfo().Hp <= 0) {
                    target.gameObject.SetActive(false);
                    target.IsDeadAnimation = false;
                }
            }
            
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
        // Only the enemy panels captured at start are paused.
        if (this.panels == null) {
            return;
        }
        
        for (int i = 0; i < this.panels.Count; i++) {
            this.panels[i].PauseAnimation(pause);
        }
    }
    
    /// <summary>
    /// HP is summed over all panels, dead ones included; for example, 0, 0 and 5 give 5, so the
    /// bomb continues.
    /// </summary>
    private bool CheckValidation() {
        if (this.panels == null) {
            return false;
        }
        
        int hp = 0;
        for (int i = 0; i < this.panels.Count; i++) {
            hp += this.panels[i].GetMonsterInfo().GetHP();
        }
        
        if (hp <= 0) {
            return false;
        }
        
        return true;
    }

}
