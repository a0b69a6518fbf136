/*
 * Holds the outcome of one mission: success flag, earned currencies, damage, elapsed time, cleared
 * round, and the ids of skills used and monsters defeated.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionResultInfo
{
    public bool MissionAccomplished { get; set; }
    public int GoldCoin { get; set; }
    public int PurpleCoin { get; set; }
    public int PvpCoin { get; set; }
    public int BlueJewel { get; set; }
    public int RedJewel { get; set; }
    public int TotalDamage { get; set; }
    /// <summary>
    /// Multiplies ElapsedTime by 1000 and floors it, e.g. 1.2345 gives 1234.
    /// </summary>
    public int ElapsedTimeToMilliseconds { get { return Mathf.FloorToInt(ElapsedTime * 1000); } }
    public float ElapsedTime { get; set; }
    public int LeftoverPurpleCoin { get; set; }
    public int ClearRoundNo { get; set; }
    /// <summary>
    /// Created empty in the constructor; the private setter lets callers add ids but not replace
    /// the list.
    /// </summary>
    public List<int> UsedSkillId { get; private set; }
    public List<int> DefeatedMonsterId { get; private set; }


    public MissionResultInfo()
    {
        UsedSkillId = new List<int>();
        DefeatedMonsterId = new List<int>();
    }
}
