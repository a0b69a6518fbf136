/// <summary>
/// 敵専用のスキルスクリプトの場合の基底クラス
/// </summary>
/// <remarks>
/// - 敵専用進行に必要な関数・メンバを定義
/// - 敵専用進行の場合は、MissionMessageListenerの定義を持たせるのを強制する
/// </remarks>
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Subclasses in this document react to mission messages through OnMessage, using IsEnable and
/// IsEndSkill as a one-shot latch per round.
/// </summary>
public abstract class AbstractEnemySkill : MessageListener
{
    /// <summary>
    /// EnemySkillAttackForHeal reads SkillValue as a percentage of damage taken.
    /// </summary>
    public int SkillId;
    public int SkillValue;
    public int SkillValueSub;
    public string SkillName;
    public string SkillDesc;
    /// <summary>
    /// Compared against MissionGlobal.Mission.CurrentRoundId by IsCurrentRound.
    /// </summary>
    public int RoundId;
    /// <summary>
    /// Enemy panel that owns this skill; the cut-in takes its image, name and rarity from it, and
    /// subclasses check its HP.
    /// </summary>
    public EnemyPanel2D Owner;

    /// <summary>
    /// Set together with IsEnable when a skill fires; ForceCancel in the subclasses clears only
    /// IsEnable, so this flag keeps the skill from firing again until ForceReset.
    /// </summary>
    public bool IsEndSkill;
    /// <summary>
    /// True while the effect is active; subclasses check it before applying effects, such as
    /// healing, and before hiding icons on cancel.
    /// </summary>
    public bool IsEnable;

    public EnemySkillManager Parent;

    /// <summary>
    /// 現在のラウンドであるかどうか
    /// </summary>
    public bool IsCurrentRound
    {
        get
        {
            if (this.RoundId == MissionGlobal.Mission.CurrentRoundId) return true;
            else return false;
        }
    }

    /// <summary>
    /// 判定防止用の変数をリセットする
    /// </summary>
    /// <remarks>RoundManagerから呼び出されるためoverrideは行わないこと</remarks>
    public void ForceReset()
    {
        // Clearing both flags lets a subclass's trigger condition (!IsEnable && !IsEndSkill) pass
        // again.
        this.IsEnable = false;
        this.IsEndSkill = false;
    }

    public abstract void OnMessage(MissionMessage type, object msg);

	// スキルを強制キャンセルする
    public abstract void ForceCancel();

    // 特定モンスターに対してスキルを強制キャンセルする
    // 同じスキルの単体版と範囲版を使えるモンスターがいた場合に
    // 範囲版スキルは単体版スキル+モンスター対象など個別キャンセルしたくなるので作成
    public abstract void ForceCancel(MonsterPanel2D target);
    /// <summary>
    /// Subclasses in this document return false for every monster.
    /// </summary>
    public abstract bool IsTarget(MonsterInfo mi);

    /// <summary>
    /// Sets the named icon on every enemy panel on the stage, not just on Owner.
    /// </summary>
    protected void SetVisibleIconAllEnemy(bool visible, string icon)
    {
        List<EnemyPanel2D> panels = MissionGlobal.Stage.GUI2D.EnemyPanels;
        for (int i = 0; i < panels.Count; ++i)
        {
            EnemyPanel2D panel = panels[i];
            panel.SkillIcons.SetVisible(icon, visible);
        }
    }

    protected void SetVisibleIconAllMonster(bool visible, string icon)
    {
        List<MonsterPanel2D> panels = MissionGlobal.Stage.GUI2D.MonsterPanels;
        for (int i = 0; i < panels.Count; ++i)
        {
            MonsterPanel2D panel = panels[i];
            panel.SkillIcons.SetVisible(icon, visible);
        }
    }

    /// <summary>
    /// Unlike SetVisibleIconAllMonster, this pops the icon on each panel instead of setting its
    /// visibility.
    /// </summary>
    protected void PopIconAllMonster(string icon)
    {
        List<MonsterPanel2D> panels = MissionGlobal.Stage.GUI2D.MonsterPanels;
        for (int i = 0; i < panels.Count; ++i)
        {
            MonsterPanel2D panel = panels[i];
            panel.SkillIcons.PopIcon(icon);
        }
    }

    protected void UnPopIconAllMonster()
    {
        List<MonsterPanel2D> panels = MissionGlobal.Stage.GUI2D.MonsterPanels;
        for (int i = 0; i < panels.Count; ++i)
        {
            MonsterPanel2D panel = panels[i];
            panel.SkillIcons.UnPopIcon();
        }
    }

    /// <summary>
    /// Builds a normal-length enemy-skill cut-in from SkillName and SkillDesc and hands both
    /// callbacks to the stage's SkillCutIn.
    /// </summary>
    protected void StartCutInAnimation(
		SkillCutInParam.SkillCutInCallBack start,
        SkillCutInParam.SkillCutInCallBack end)
    {
        SkillCutInParam param = new SkillCutInParam();
        param.SkillName = SkillName;
        param.Detail = SkillDesc;
        param.CutInTime = SkillCutInParam.CutInTimeDefine.Normal;
        param.CutInType = SkillCutInParam.CutInTypeDefine.EnemySkill;

        EnemyMonsterInfo enemy_info = this.Owner.GetMonsterInfo();
        // If the owner has no monster info, the image, name and rarity are left at their
        // SkillCutInParam defaults.
        if (enemy_info != null)
        {
            param.MonsterImageFile = enemy_info.GetMaster().ImageFile;
            param.MonsterName = enemy_info.GetMaster().ViewName;
            param.Rarity = enemy_info.Rarity;
        }

        param.StartCallBack = start;
        param.EndCallBack = end;

        MissionGlobal.Stage.GUI2D.SkillCutIn.StartCutIn(param);
    }
}
