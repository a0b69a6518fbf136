using UnityEngine;

/// <summary>
/// スキル発動チケットボックス.
/// </summary>
public class ChanceBox : AbstractDropObject
{
    public enum ChoiceType
    {
        /// <summary>ランダム.</summary>
        Random = 0,
        /// <summary>現在ラウンドのモンスター.</summary>
        RoundId,
    }

    /// <summary>
    /// スキルレベルの指定がない.
    /// </summary>
    public const int NO_SKILL_LEVEL = -1;

    /// <summary>
    /// スキル取得方法.
    /// </summary>
    public ChoiceType Choice = ChoiceType.RoundId;
    /// <summary>
    /// スキル取得対象のスキルレベル.
    /// </summary>
    public int SkillLevel = NO_SKILL_LEVEL;

    /// <summary>
    /// Pool reuse restores the same defaults as the field initializers, RoundId and NO_SKILL_LEVEL,
    /// so a box never keeps the choice or level of its previous drop.
    /// </summary>
    public override void ResetParams()
    {
        base.ResetParams();
        this.SkillLevel = NO_SKILL_LEVEL;
        this.Choice = ChoiceType.RoundId;
    }

    public override DropObjectType GetDropObjectType()
    {
        return DropObjectType.ChanceBox;
    }

    /// <summary>
    /// ドロップSEID取得
    /// </summary>
    /// <returns>ドロップ時のSEID</returns>
    public override int GetSEIdDrop()
    {
        return 2;
    }

    /// <summary>
    /// 取得SEID取得
    /// </summary>
    /// <returns>取得時のSEID</returns>
    public override int GetSEIdCollect()
    {
        return 3;
    }
}
