/// <summary>
/// 個別オーバーレイ表現を行わない実装群
/// 個別実装を行う場合は該当のファイルを消し、
/// 毎回すべての敵が影響を受けるように実装しなおすこと
/// MissionGlobal.Skill.RegisterEnemyの追加忘れも忘れないよう注意
/// </summary>
using System;
using UnityEngine;

/// <summary>
/// 回復妨害
/// </summary>
public class EnemySkillAttackForHeal : AbstractEnemySkill
{

    /// <summary>
    /// Fires once on the first attack start while the owner is alive. After that, successful
    /// attacks heal the owner, and continue or death cancels the effect.
    /// </summary>
    public override void OnMessage(MissionMessage type, object msg)
    {
        switch (type)
        {
            //●攻撃開始時
            case MissionMessage.OnAttackStart:
                { 
                    // Returning here has the same effect as break, since nothing follows the
                    // switch.
                    if (MissionGlobal.Skill.State.IsStopEnemySkill()) return;

                    if(Owner.GetMonsterInfo().GetHP() <=0) break;

                    // IsEndSkill stays true after ForceCancel, so the skill fires at most once
                    // until ForceReset clears it.
                    if (!this.IsEnable && !this.IsEndSkill)
                    {
                        this.IsEnable = true;
                        this.IsEndSkill = true;

                        //回復阻害が掛かったら、リーダースキルアイコンが消える
                        MissionGlobal.Skill.ReturnHeal.ForceCancel();

                        // The heart icon appears only when the cut-in ends, through
                        // EndCutInAnimation.
                        this.StartCutInAnimation(null, EndCutInAnimation);
                    }
                }
                break;
            //●攻撃を受けた時(撃破時を除く)
            case MissionMessage.OnAttackEndSuccess:
                // Heals only while enabled, and only when msg is an AttackLogicResult; any other
                // payload is ignored.
                if (IsEnable)
                {
                    AttackLogicResult res = msg as AttackLogicResult;
                    if (res == null) break;

                    attackForHeal(res.Damage);
                }
                break;

            //●スキル効果検知
            case MissionMessage.OnContinue:
            // Both continuing and the owner's death hide the heart icon and stop further healing.
            case MissionMessage.OnDead:
                this.ForceCancel();
                break;
            default: break;
        }
    }

    /// <summary>
    /// スキルを強制キャンセルする
    /// </summary>
    public override void ForceCancel()
    {
        // Hides the icon only if the skill was active, so repeated calls do nothing.
        if (this.IsEnable)
        {
            this.IsEnable = false;
            EnemySkillIconUtil.SetVisibleHeartIcon(false, this.Owner);
        }
    }

    public override void ForceCancel(MonsterPanel2D target)
    { }


    public override bool IsTarget(MonsterInfo mi) { return false; }

    /// <summary>
    /// カットイン演出終了時にアイコンを表示する
    /// </summary>
    public void EndCutInAnimation()
    {
        EnemySkillIconUtil.SetVisibleHeartIcon(true, this.Owner);
    }

    ////専用関数///////////
    /// <summary>
    /// 味方から攻撃を受けたらダメージが回復する
    /// </summary>
    /// <param name="damage"></param>
    void attackForHeal(int damage)
    {
        // Heal is the damage times SkillValue percent, rounded up. For example, damage 7 with
        // SkillValue 30 gives 7*30*0.01 = 2.1, which becomes 3, so any positive result heals at
        // least 1.
        int healPoint = Mathf.CeilToInt((float)damage * this.SkillValue * 0.01f);
        this.Owner.GetMonsterInfo().PlusHP(healPoint);

        Vector3 pos = this.Owner.gameObject.transform.position;
        // Places the heal number at a random point around the owner: x from pos.x-110 to pos.x+50
        // and y from pos.y-110 to pos.y+80.
        Vector3 p = new Vector3(UnityEngine.Random.Range(pos.x - 80, pos.x + 80) - 30, UnityEngine.Random.Range(pos.y - 60, pos.y + 130) - 50, 0);
        MissionGlobal.Stage.GUI2D.EffectObjectPool.PutCounterEffect(p, healPoint, FontDefines.HealColor, 1f, false);
    }
}

/// <summary>
/// 攻撃スピードアップ
/// </summary>
public class EnemySkillAttackSpeedUp : AbstractEnemySkill
{
    /// <summary>
    /// Fires once at the first round start it sees. This class itself only sets the flags and plays
    /// the cut-in; no attack value is changed here.
    /// </summary>
    public override void OnMessage(MissionMessage type, object msg)
    {
        switch (type)
        {
            //●ラウンド開始時
            case MissionMessage.OnRoundStart:
                {
                    if (MissionGlobal.Skill.State.IsStopEnemySkill()) return;

                    if (!this.IsEnable && !this.IsEndSkill)
                    {
                        this.IsEndSkill = true;
                        this.IsEnable = true;

                        this.StartCutInAnimation(null, EndCutInAnimation);
                    }
                }
                break;

            //●スキル効果検知
            case MissionMessage.OnContinue:
            case MissionMessage.OnDead:
                this.ForceCancel();
                break;
            default: break;
        }
    }

    /// <summary>
    /// スキルを強制キャンセルする
    /// </summary>
    public override void ForceCancel()
    {
        // Only clears IsEnable; unlike the heal skill, there is no icon to hide.
        if (this.IsEnable)
        {
            this.IsEnable = false;
        }
    }

    public override void ForceCancel(MonsterPanel2D target) { }


    public override bool IsTarget(MonsterInfo mi) { return false; }

    /// <summary>
    /// Passed as the cut-in end callback; it has no work to do.
    /// </summary>
    public void EndCutInAnimation()
    {

    }
}
