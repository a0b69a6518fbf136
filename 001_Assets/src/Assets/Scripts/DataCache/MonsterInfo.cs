/*
 * Wraps a server MessageMonsterInfo together with master data looked up from the data tables, and
 * exposes level, exp, skills, team role flags and derived stats. The constructor stores the
 * message, resolves the monster, skill, leader skill and enemy skill rows, and hands the monster
 * and skill rows to SetMaster. Update then recomputes GrowthPoint and the exp fields from
 * DataTableUtility. HP and attack interpolate between the master's first and last values by
 * GrowthPoint, so they read the first values until Update has run. The role flags are plain state
 * that ClearMenuFlags resets and SetLeaderFlags and SetHelper set.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class MonsterInfo : AbstractMonsterInfo
{
    public int AdditionalMaxHP;
    /// <summary>
    /// Multiplies the HP after AdditionalMaxHP is added; 1 leaves it unchanged, and it is applied
    /// only when master data is set.
    /// </summary>
    public float AdditionalMaxHPRatio = 1f;

    public MessageMonsterInfo MyInfo { get; private set; }
    public int Level { get { return MyInfo.Level; } }
    public int Exp { get { return MyInfo.Exp; } }
    public int SkillLevel { get { return MyInfo.SkillLevel; } }
    public int BattlePos { get; set; }    // 所持モンスターのリストにおけるモンスターの編成状態
    public float GrowthPoint { get; private set; }
    public int TotalExpToNextLevel { get; private set; }
    public int ExpToNextLevel { get; private set; }
    public long CreateDate { get { return MyInfo.GotAt; } }
    public int MaxHp { get { return GetHPMax(); } }
    public int AttackPoint { get { return GetAttackPoint(); } }
    public int SellPrice { get { return MyInfo.SellPrice; } }
    public bool Leader { get; set; }
    public bool TeamMember { get; set; }              // 編成済みの味方モンスターか
    public bool SupportMember { get; set; }           // ヘルパー or 友達のサポートモンスター
    public bool Helper { get; private set; }          // フレンドのヘルパーモンスター
    public bool LeaderSelectable { get; set; }        // リーダー交代処理中に選択可能か
    /// <summary>
    /// Compares against the level cap for this Rarity in MonsterLevelMaxTable.Data; reaching or
    /// passing the cap counts as max.
    /// </summary>
    public bool IsLevelMax { get { return Level >= MonsterLevelMaxTable.Data[Rarity]; } }
    /// <summary>
    /// A skill level of 10 or more counts as max.
    /// </summary>
    public bool IsSkillLevelMax { get { return SkillLevel >= 10; } }
    public bool IsFriend { get; set; }    // フレンドのヘルパーモンスター
    public bool IsFavorite { get { return MonsterFavoriteUtility.Contains(Uid); } }

    // リーダースキル情報オブジェクト
    public DataLeaderSkillRow LeaderSkill { get; private set; }

    // リーダースキル ID
    public override int LeaderSkillId { get { return MyInfo.LeaderSkillId; } }

    // リーダースキル名称
    public override string LeaderSkillName { get { return HasLeaderSkill ? LeaderSkill.name : string.Empty; } }

    // リーダースキル説明
    public override string LeaderSkillDesc { get { return HasLeaderSkill ? LeaderSkill.info_text : string.Empty; } }

    // リーダースキル説明（ミッション画面用の短い説明文）
    public override string LeaderSkillShortDesc { get { return HasLeaderSkill ? LeaderSkill.info_mission : string.Empty; } }

    // リーダースキルの効果値
    public override int LeaderSkillEffect { get { return MyInfo.LeaderSkillEffect; } }

    // リーダースキルを持つか？
    public override bool HasLeaderSkill { get { return LeaderSkill != null; } }

    // 敵スキル情報オブジェクト
    public DataEnemySkillRow EnemySkill { get; private set; }

    // 敵スキル ID
    public override int EnemySkillId { get { return HasEnemySkill ? EnemySkill.id : 0; } }

    // 敵スキル名称
    public override string EnemySkillName { get { return HasEnemySkill ? EnemySkill.name : string.Empty; } }

    // 敵スキル説明
    public override string EnemySkillDesc { get { return HasEnemySkill ? EnemySkill.info_text : string.Empty; } }

    // 敵スキルを持つか？
    public override bool HasEnemySkill { get { return EnemySkill != null; } }

    public MonsterInfo(MessageMonsterInfo info)
    {
        // MyInfo must be set first because Uid and the leader skill lookup both read from it.
        MyInfo = info;
        Uid = MyInfo.Id;
        ClearMenuFlags();

        DataMonsterRow dataMonster = DataTableUtility.GetMonsterData(info.MonsterId);
        // The skill row comes from the monster row's skill_id, not from the message.
        DataSkillRow dataSkill = DataTableUtility.GetSkillData(dataMonster.skill_id);

        // The leader skill uses the message's id while the enemy skill uses the monster row's id;
        // a lookup that yields null makes HasLeaderSkill or HasEnemySkill false, and the name and
        // text getters then return empty strings.
        LeaderSkill = DataTableUtility.GetLeaderSkillData(MyInfo.LeaderSkillId);
        EnemySkill = DataTableUtility.GetEnemySkillData(dataMonster.enemy_skill_id);
        SetMaster(new MasterMonsterInfo(dataMonster, dataSkill));
    }

    /// <summary>
    /// 成長値と次のレベルまでの経験値を更新する
    /// </summary>
    public void Update()
    {
        // Call after the message's level or exp changes; MaxHp and AttackPoint read GrowthPoint,
        // which stays 0 until this runs.
        GrowthPoint = DataTableUtility.GetGrowthPoint(this);
        TotalExpToNextLevel = DataTableUtility.GetExp(Level + 1, this);
        int currentExp = DataTableUtility.GetExp(Level, this);
        // Takes the difference of the two GetExp results, e.g. 500 for Level+1 and 300 for Level
        // gives ExpToNextLevel 200 while TotalExpToNextLevel stays 500.
        ExpToNextLevel = TotalExpToNextLevel - currentExp;
    }

    /// <summary>
    /// 全ての状態フラグをクリアする
    /// </summary>
    public void ClearMenuFlags()
    {
        Leader = false;
        TeamMember = false;
        SupportMember = false;
        LeaderSelectable = false;
        Helper = false;
        IsFriend = false;
    }

    /// <summary>
    /// リーダーフラグを設定する
    /// </summary>
    /// <param name="flag"></param>
    public void SetLeaderFlags(bool flag)
    {
        Leader = flag;
        // The leader cannot be picked as the new leader; every non-leader becomes selectable.
        LeaderSelectable = !Leader;
    }

    /// <summary>
    /// ヘルパーモンスターフラグを設定する
    /// </summary>
    public void SetHelper()
    {
        Helper = true;
    }

    #region AbstractMonsterInfo

    public override int GetHPMax()
    {
        if (master != null)
        {
            // Mathf.Lerp clamps its factor to 0..1, so GrowthPoint is read as a percentage from 0
            // to 100 and anything above 100 gives LastHp.
            float hp = Mathf.Lerp(master.FirstHp, master.LastHp, GrowthPoint * 0.01f);
            // Example: FirstHp 100, LastHp 300 and GrowthPoint 50 give 200; with AdditionalMaxHP
            // 20 and a ratio of 1.5 the result is (200 + 20) * 1.5 = 330, truncated toward zero.
            return (int)((hp + AdditionalMaxHP) * AdditionalMaxHPRatio);
        }
        else
        {
            // Without master data a base of 10 is used and the ratio is not applied.
            return 10 + AdditionalMaxHP;
        }
    }

    public override int GetAttackPoint()
    {
        if (master != null)
        {
            // Uses the same interpolation as HP but adds no bonus; the cast truncates, so 149.9
            // becomes 149.
            float AttackPoint = Mathf.Lerp(master.FirstAttackPoint, master.LastAttackPoint, GrowthPoint * 0.01f);
            return (int)(AttackPoint);
        }
        else
        {
            return 10;
        }
    }

    public override int GetDefensePoint()
    {
        return 0;
    }

    public override int GetAttackTurnMax()
    {
        int at = 3;
        if (master != null)
        {
            // AttackTurnExtend can lower the count, and any result of 0 or below is raised to 1,
            // e.g. AttackTurn 2 with an extend of -3 gives 1.
            at = master.AttackTurn + AttackTurnExtend;
        }
        return at <= 0 ? 1 : at;
    }

    #endregion
}
