/*
 * Keeps a team's shared HP pool on top of the AbstractTeamInfo monster list, and gives typed list
 * access and uid collection. HP is held only in encoded form in StartPosition: every write goes
 * through enc and every read goes through dec. Each setter clamps the decoded value into the range
 * 0..GetHPMax().
 */
using System.Collections.Generic;
using System.Text;

public class MonsterTeamInfo : AbstractTeamInfo
{
    int hp;
    int StartPosition;

    public MonsterTeamInfo()
    {
    }

    #region 最適化以外

    /// <summary>
    /// チーム構成の数を得る
    /// </summary>
    public virtual int Count()
    {
        return monsters.Count;
    }

    /// <summary>
    /// チーム構成のi番目を得る
    /// </summary>
    public MonsterInfo GetMonster(int i)
    {
        // Casts the base list element, so an element that is not a MonsterInfo throws
        // InvalidCastException.
        return (MonsterInfo)monsters[i];
    }
    #endregion

    #region HP ラップ済み

    public override int GetHP()
    {
        // Decodes StartPosition; reading that field directly gives the encoded number, not HP.
        return dec(StartPosition);
    }
    public void SetHP(int p)
    {
        hp = p;
        StartPosition = enc(p);
        // Clamps to the range 0..GetHPMax(), e.g. SetHP(150) with a max of 100 stores enc(100) =
        // 187.
        if (dec(StartPosition) < 0) { StartPosition = enc(0); }
        if (dec(StartPosition) > GetHPMax()) { StartPosition = enc(GetHPMax()); }
    }
    public void MinusHP(int p)
    {
        hp -= p;
        // Example: HP 30 and MinusHP(50) decode to -20, so SetHP(0) resets it; PlusHP clamps the
        // same way at the top.
        StartPosition = enc(dec(StartPosition) - p);
        if (dec(StartPosition) < 0) { SetHP(0); }
        if (dec(StartPosition) > GetHPMax()) { SetHP(GetHPMax()); }
    }
    public void PlusHP(int p)
    {
        hp += p;
        StartPosition = enc(dec(StartPosition) + p);
        if (dec(StartPosition) < 0) { SetHP(0); }
        if (dec(StartPosition) > GetHPMax()) { SetHP(GetHPMax()); }
    }
    public float GetHPRatio()
    {
        // This is float division, so a max HP of 0 yields NaN or infinity instead of throwing.
        return (float)GetHP() / (float)GetHPMax();
    }

    public override void FullHP()
    {
        SetHP(GetHPMax());
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        foreach (AbstractMonsterInfo monster in monsters)
        {
            // Lists each monster's uid, id and own HP; format index {3} is printed first.
            sb.AppendFormat("guid:{3} id:{0} hp:{1}/{2}\n", monster.Id, monster.GetHP(), monster.GetHPMax(), monster.Uid);
        }
        return sb.ToString();
    }

    int enc(int p)
    {
        // enc and dec are inverses for values that don't overflow: 50 encodes to 87, and (87 + 13)
        // / 2 = 50.
        return p * 2 - 13;
    }
    int dec(int p)
    {
        return (p + 13) / 2;
    }

    #endregion

    #region 外部API

    /// <summary>
    /// チームに入っているモンスターのUIDを返す
    /// </summary>
    public virtual List<long> GetUids()
    {
        List<long> ret = new List<long>(monsters.Count);
        // Casts each element to MonsterInfo, so a list holding any other AbstractMonsterInfo
        // throws here.
        foreach (MonsterInfo m in monsters)
        {
            ret.Add(m.Uid);
        }
        return ret;
    }
    #endregion
}
