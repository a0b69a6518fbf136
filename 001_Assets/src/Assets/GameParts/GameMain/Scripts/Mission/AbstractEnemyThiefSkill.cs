/*
 * Keeps the coin tally for coin-stealing enemy skills. CoinCount reads and writes the mission
 * result on every access, choosing PvpCoin when the current mission is a PvP event and GoldCoin
 * otherwise. CoinDropType makes the same choice between CoinPvp and CoinGold, so both properties
 * always refer to the same currency.
 */
using UnityEngine;

/// <summary>
/// 盗むコイン系のスキル実装テンプレート
/// </summary>
public abstract class AbstractEnemyThiefSkill : AbstractEnemySkill
{
    /// <summary>
    /// 盗んだコイン数
    /// </summary>
    public int ThiefCoin;

    /// <summary>
    /// コインの数量
    /// </summary>
    protected int CoinCount
    {
        get
        {
            CurrentMissionData mission = MissionGlobal.Mission;
            return mission.MissionInfo.IsPvpEvent ? mission.Result.PvpCoin : mission.Result.GoldCoin;
        }
        // For example, in a PvP event, setting CoinCount = 10 writes Result.PvpCoin and leaves
        // GoldCoin untouched.
        set
        {
            CurrentMissionData mission = MissionGlobal.Mission;
            if (mission.MissionInfo.IsPvpEvent) {
                mission.Result.PvpCoin = value;
            } else {
                mission.Result.GoldCoin = value;
            }
        }
    }

    /// <summary>
    /// コインの種別
    /// </summary>
    protected DropObjectType CoinDropType
    {
        get
        {
            CurrentMissionData mission = MissionGlobal.Mission;
            return mission.MissionInfo.IsPvpEvent ? DropObjectType.CoinPvp : DropObjectType.CoinGold;
        }
    }
}
