/*
 * Team model that aggregates a list of monster models. Max HP, cost, attack and defense are sums
 * over members, and the refill and clear calls loop over every member. Member and GetMonsters
 * return the same live list, so edits through either change the team. Current HP and FullHP are
 * left to subclasses.
 */
using System.Collections.Generic;

/// <summary>
/// チームの抽象クラス。
/// AbstractMonsterInfoの配列を保持して応じた演算処理を返す。
/// </summary>
public abstract class AbstractTeamInfo : AbstractBasicGameParam
{
//-- var ----------------------------//

	public int AdditionalMaxHP;

	protected List<AbstractMonsterInfo> monsters = new List<AbstractMonsterInfo>();
	
	public List<AbstractMonsterInfo> Member
	{
		get{ return monsters; }
	}
	
//-- method -------------------------//

	public virtual List<AbstractMonsterInfo> GetMonsters()
	{
		return monsters;
	}

	public virtual void Clear()
	{
		monsters.Clear();
	}

	public virtual void AddMonster(AbstractMonsterInfo m)
	{
		monsters.Add(m);
	}

	public override int GetHPMax()
	{
		int max = 0;
		for (int i = 0; i < monsters.Count; i++)
		{
			max += monsters[i].GetHPMax();
		}
		// AdditionalMaxHP is added once for the whole team; members with 100 and 150 plus 20 give
		// 270.
		max += AdditionalMaxHP;
		
		return max;
	}

	public virtual int GetTotalCost()
	{
		int cost = 0;
		for (int i = 0; i < monsters.Count; i++)
		{
			cost += monsters[i].Cost;
		}

		return cost;
	}

	public override int GetAttackPoint()
	{
		int ap = 0;
		for (int i = 0; i < monsters.Count; i++)
		{
			ap += monsters[i].GetAttackPoint();
		}
		
		return ap;
	}
	
	public override int GetDefensePoint()
	{
		int dp = 0;
		for (int i = 0; i < monsters.Count; i++)
		{
			dp += monsters[i].GetDefensePoint();
		}
		
		return dp;
	}

	public void FullAtackTurn()
	{
		for (int i = 0; i < monsters.Count; i++)
		{
			monsters[i].FullAttackTurn();
		}
	}

	public void FullSkillNum()
	{
		for (int i = 0; i < monsters.Count; i++)
		{
			monsters[i].FullSkillNum();
			
		}
	}

	public void ClearSkillNum()
	{
		for (int i = 0; i < monsters.Count; i++)
		{
			monsters[i].SetSkillNum(0);
		}
	}
    
    /// <summary>
    /// 自陣の属性に対するALLダメージ
    /// </summary>
    public virtual Dictionary<int, int> GetAttackPointByAverage()
    {
        // Seeds six attribute keys with 0 so each key appears even without a matching member.
        // Every member's Attribute must be one of these keys, since += reads the key before
        // writing.
        Dictionary<int, int> attackPointList = new Dictionary<int, int>();
        attackPointList.Add(5, 0);
        attackPointList.Add(1, 0);
        attackPointList.Add(4, 0);
        attackPointList.Add(6, 0);
        attackPointList.Add(2, 0);
        attackPointList.Add(3, 0);
        foreach (AbstractMonsterInfo info in monsters)
        {
            // Integer division: an attack of 250 over 3 default turns adds 83.
            attackPointList[info.Attribute] += info.GetAttackPoint() / info.DefaultAttackTurn;
        }

        return attackPointList;
    }

    /// <summary>
    /// 単体向け属性考慮なしの総アタック平均(通常の総アタックとは異なるので注意)
    /// </summary>
    public virtual int GetTotalAttackPointByAverage()
    {
        // Sums each member's attack divided by its default turns, with all attributes pooled; 300
        // over 3 and 100 over 2 give 150.
        int total = 0;
        foreach (AbstractMonsterInfo info in monsters)
        {
            total += info.GetAttackPoint() / info.DefaultAttackTurn;
        }
        return total;
    }
}
