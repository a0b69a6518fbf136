/*
 * Works out the result of one hit in battle and stores it in an AttackLogicResult. There are three
 * kinds of hit: a player monster hitting an enemy, an enemy hitting the whole player team, and a
 * confused player monster hitting its own team. Each attack method starts from the attacker's
 * attack point, adds a flat skill bonus, and multiplies skill, leader-skill, enemy-skill,
 * random-spread, critical, combo and sometimes attribute factors into AdditionalRatio. It then
 * calls Calc to turn that into integer damage. The attribute, affinity, combo-rate and font-colour
 * helpers are public statics that the attack methods and AttackController also use. All skill
 * state is read through MissionGlobal at call time.
 */
using UnityEngine;

public class AttackLogic
{
    public AttackLogic()
    {
    }

    /// <summary>
    /// Scan order for GetProfitableAttribute. On a tie the earlier entry wins, because only a
    /// strictly greater rate replaces the current best.
    /// </summary>
    public static int[] ConstAttributes = new int[]
    {
        MonsterDefines.Attribute.A_FIRE,
        MonsterDefines.Attribute.A_WATER,
        MonsterDefines.Attribute.A_WOOD,
        MonsterDefines.Attribute.A_LIGHT,
        MonsterDefines.Attribute.A_DARK,
        MonsterDefines.Attribute.A_NONE
    };

    // 攻撃ロジック
    public static AttackLogicResult AttackMonster2Enemy(MonsterPanel2D attackerPanel,
                                                        EnemyPanel2D defenserPanel,
                                                        int combo,
                                                        float damageRatio)
    {

        // Besides building the result, this method subtracts the final damage from the enemy's HP,
        // so the hit is already applied when it returns.
        MonsterInfo attackerInfo = attackerPanel.GetMonsterInfo();
        EnemyMonsterInfo enemyInfo = defenserPanel.GetMonsterInfo();

        AttackLogicResult r = new AttackLogicResult();

        // 情報系
        r.Attacker = attackerPanel;
        r.Defenser = defenserPanel;
        r.Combo = combo;
        r.OriginalAttackPoint = attackerInfo.GetAttackPoint();
        // Both sides use their skill-changed attributes, so the affinity lookup and the attribute
        // skill ratio below work on effective attributes, not base ones.
        r.Attribute = GetAttributeAfterSkills(attackerInfo);
        r.TargetAttribute = GetAttributeAfterSkills(enemyInfo);

        // スキル効果取得
        float param_atk = MissionGlobal.Skill.AttackParamRatio.GetAttackRatio(attackerInfo);
        // Keyed on r.Attribute, which must therefore be resolved first.
        float param_attr = MissionGlobal.Skill.AttackParamAttribute.GetAttributeRatio(r.Attribute);
        // The flat bonus is added to the base attack point inside Calc before the ratio is
        // applied, so it is multiplied by every factor too.
        float param_point = MissionGlobal.Skill.AttackParamPoint.GetAdditionalAttackPoint(attackerInfo);
        float param_lead = MissionGlobal.LeaderSkill.AttackRatio(attackerInfo);
        float param_enemy = MissionGlobal.EnemySkill.AttackRatioPlayer(attackerInfo, enemyInfo);
        float param_srule = MissionGlobal.SpecialRule.AttackRatio(attackerInfo);

        // 加算
        r.AdditionalPoint = param_point;

        // n倍加算
        r.AdditionalRatio = param_atk * param_attr * damageRatio * param_lead;

        // The enemy-skill and special-rule factors multiply the same ratio, and a random spread of
        // 0.95–1.05 follows. Because everything is multiplied, the order of these steps does not
        // change the product.
        r.AdditionalRatio *= param_enemy;
        r.AdditionalRatio *= param_srule;

        // ゆらぎ
        r.AdditionalRatio *= Random.Range(0.95f, 1.05f);


        // クリティカル判定
        r.CriticalPoint = MissionGlobal.Skill.CriticalParam.BoostCriticalPoint(5, attackerInfo);
        r.CriticalPoint += MissionGlobal.LeaderSkill.PinchCriticalProbability(attackerInfo);
        // Integer Random.Range excludes its upper bound and gives 0–99, so CriticalPoint is a
        // percentage. With the base 5 points, rolls 0–4 crit, a 5% chance. At 100 or more every
        // hit crits, and at 0 or less none does.
        if (Random.Range(0, 100) < r.CriticalPoint)
        {
            // On a crit the ratio gains a random 1.5–2.0 multiplier and then the leader critical
            // ratio.
            r.IsCritical = true;

            // クリティカル
            r.AdditionalRatio *= Random.Range(1.50f, 2.0f);
            r.AdditionalRatio *= MissionGlobal.LeaderSkill.CriticalAttackRatio(attackerInfo);
            if (MissionGlobal.EnemySkill.IsEnableSkill(133, attackerInfo))
            {
                // Enemy skill 133 sets the ratio to 0 after a crit. Calc then yields 0 damage,
                // while IsCritical stays true for the hit sound and colour.
                r.AdditionalRatio = 0.0f;
            }
        }
        else
        {
            r.IsCritical = false;
        }


        // コンボ
        r.AdditionalRatio *= GetComboRate(combo);
        // GetComboRate already returns 1.0 below 2 combos. The leader combo bonus likewise applies
        // only from 2 combos upward.
        if (combo > 1)
        {
            r.AdditionalRatio *= MissionGlobal.LeaderSkill.ComboAttackRatio(attackerInfo);
        }
        // Enemy skill 135 zeroes hits at or above the combo limit, and skill 143 zeroes hits below
        // 5 combos. Later multiplications cannot lift a 0 ratio back up.
        if (combo >= EnemySkillComboLimit.MAX_COMBO_LIMIT && MissionGlobal.EnemySkill.HasEnableSkill(135))
        {
            r.AdditionalRatio = 0.0f;
        }
        if (combo < 5 && MissionGlobal.EnemySkill.HasEnableSkill(143))
        {
            r.AdditionalRatio = 0.0f;
        }

        // 属性判定
        float checkRate = CompareAttribute(r.Attribute, r.TargetAttribute);

        // スキル補正
        checkRate = MissionGlobal.LeaderSkill.AttributeRevise(attackerInfo, checkRate);

        // The affinity rate is applied after the leader revision. For example, water against fire
        // is 1.3 from the table before any revision.
        r.AdditionalRatio *= checkRate;

        // SE選択
        int checkAttr = CompareAttributeAbout(r.Attribute, r.TargetAttribute);
        // Sound id 4 replaces the constructor default of 8 on a crit or an advantaged hit (table
        // rate of 1.3 or more). The advantage check uses the unrevised rate, not the
        // leader-revised one.
        if (r.IsCritical || checkAttr > 0)
        {
            r.HitSE = 4;
        }

        // 表示倍率
        if (r.AdditionalRatio >= 1.3f)
        {
            // The font size is picked from the final ratio. At 1.3 or more it is √1.3 ≈ 1.14,
            // below 0.7 it is √0.5 ≈ 0.71, and otherwise √0.8 ≈ 0.89. A plain 1.0 ratio therefore
            // lands in the middle branch.
            r.DamageFontSizeRatio = Mathf.Sqrt(1.3f);
        }
        else if (r.AdditionalRatio < 0.7f)
        {
            r.DamageFontSizeRatio = Mathf.Sqrt(0.5f);
        }
        else
        {
            r.DamageFontSizeRatio = Mathf.Sqrt(0.8f);
        }

        // ダメージ計算
        r.Calc();
        // The enemy-skill exchange may rewrite Calc's damage. The rewritten value is what gets
        // subtracted and what the big-damage test uses.
        r.Damage = MissionGlobal.EnemySkill.DamageExchange(defenserPanel, r.Damage);

        // モンスターHPを減らす
        enemyInfo.MinusHP(r.Damage);

        // 体力が限界の場合はさらに補正する
        if (enemyInfo.GetHP() < enemyInfo.LimitDownHP)
        {
            // LimitDownHP acts as an HP floor. If the subtraction drops HP below it, HP is raised
            // back to it.
            enemyInfo.SetHP(enemyInfo.LimitDownHP);
        }

        // 大ダメージ判定(HPの 33% 以上)
        if ((enemyInfo.GetHPMax() * 0.33f) < r.Damage)
        {
            // Compared against 33% of max HP, not current HP. For example, max 3000 gives a
            // threshold of 990, so 991 damage or more sets the flag.
            r.IsBigDamage = true;
        }

        // フォントの色
        r.DamageFontColor = GetDamageFont(r.Attribute, r.IsCritical) ;

        return r;
    }

    /// <summary>
    /// An enemy hit on the whole team uses a fixed 5% crit chance, no affinity and no combo. It
    /// subtracts damage from the team's shared HP and resolves the attacker's attribute last, for
    /// the font colour.
    /// </summary>
    public static AttackLogicResult AttackEnemy2Monsters(EnemyPanel2D attackerPanel, MonsterTeamInfo defenser, float damageRatio)
    {
        EnemyMonsterInfo attackerInfo = attackerPanel.GetMonsterInfo();

        AttackLogicResult r = new AttackLogicResult();

        // 情報系
        r.Attacker = attackerPanel;
        // There is no single target panel, because damage goes to the team as a whole.
        r.Defenser = null;
        r.OriginalAttackPoint = attackerInfo.GetAttackPoint();

        // スキル効果取得
        float param_atk = MissionGlobal.Skill.AttackParamEnemyRatio.GetEnemyAttackRatio();
        float param_enemy = MissionGlobal.EnemySkill.AttackRatioEnemy(attackerInfo);

        // n倍加算
        r.AdditionalRatio = param_atk * damageRatio;

        r.AdditionalRatio *= param_enemy;

        // 固定クリティカル判定
        r.CriticalPoint = 5;

        if (Random.Range(0, 100) < r.CriticalPoint)
        {
            r.IsCritical = true;
            // An enemy crit has no leader multiplier: it is just a random 1.5–2.0 and sound id 4.
            r.AdditionalRatio *= Random.Range(1.50f, 2.0f);
            r.HitSE = 4;
        }
        else
        {
            r.IsCritical = false;
        }

        // ゆらぎ
        r.AdditionalRatio *= Random.Range(0.95f, 1.05f);

        r.Calc();

        // スキル補正
        r.Damage = MissionGlobal.Skill.AttackParamEnemyRatio.DamageExchange(r.Damage);
        // While the controller's NoDamageTime is still positive, enemy damage is zeroed after
        // every other factor. UpdateSequece counts that time down.
        if (MissionGlobal.Attack.NoDamageTime > 0.0f)
        {
            r.Damage = 0;
        }

        // 体力にダメージ配分
        defenser.MinusHP(r.Damage);

        // 属性
        r.Attribute = GetAttributeAfterSkills(attackerInfo);

        // フォント
        r.DamageFontColor = GetDamageFont(r.Attribute, r.IsCritical);

        return r;
    }

    /// <summary>
    /// A confused monster hitting its own team follows the monster-to-enemy ratio chain, but
    /// without the special rule, attribute affinity or enemy skills 133/135/143. It passes null as
    /// the enemy to the enemy-skill ratio and changes no HP here; it only reports Damage.
    /// </summary>
    public static AttackLogicResult AttackMonsterConfusion(MonsterPanel2D attackerPanel, MonsterTeamInfo defenser, int combo, float damageRatio)
    {
        MonsterInfo attackerInfo = attackerPanel.GetMonsterInfo();

        AttackLogicResult r = new AttackLogicResult();

        // 情報系
        r.Attacker = attackerPanel;
        r.Defenser = null;
        r.Combo = combo;
        r.OriginalAttackPoint = attackerInfo.GetAttackPoint();
        r.Attribute = GetAttributeAfterSkills(attackerInfo);

        // スキル効果取得
        float param_atk = MissionGlobal.Skill.AttackParamRatio.GetAttackRatio(attackerInfo);
        float param_attr = MissionGlobal.Skill.AttackParamAttribute.GetAttributeRatio(r.Attribute);
        float param_point = MissionGlobal.Skill.AttackParamPoint.GetAdditionalAttackPoint(attackerInfo);
        float param_lead = MissionGlobal.LeaderSkill.AttackRatio(attackerInfo);
        float param_enemy = MissionGlobal.EnemySkill.AttackRatioPlayer(attackerInfo, null);

        // 加算
        r.AdditionalPoint = param_point;

        // n倍加算
        r.AdditionalRatio = param_atk * param_attr * damageRatio * param_lead;

        r.AdditionalRatio *= param_enemy;

        // ゆらぎ
        r.AdditionalRatio *= Random.Range(0.95f, 1.05f);


        // クリティカル判定
        r.CriticalPoint = MissionGlobal.Skill.CriticalParam.BoostCriticalPoint(5, attackerInfo);
        r.CriticalPoint += MissionGlobal.LeaderSkill.PinchCriticalProbability(attackerInfo);
        if (Random.Range(0, 100) < r.CriticalPoint)
        {
            r.IsCritical = true;

            // クリティカル
            r.AdditionalRatio *= Random.Range(1.50f, 2.0f);
            r.AdditionalRatio *= MissionGlobal.LeaderSkill.CriticalAttackRatio(attackerInfo);
        }
        else
        {
            r.IsCritical = false;
        }


        // コンボ
        r.AdditionalRatio *= GetComboRate(combo);
        if (combo > 1)
        {
            r.AdditionalRatio *= MissionGlobal.LeaderSkill.ComboAttackRatio(attackerInfo);
        }

        // SE選択
        if (r.IsCritical)
        {
            r.HitSE = 4;
        }

        // ダメージ計算
        r.Calc();

        // スキル補正
        r.Damage = MissionGlobal.Skill.AttackParamEnemyRatio.DamageExchange(r.Damage);
        // The big-damage threshold here is 33% of the team's max HP.
        if ((defenser.GetHPMax() * 0.33f) < r.Damage)
        {
            r.IsBigDamage = true;
        }

        // フォントの色
        r.DamageFontColor = GetDamageFont(r.Attribute, r.IsCritical) ;

        return r;
    }

    // 攻撃優先順位取得
    public static EnemyMonsterInfo GetAttackTargetByPriorityLogic(EnemyTeamInfo enemies, MonsterInfo attacker)
    {
        // Returns the first enemy in team order whose HP is above 0, without consulting the
        // attacker. If the team is empty or every enemy is at 0 HP or below, it returns null.
        EnemyMonsterInfo e = null;
        for (int i = 0; i < enemies.Count(); i++)
        {
            EnemyMonsterInfo enemyInfo = enemies.GetMonster(i);
            if (enemyInfo.GetHP() > 0)
            {
                return enemyInfo;
            }
        }

        // どうしてもなかった場合、
        // とりあえずNULLで。
        return e;
    }

    // 属性補正したアトリビュート値を取得
    public static int GetAttributeAfterSkills(MonsterInfo mi)
    {
        // エネミースキルによる変化
        int attr = MissionGlobal.EnemySkill.ChangeAttribute(mi);
        // A non-zero result from a changer is an override. Enemy-skill changes take priority over
        // the player's own attribute skills, and the base attribute is used only when neither
        // applies.
        if (attr != 0)
        {
            return attr;
        }

        // 通常スキルによる変化
        attr = MissionGlobal.Skill.AttributeParam.ChangeAttribute(mi);
        if (attr != 0)
        {
            return attr;
        }

        return mi.Attribute;
    }

    // 属性補正したアトリビュート値を取得
    public static int GetAttributeAfterSkills(EnemyMonsterInfo mi)
    {
        // エネミースキルによる変化
        int attr = MissionGlobal.EnemySkill.ChangeAttributeEnemy(mi);
        // Enemy attributes can only be changed by enemy skills.
        if (attr != 0)
        {
            return attr;
        }

        return mi.Attribute;
    }

    // 属性相性倍率
    public static float CompareAttribute(int attacker, int defenser)
    {
        // スペシャルルールで上書きされていないか
        float check = MissionGlobal.SpecialRule.CompareAttribute(attacker, defenser);
        // A special-rule result of 0 or more overrides the table. A negative result means there is
        // no override.
        if (check >= 0)
        {
            return check;
        }

        // Fire beats wood, wood beats water and water beats fire at 1.3, with 0.25 in the reverse
        // direction. Light and dark deal 1.3 to each other, while they and the three elements deal
        // 0.7 to each other. Any hit involving none is 0.9, and the same attribute is 1.0. An
        // unknown attribute on either side falls through to 1.0.
        switch (attacker)
        {
            case MonsterDefines.Attribute.A_FIRE:
                switch (defenser)
                {
                    case MonsterDefines.Attribute.A_FIRE:
                        return 1.0f;
                    case MonsterDefines.Attribute.A_WATER:
                        return 0.25f;
                    case MonsterDefines.Attribute.A_WOOD:
                        return 1.3f;
                    case MonsterDefines.Attribute.A_LIGHT:
                        return 0.7f;
                    case MonsterDefines.Attribute.A_DARK:
                        return 0.7f;
                    case MonsterDefines.Attribute.A_NONE:
                        return 0.9f;
                }
                break;
            case MonsterDefines.Attribute.A_WATER:
                switch (defenser)
                {
                    case MonsterDefines.Attribute.A_FIRE:
                        return 1.3f;
                    case MonsterDefines.Attribute.A_WATER:
                        return 1.0f;
                    case MonsterDefines.Attribute.A_WOOD:
                        return 0.25f;
                    case MonsterDefines.Attribute.A_LIGHT:
                        return 0.7f;
                    case MonsterDefines.Attribute.A_DARK:
                        return 0.7f;
                    case MonsterDefines.Attribute.A_NONE:
                        return 0.9f;
                }
                break;
            case MonsterDefines.Attribute.A_WOOD:
                switch (defenser)
                {
                    case MonsterDefines.Attribute.A_FIRE:
                        return 0.25f;
                    case MonsterDefines.Attribute.A_WATER:
                        return 1.3f;
                    case MonsterDefines.Attribute.A_WOOD:
                        return 1.0f;
                    case MonsterDefines.Attribute.A_LIGHT:
                        return 0.7f;
                    case MonsterDefines.Attribute.A_DARK:
                        return 0.7f;
                    case MonsterDefines.Attribute.A_NONE:
                        return 0.9f;
                }
                break;
            case MonsterDefines.Attribute.A_LIGHT:
                switch (defenser)
                {
                    case MonsterDefines.Attribute.A_FIRE:
                        return 0.7f;
                    case MonsterDefines.Attribute.A_WATER:
                        return 0.7f;
                    case MonsterDefines.Attribute.A_WOOD:
                        return 0.7f;
                    case MonsterDefines.Attribute.A_LIGHT:
                        return 1.0f;
                    case MonsterDefines.Attribute.A_DARK:
                        return 1.3f;
                    case MonsterDefines.Attribute.A_NONE:
                        return 0.9f;
                }
                break;
            case MonsterDefines.Attribute.A_DARK:
                switch (defenser)
                {
                    case MonsterDefines.Attribute.A_FIRE:
                        return 0.7f;
                    case MonsterDefines.Attribute.A_WATER:
                        return 0.7f;
                    case MonsterDefines.Attribute.A_WOOD:
                        return 0.7f;
                    case MonsterDefines.Attribute.A_LIGHT:
                        return 1.3f;
                    case MonsterDefines.Attribute.A_DARK:
                        return 1.0f;
                    case MonsterDefines.Attribute.A_NONE:
                        return 0.9f;
                }
                break;
            case MonsterDefines.Attribute.A_NONE:
                switch (defenser)
                {
                    case MonsterDefines.Attribute.A_FIRE:
                        return 0.9f;
                    case MonsterDefines.Attribute.A_WATER:
                        return 0.9f;
                    case MonsterDefines.Attribute.A_WOOD:
                        return 0.9f;
                    case MonsterDefines.Attribute.A_LIGHT:
                        return 0.9f;
                    case MonsterDefines.Attribute.A_DARK:
                        return 0.9f;
                    case MonsterDefines.Attribute.A_NONE:
                        return 1.0f;
                }
                break;
        }

        return 1.0f;
    }

    // 有利/不利の大まかな判定
    public static int CompareAttributeAbout(int attacker, int defenser)
    {
        // Returns 1 for advantage (1.3 or more) and -1 for 0.5 or less, which in the table means
        // only the 0.25 entries. Everything else returns 0.
        if (CompareAttribute(attacker, defenser) >= 1.3f)
        {
            return 1;
        }
        else if (CompareAttribute(attacker, defenser) <= 0.5f)
        {
            return -1;
        }
        return 0;
    }

    // 有利属性を取得
    public static int GetProfitableAttribute(int defenser)
    {
        // Keeps the attribute with the highest rate. Against light, fire, water and wood give 0.7,
        // light gives 1.0 and dark gives 1.3, so dark is returned. If every rate is 0 or less,
        // which only a special rule could cause, fire is returned.
        float probably = 0.0f;
        float check = 0.0f;
        int ret = MonsterDefines.Attribute.A_FIRE;
        int att = MonsterDefines.Attribute.A_FIRE;
        for (int i = 0; i < ConstAttributes.Length; i++)
        {
            att = ConstAttributes[i];
            check = CompareAttribute(att, defenser);
            if (check > probably)
            {
                probably = check;
                ret = att;
            }
        }

        return ret;
    }

    // コンボ補正値
    public static float GetComboRate(int comboNum)
    {
        // Zero, negative and single combos give 1.0. With the combo skill, 2–9 combos rise from
        // 1.1 to 2.2 and 10 or more give 2.4. Without it, 2–9 rise from 1.05 to 1.95 and 10 or
        // more give 2.0.
        if ( comboNum < 2)
        {
            return 1.0f;
        }

        if ( MissionGlobal.Skill.Combo.EnableComboSkill() )
        {
            if ( comboNum >= 10 )
            {
                return 2.4f;
            }
            switch ( comboNum )
            {
                case 2:
                    return 1.1f;
                case 3:
                    return 1.3f;
                case 4:
                    return 1.5f;
                case 5:
                    return 1.7f;
                case 6:
                    return 1.8f;
                case 7:
                    return 1.9f;
                case 8:
                    return 2.0f;
                case 9:
                    return 2.2f;
            }
        }
        else
        {
            if ( comboNum >= 10 )
            {
                return 2.0f;
            }
            switch ( comboNum )
            {
                case 2:
                    return 1.05f;
                case 3:
                    return 1.15f;
                case 4:
                    return 1.4f;
                case 5:
                    return 1.6f;
                case 6:
                    return 1.7f;
                case 7:
                    return 1.8f;
                case 8:
                    return 1.9f;
                case 9:
                    return 1.95f;
            }
        }


        return 1.0f;
    }

    // ダメージフォントの色を取得
    public static Color GetDamageFont(int attr, bool IsCritical)
    {
        // A crit colour takes precedence over the attribute colour. Unknown attributes get the
        // same colour as none.
        if ( IsCritical )
        {
            return FontDefines.DamageColorCritical;
        }

        switch ( attr )
        {
            case MonsterDefines.Attribute.A_DARK:
                return FontDefines.DamageColorDark;
            case MonsterDefines.Attribute.A_FIRE:
                return FontDefines.DamageColorFire;
            case MonsterDefines.Attribute.A_LIGHT:
                return FontDefines.DamageColorLight;
            case MonsterDefines.Attribute.A_NONE:
                return FontDefines.DamageColorNothing;
            case MonsterDefines.Attribute.A_WATER:
                return FontDefines.DamageColorWater;
            case MonsterDefines.Attribute.A_WOOD:
                return FontDefines.DamageColorWood;
        }
        return FontDefines.DamageColorNothing;
    }

    // スキル時の演出大きさを取得する
    public static EffectScale GetEffectScale(MonsterInfo attacker, float damageRatio)
    {
        // Big is chosen when any attack buff is active (a ratio above 1 or a flat bonus above 0),
        // and it is checked first so a buff outweighs a penalty. Small is chosen for a reduced
        // damageRatio or attack ratio, and Normal otherwise. Enemy skills, special rules and
        // combos are not considered.
        EffectScale scale = EffectScale.Normal;

        // スキル効果取得
        float param_atk = MissionGlobal.Skill.AttackParamRatio.GetAttackRatio(attacker);
        float param_attr = MissionGlobal.Skill.AttackParamAttribute.GetAttributeRatio(GetAttributeAfterSkills(attacker));
        float param_point = MissionGlobal.Skill.AttackParamPoint.GetAdditionalAttackPoint(attacker);
        float param_lead = MissionGlobal.LeaderSkill.AttackRatio(attacker);

        if (param_atk > 1.0f || param_attr > 1.0f || param_point > 0.0f || param_lead > 1.0f)
        {
            scale = EffectScale.Big;
        }
        else if (damageRatio < 1.0f || param_atk < 1.0f)
        {
            scale = EffectScale.Small;
        }

        return scale;
    }
}


/// <summary>
/// Holds one hit's inputs and results. Attack methods multiply factors into AdditionalRatio, which
/// therefore starts at 1.
/// </summary>
public class AttackLogicResult
{
    public AbstractMonsterPanel2D Attacker;
    public AbstractMonsterPanel2D Defenser;

    public AttackLogicResult()
    {
        AdditionalRatio = 1.0f;
        DamageFontSizeRatio = 1.0f;
        // The default hit sound id. Attack methods switch it to 4 for crits or advantaged hits.
        HitSE = 8;

        TargetAttribute = 0;

    }

    public int Damage
    {
        get;
        set;
    }

    public int OriginalAttackPoint
    {
        get;
        set;
    }

    public Color DamageFontColor
    {
        get;
        set;
    }
    public float DamageFontSizeRatio
    {
        get;
        set;
    }
    public float AdditionalRatio
    {
        get;
        set;
    }
    public float AdditionalPoint
    {
        get;
        set;
    }

    public bool IsCritical
    {
        get;
        set;
    }

    public int Attribute
    {
        get;
        set;
    }
    public int TargetAttribute
    {
        get;
        set;
    }

    public bool IsBigDamage
    {
        get;
        set;
    }

    public int Combo
    {
        get;
        set;
    }
    public int CriticalPoint
    {
        get;
        set;
    }
    public int HitSE
    {
        get;
        set;
    }

    public void Calc()
    {
        // The int cast truncates toward zero; for example, (1000 + 50) × 1.237 = 1298.85 gives
        // 1298. Negative results are clamped to 0. Call this only after the bonus and ratio are
        // final.
        Damage = (int)((OriginalAttackPoint + AdditionalPoint) * AdditionalRatio);
        if (Damage < 0)
        {
            Damage = 0;
        }
    }
}
