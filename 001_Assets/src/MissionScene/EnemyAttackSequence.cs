/*
 * Runs one enemy's attack on the player's team as a state machine that moves forward each time
 * UpdateSequece is called. StartSequece sets MoveOneStep, which fires a bullet and then branches.
 * With no active mirror skill, the path is FlushEnemy, VibeEnemy, ShowDamageCount and then
 * Finalize. With a mirror, it goes to BarrierBump instead, which sends damage back to the attacker
 * and passes through HidePanel if that kills it. Each timed gap goes through WaitNext, and a
 * failed CheckValidation jumps to Finalize, which releases the bullet before End.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyAttackSequence : AbstractAttackSequence {
    /// <summary>
    /// Taken from the panel in the constructor; its HP and attack turn are read and changed during
    /// the hit and mirror steps.
    /// </summary>
    private EnemyMonsterInfo attacker;
    private EnemyPanel2D attackerPanel;

    // コンボ
    private int combo = 0;
    
    // フロート表示
    private int showCountPanelId;
    
    // バレット
    private EnemyBullet bullet;

    // ミラー
    private MonsterSkillInfo mirror;
    
    // 攻撃ターンを消費しない
    private bool notUseAttackTurn;
    
    /// <summary>
    /// When notUseAttackTurn is true, neither VibeEnemy nor BarrierBump refills the attacker's
    /// attack turn after the hit.
    /// </summary>
    public EnemyAttackSequence(EnemyPanel2D attackerPanel, bool notUseAttackTurn) {
        this.attackerPanel = attackerPanel;
        this.attacker = attackerPanel.GetMonsterInfo();
        this.notUseAttackTurn = notUseAttackTurn;
    }
    
    public override AbstractMonsterPanel2D GetAttackerPanel() {
        return attackerPanel;
    }

    /// <summary>
    /// The target is the whole player team, so there is no single defending panel.
    /// </summary>
    public override AbstractMonsterPanel2D GetDefenserPanel() {
        return null;
    }
    
    /// <summary>
    /// Shows the start effect, then notifies both the controller and enemy listeners that this
    /// panel has begun attacking.
    /// </summary>
    public override void StartSequece() {
        MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(attackerPanel.transform.position, EffectObjectType.EnemyStartAttack);
        state = AttackState.MoveOneStep;
        // -1 makes GetTargetId report no target, so the combo count in other enemy sequences
        // ignores this one until its damage is shown.
        showCountPanelId = -1;
        
        MissionGlobal.Controller.OnStartAttackFromEnemy(attackerPanel);
        MissionMessageProxy.SendToEnemy(MissionMessage.OnAttackStart, null, attackerPanel);
    }
    
    /// <summary>
    /// Panels are fetched again on every call, so vibration and pause act on whichever player
    /// panels currently exist.
    /// </summary>
    public override void UpdateSequece(List<AbstractAttackSequence> sequence) {
        List<MonsterPanel2D> monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
        switch (state) {
        case AttackState.MoveOneStep:
            // If the attacker is gone or dead, the attack stops before the bullet is launched and
            // goes straight to cleanup.
            if (! CheckValidation()) {
                state = AttackState.Finalize;
                break;
            }
            
            MissionGlobal.Stage.SE.Play(SeID.EnemyAttack);
            
            // ミラーチェック
            mirror = MissionGlobal.Skill.Mirror.GetEnableMirrorSkill();
            
            // バレットへ
            EffectScale scaleType = EffectScale.Normal;
            // If either this sequence's damageRatio or the global enemy ratio is below 1, the
            // bullet effect is shrunk; for example, a damageRatio of 0.5 with an enemy ratio of 1
            // gives Small.
            float enemyRatio = MissionGlobal.Skill.AttackParamEnemyRatio.GetEnemyAttackRatio();
            if (this.damageRatio < 1 || enemyRatio < 1) {
                scaleType = EffectScale.Small;
            }
            // Without a mirror, the bullet flies normally and damage follows after 1.6. With a
            // mirror, the bullet bumps the barrier, BarrierBump runs after 1.7, and the mirror's
            // extension is set to 2.
            if (mirror == null) {
                this.bullet = MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEnemyBullet(attackerPanel.transform.position, this.attackerPanel, EnemyBullet.BulletAnimationType.Normal, scaleType);
                WaitNextState(1.6f, AttackState.FlushEnemy);
            }
            else {
                this.bullet = MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEnemyBullet(attackerPanel.transform.position, this.attackerPanel, EnemyBullet.BulletAnimationType.BarrierBump, scaleType);
                WaitNextState(1.7f, AttackState.BarrierBump);
                MissionGlobal.Skill.Mirror.SetExtension(2f);
            }
            
            // 重なっている弾道が後ろにした重なるように
            this.bullet.transform.position = this.bullet.transform.position + new Vector3(0, 0, -0.3f * (sequence.IndexOf(this) % 100));
            
            // ボーナスコイン
            CheckSkillBounusCoin();
            break;
        case AttackState.FlushEnemy:
            if (! CheckValidation()) {
                state = AttackState.Finalize;
                break;
            }
            
            // ダメージ効果音
            MissionGlobal.Stage.SE.Play(6);
            MissionGlobal.Stage.GUI2D.EffectObjectPool.PutMyMonsterDamageEffect();
            WaitNextState(0.01f,AttackState.VibeEnemy);
            break;

        case AttackState.VibeEnemy:
            if (! CheckValidation()) {
                state = AttackState.Finalize;
                break;
            }

            // 攻撃ターンをあたえる
            if (! notUseAttackTurn) {
                // The counter is refilled only once it has reached zero or less; an attacker with
                // turns left keeps its count.
                if (attacker.GetAttackTurn() <= 0) {
                    attacker.FullAttackTurn();
                }
            }

            // バイブレーション
            for (int i = 0; i < monsterPanels.Count; i++) {
                monsterPanels[i].GetAnimationIconState().StartAnimation(AnimationObject.MonsterDamageVibe);
            }
            WaitNextState(0.01f, AttackState.ShowDamageCount);
            break;
            
        case AttackState.ShowDamageCount:
            if (! CheckValidation()) {
                state = AttackState.Finalize;
                break;
            }
            
            // 自分が何コンボ目かを取得する
            combo = 0;
            // This sequence's own id is still -1 here, so combo counts only the other enemy
            // attacks that have already shown damage. For example, two earlier enemy hits still on
            // screen give combo 2, which offsets this counter.
            for (int i = 0; i < sequence.Count; i++) {
                // ターゲットを取得
                int id = sequence[i].GetTargetId();
                if (id < 0) {
                    continue;
                }
                
                // 99999なら敵攻撃なので、コンボのカウント
                if (id == 99999) {
                    combo++;
                }
            }
            
            // ダメージ計算
            AttackLogicResult damage = AttackLogic.AttackEnemy2Monsters(attackerPanel, MissionGlobal.Mission.MyMonsterTeam, this.damageRatio);
            DebugLog(damage, attacker);
            
            // クリティカル発声
            if (damage.IsCritical) {
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(MissionGlobal.Stage.GUI2D.MonsterPosition, MissionGlobal.Stage.GUI2D.EffectObjectPool.effectCriticalHit);
            }
            
            // ダメージカウンター表示
            MissionGlobal.Stage.GUI2D.EffectObjectPool.PutJumpCounterEffect(
                CalcPlayerDamageCounterPosition(attackerPanel.transform.position, MissionGlobal.Stage.GUI2D.MonsterPosition, combo),
                damage.Damage,
                damage.DamageFontColor,
                damage.IsCritical
            );
            
            // ダメージ処理
            showCountPanelId = 99999;
            
            // 反撃
            MissionGlobal.Skill.AttackRelay.CheckCounterAttack();
            
            // ルートディアスによる攻撃力の増減はここで終了のタイミング
            MissionMessageProxy.SendToEnemy(MissionMessage.OnAttackEndSuccess, damage, attackerPanel);
            
            // ダメージ通知
            MissionMessageProxy.SendToMonsters(MissionMessage.OnDamaged, attackerPanel);
            
            // Finalize comes 1.2 after the damage is shown.
            WaitNextState(1.2f, AttackState.Finalize);
            break;
            
        // Reached only through the mirror branch of MoveOneStep, so mirror holds the skill that
        // was active at launch.
        case AttackState.BarrierBump:
            if (! CheckValidation()) {
                state = AttackState.Finalize;
                break;
            }
            
            // 攻撃ターンをあたえる
            if (! notUseAttackTurn) {
                if (attacker.GetAttackTurn() <= 0) {
                    attacker.FullAttackTurn();
                }
            }
            
            // バリア被ダメージ
            // ミラー受けの演出
            MissionGlobal.Stage.SE.Play(6);
            // The mirror hit effect appears at the bullet's barrier wrap, not at the player team.
            MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(this.bullet.GetBarrierEffectWrap().transform.position, MissionGlobal.Stage.GUI2D.EffectObjectPool.effectMirrorDamage);
            
            // 反射ダメージ
            int returnDamage = MissionGlobal.Skill.Mirror.GetReturnDamage(this.attacker, this.mirror);
            int returnHeal = MissionGlobal.Skill.Mirror.GetReturnHeal(this.attacker, this.mirror);
            attacker.MinusHP(returnDamage);
            // Runs right after the HP drop, so the enemy panel's HP is limited before the death
            // check below reads it.
            EnemyHPLimiter(attackerPanel);

            // 反射回復
            if (returnHeal > 0) {
                MissionGlobal.Mission.MyMonsterTeam.PlusHP(returnHeal);
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutHealEffect(returnHeal);
            }
            
            // The counter, coin drop, total damage and damage message appear only when reflected
            // damage is above zero; otherwise Finalize follows after 2.
            if (returnDamage > 0) {
                MissionGlobal.Stage.GUI2D.EffectObjectPool.PutCounterEffect(
                    this.CalcPlayerDamageCounterPosition(attackerPanel.transform.position, this.bullet.GetBarrierEffectWrap().transform.position, combo),
                    returnDamage,
                    AttackLogic.GetDamageFont(this.attacker.GetMaster().Attribute, false),
                    1f,
                    false);

                DropDamageRatioBounusCoin(attackerPanel, null);

                MissionGlobal.Mission.Result.TotalDamage += returnDamage;
                
                MissionMessageProxy.SendToEnemy(MissionMessage.OnDamaged, null, attackerPanel);

                // 攻撃した敵が死亡する場合は追加で死亡演出が必要
                if (this.attacker.GetHP() <= 0 && ! attackerPanel.IsDeadAnimation) {
                    float deadTime = StartEnemyDeadAnimation(attackerPanel);
                    WaitNextState(deadTime, AttackState.HidePanel);
                }
                else {
                    WaitNextState(2f, AttackState.Finalize);
                }
            }
            else {
                WaitNextState(2f, AttackState.Finalize);
            }
            
            // This message is sent on every mirror path, after the next state has already been
            // scheduled.
            MissionMessageProxy.SendToEnemy(MissionMessage.OnAttackFailedByMirror, null, attackerPanel);
            
            break;
            
        // Skips validation, because the attacker's HP is zero here and CheckValidation would
        // reject it.
        case AttackState.HidePanel:
            attackerPanel.gameObject.SetActive(false);
            attackerPanel.IsDeadAnimation = false;
            state = AttackState.Finalize;
            break;
            
        case AttackState.Finalize:
            ClearAttacker();
            state = AttackState.End;
            break;
        
        case AttackState.WaitNext:
            // The timer drops by frame time, and the switch happens only once it is below zero; a
            // wait of 0.01 at 60 frames per second ends after one frame.
            waitTimer -= Time.deltaTime;
            if (waitTimer < 0) {
                state = next;
            }
            break;
            
        case AttackState.End:
            break;
        }
    }
    
    /// <summary>
    /// Returns -1 before damage is shown and 99999 afterwards, which is what the combo count in
    /// ShowDamageCount reads.
    /// </summary>
    public override int GetTargetId() {
        return this.showCountPanelId;
    }
    
    /// <summary>
    /// Pauses the attacker, its bullet and every player panel, since all three can be animating
    /// during this attack.
    /// </summary>
    public override void SetPause(bool pause) {
        if (this.attackerPanel != null) {
            this.attackerPanel.PauseAnimation(pause);
        }
        
        if (this.bullet != null) {
            this.bullet.SetPause(pause);
        }
        
        List<MonsterPanel2D> monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
        for (int i = 0; i < monsterPanels.Count; i++) {
            monsterPanels[i].PauseAnimation(pause);
        }
    }
    
    /// <summary>
    /// Missing references return false silently. A dead attacker also sends OnAttackCancel, so
    /// enemy listeners learn that the attack did not land.
    /// </summary>
    private bool CheckValidation() {
        if (this.attacker == null || this.attackerPanel == null) {
            return false;
        }
        
        if (this.attacker.GetHP() <= 0) {
            MissionMessageProxy.SendToEnemy(MissionMessage.OnAttackCancel, null, attackerPanel);
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// Ends the bullet and drops the reference, so a second call or a later SetPause does nothing
    /// to it.
    /// </summary>
    private void ClearAttacker() {
        if (this.bullet != null) {
            this.bullet.OnEndBullet();
            this.bullet = null;
        }
    }
    
    // スキルボーナスコインチェック
    private void CheckSkillBounusCoin() {
        // When AlwaysGreenCoin is set, the silver bonus is paid as green instead. For example, a
        // silver bonus of 2 and a green bonus of 1 gives 2 silver and 1 green normally, but 0
        // silver and 3 green under that flag.
        bool alwaysGreen = MissionGlobal.Attack.AlwaysGreenCoin;
        
        int silver = 0;
        int green = 0;
        
        if (!alwaysGreen) {
            silver += MissionGlobal.Skill.EnemyCoin.GetAttackEnemyBonusSilverCoin();
        }
        else {
            green += MissionGlobal.Skill.EnemyCoin.GetAttackEnemyBonusSilverCoin();
        }
        green += MissionGlobal.Skill.EnemyCoin.GetAttackEnemyBonusGreenCoin();
        
        // ドロップ演出
        for (int i = 0; i < silver; i++) {
            MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget(attackerPanel, attackerPanel.DropCoinPosition, DropObjectType.CoinSilver);
        }
        
        for (int i = 0; i < green; i++) {
            MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget(attackerPanel, attackerPanel.DropCoinPosition, DropObjectType.CoinGreen);
        }
    }
    
    private void DebugLog(AttackLogicResult damage, EnemyMonsterInfo attacker) {
        string log = string.Format("ENEMY {0}(AP={1},ATTR={2}) : DAMAGE={3}, ADD_RATIO={4}, CRITICAL={5}({6}%)",
            attacker.GetMaster().ViewName,
            attacker.AttackPoint,
            attacker.Attribute,
            damage.Damage,
            damage.AdditionalRatio,
            damage.IsCritical,
            damage.CriticalPoint);
    }
}
