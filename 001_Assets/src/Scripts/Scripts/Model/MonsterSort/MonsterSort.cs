/// <summary>
/// ソート用関数を定義
/// </summary>
public class MonsterInfoComparer
{
    /// <summary>
    /// Shared signature for the single-key comparers below; each returns negative, zero or positive
    /// like CompareTo.
    /// </summary>
    private delegate int DelegateComp(MonsterInfo lhs, MonsterInfo rhs);
    /// <summary>
    /// Wraps a comparer so its result is negated, turning one key's order around: a result of 1
    /// becomes -1.
    /// </summary>
    private static DelegateComp reverse(DelegateComp c)
    {
        return (lhs, rhs) => -c(lhs, rhs);
    }

    /// <summary>
    /// 属性→レア度順
    /// </summary>
    public static int CompareByAttribute(MonsterInfo lhs, MonsterInfo rhs)
    {
        // Keys are tried in order and the first non-zero result decides; later keys only break
        // ties. Example: equal attributes but rarity 4 against 3 return the rarity result, and
        // level and the rest are never checked. CreateDate comes last in every chain, so only
        // monsters with equal create dates can still compare as 0.
        DelegateComp[] comparers = 
        {	
            CompareByAttributeInside,
            CompareByRarityInside,
            CompareByLevelInside,
            CompareByAttackPointInside,
            CompareByMaxHpInside,
            CompareByCostInside,
            CompareByCreateDateInside
        };

        // 大小比較
        foreach (var comp in comparers)
        {
            var result = comp(lhs, rhs);
            if (result != 0)
            {
                return result;
            }
        }
        return 0;
    }

    /// <summary>
    /// レア度→Lv→属性順
    /// </summary>
    public static int CompareByRarity(MonsterInfo lhs, MonsterInfo rhs)
    {                              
        // Same first-non-zero chain as CompareByAttribute, with rarity then level leading.
        DelegateComp[] comparers = 
        {	
            CompareByRarityInside,
            CompareByLevelInside,
            CompareByAttributeInside,
            CompareByAttackPointInside,
            CompareByMaxHpInside,
            CompareByCostInside,
            CompareByCreateDateInside
        };

        // 大小比較
        foreach (var comp in comparers)
        {
            var result = comp(lhs, rhs);
            if (result != 0)
            {
                return result;
            }
        }
        return 0;
    }

    /// <summary>
    /// Lv→レア度順
    /// </summary>
    public static int CompareByLevel(MonsterInfo lhs, MonsterInfo rhs)
    {                                
        // Level first, then rarity and attribute, before the attack, HP, cost and create-date
        // tie-breakers.
        DelegateComp[] comparers = 
        {	
            CompareByLevelInside,
            CompareByRarityInside,
            CompareByAttributeInside,
            CompareByAttackPointInside,
            CompareByMaxHpInside,
            CompareByCostInside,
            CompareByCreateDateInside
        };

        // 大小比較
        foreach (var comp in comparers)
        {
            var result = comp(lhs, rhs);
            if (result != 0)
            {
                return result;
            }
        }
        return 0;
    }

    /// <summary>
    /// HP→レア度→属性→攻撃力→Lv順
    /// </summary>
    public static int CompareByMaxHp(MonsterInfo lhs, MonsterInfo rhs)
    {                               
        // HP leads, followed by rarity, attribute and attack; level comes after attack here,
        // unlike in the attribute and rarity sorts.
        DelegateComp[] comparers = 
        {	
            CompareByMaxHpInside,
            CompareByRarityInside,
            CompareByAttributeInside,
            CompareByAttackPointInside,
            CompareByLevelInside,
            CompareByCostInside,
            CompareByCreateDateInside
        };

        // 大小比較
        foreach (var comp in comparers)
        {
            var result = comp(lhs, rhs);
            if (result != 0)
            {
                return result;
            }
        }
        return 0;
    }

    /// <summary>
    /// 攻撃力→攻撃回数→レア度→属性→Lv順
    /// </summary>
    public static int CompareByAttackPoint(MonsterInfo lhs, MonsterInfo rhs)
    {                               
        // Attack per turn leads; ties go to the reversed attack-turn key, which ranks the monster
        // with more default attack turns as the smaller one. Example: 3 turns against 2 gives 1
        // from the inner comparer and -1 after reverse.
        DelegateComp[] comparers = 
        {	
            CompareByAttackPointInside,
            reverse(CompareByAttackCoinInside),
            CompareByRarityInside,
            CompareByAttributeInside,
            CompareByLevelInside,
            CompareByMaxHpInside,
            CompareByCostInside,
            CompareByCreateDateInside
        };

        // 大小比較
        foreach (var comp in comparers)
        {
            var result = comp(lhs, rhs);
            if (result != 0)
            {
                return result;
            }
        }
        return 0;
    }

    /// <summary>
    /// コスト→レア度順
    /// </summary>
    public static int CompareByCost(MonsterInfo lhs, MonsterInfo rhs)
    {                                
        // Cost first, then rarity and attribute; level comes before attack here.
        DelegateComp[] comparers = 
        {	
            CompareByCostInside,
            CompareByRarityInside,
            CompareByAttributeInside,
            CompareByLevelInside,
            CompareByAttackPointInside,
            CompareByMaxHpInside,
            CompareByCreateDateInside
        };

        // 大小比較
        foreach (var comp in comparers)
        {
            var result = comp(lhs, rhs);
            if (result != 0)
            {
                return result;
            }
        }
        return 0;
    }

    /// <summary>
    /// 入手順順
    /// </summary>
    public static int CompareByCreateDate(MonsterInfo lhs, MonsterInfo rhs)
    {
        // Create date is the only key, so equal dates compare as 0.
        return CompareByCreateDateInside(lhs, rhs);
    }

    /// <summary>
    /// 種類
    /// </summary>
    public static int CompareBySpecies(MonsterInfo lhs, MonsterInfo rhs)
    {                                
        // Species leads, so with its inverted key a higher Species value ranks as smaller.
        DelegateComp[] comparers = 
        {	
            CompareBySpeciesInside,	
            CompareByRarityInside,
            CompareByAttributeInside,
            CompareByAttackPointInside,
            CompareByMaxHpInside,
            CompareByCostInside,
            CompareByCreateDateInside
        };

        // 大小比較
        foreach (var comp in comparers)
        {
            var result = comp(lhs, rhs);
            if (result != 0)
            {
                return result;
            }
        }
        return 0;
    }

    /// <summary>
    /// 攻撃回数
    /// </summary>
    public static int CompareByAttackCoin(MonsterInfo lhs, MonsterInfo rhs)
    {      
        // Unlike in CompareByAttackPoint, the attack-turn key is used here without reverse.
        DelegateComp[] comparers = 
        {	
            CompareByAttackCoinInside,
            CompareByRarityInside,
            CompareByAttributeInside,
            CompareByAttackPointInside,
            CompareByMaxHpInside,
            CompareByCostInside,
            CompareByCreateDateInside
        };
       
        // 大小比較
        foreach (var comp in comparers)
        {
            var result = comp(lhs, rhs);
            if (result != 0)
            {
                return result;
            }
        }
        return 0;
    }

    /// <summary>
    /// スキル
    /// </summary>
    public static int CompareBySkillName(MonsterInfo lhs, MonsterInfo rhs)
    {                                
        // Skill name leads; its key compares names in reverse order.
        DelegateComp[] comparers = 
        {	
            CompareBySkillNameInside,
            CompareByRarityInside,
            CompareByAttributeInside,
            CompareByAttackPointInside,
            CompareByMaxHpInside,
            CompareByCostInside,
            CompareByCreateDateInside
        };
        
        // 大小比較
        foreach (var comp in comparers)
        {
            var result = comp(lhs, rhs);
            if (result != 0)
            {
                return result;
            }
        }
        return 0;
    }

    /// <summary>
    /// お気に入り順（お気に入り→各パラメータ）
    /// </summary>
    public static int CompareByFavorite(MonsterInfo lhs, MonsterInfo rhs)
    {
        // Favorite status leads, then the same tie-breakers as CompareBySpecies.
        DelegateComp[] comparers = 
        {	
            CompareByFavoriteInside,
            CompareByRarityInside,
            CompareByAttributeInside,
            CompareByAttackPointInside,
            CompareByMaxHpInside,
            CompareByCostInside,
            CompareByCreateDateInside
        };

        // 大小比較
        foreach (var comp in comparers)
        {
            var result = comp(lhs, rhs);
            if (result != 0)
            {
                return result;
            }
        }
        return 0;
    }

    #region module

    private static int CompareByLevelInside(MonsterInfo lhs, MonsterInfo rhs)
    {
        // Level, rarity, HP, create date and cost keys use plain CompareTo, ordering low to high.
        return (lhs.Level.CompareTo(rhs.Level));
    }

    private static int CompareByAttributeInside(MonsterInfo lhs, MonsterInfo rhs)
    {
        // Result is inverted: a greater Attribute value returns -1, so attributes order from high
        // to low where the plain keys order low to high.
        var diff = lhs.Attribute.CompareTo(rhs.Attribute);
        if (diff > 0)
        {
            return -1;
        }
        if (diff < 0)
        {
            return 1;
        }
        return 0;
    }

    private static int CompareByRarityInside(MonsterInfo lhs, MonsterInfo rhs)
    {
        return (lhs.Rarity.CompareTo(rhs.Rarity));
    }

    private static int CompareByAttackPointInside(MonsterInfo lhs, MonsterInfo rhs)
    {
        // Compares attack per default attack turn, not raw attack: 300 over 3 turns ties with 200
        // over 2 turns, both 100, and the next key decides.
        return ((lhs.AttackPoint / lhs.DefaultAttackTurn).CompareTo(rhs.AttackPoint / rhs.DefaultAttackTurn));
    }

    private static int CompareByMaxHpInside(MonsterInfo lhs, MonsterInfo rhs)
    {
        return (lhs.MaxHp.CompareTo(rhs.MaxHp));
    }

    private static int CompareByCreateDateInside(MonsterInfo lhs, MonsterInfo rhs)
    {
        return (lhs.CreateDate.CompareTo(rhs.CreateDate));
    }

    private static int CompareByCostInside(MonsterInfo lhs, MonsterInfo rhs)
    {
        return (lhs.Cost.CompareTo(rhs.Cost));
    }

    private static int CompareBySpeciesInside(MonsterInfo lhs, MonsterInfo rhs)
    {
        // Like the attribute key this inverts the order, so a greater Species value returns -1.
        var diff = lhs.Species.CompareTo(rhs.Species);

        if (diff < 0)
        {
            return 1;
        }
        else if (diff > 0)
        {
            return -1;
        }
        else
        {
            return diff;
        }
    }

    private static int CompareByAttackCoinInside(MonsterInfo lhs, MonsterInfo rhs)
    {
        // diff compares rhs to lhs and the branches then flip its sign, so the net result is lhs
        // against rhs in plain ascending order, limited to -1, 0 or 1. Example: lhs with 3 turns
        // and rhs with 2 gives diff -1, and the method returns 1.
        var diff = (rhs.DefaultAttackTurn).CompareTo(lhs.DefaultAttackTurn);

        if (diff < 0)
        {
            return 1;
        }
        else if (diff > 0)
        {
            return -1;
        }
        else
        {
            return diff;
        }
    }

    private static int CompareBySkillNameInside(MonsterInfo lhs, MonsterInfo rhs)
    {
        // Arguments are swapped, so skill names order in reverse of string.CompareTo, which
        // compares by the current culture.
        return (rhs.SkillName.CompareTo(lhs.SkillName));
    }

    private static int CompareByFavoriteInside(MonsterInfo lhs, MonsterInfo rhs)
    {
        var lIsFavorite = lhs.IsFavorite;
        var rIsFavorite = rhs.IsFavorite;

        // A favorite counts as greater than a non-favorite, so with an ascending sort favorites
        // end up last; two favorites or two non-favorites tie.
        if (lIsFavorite && !rIsFavorite)
        {
            return 1;
        }
        if (!lIsFavorite && rIsFavorite)
        {
            return -1;
        }
        return 0;
    }
    #endregion
}
