/*
 * Keeps the team setups on Observer.Instance.MonsterTeam in step with the save file and the
 * player's monster box. Load reads the file, the Replace methods and Reset change teams and raise
 * a shared dirty flag, and Save writes only while that flag is set. Changes to member lists are
 * diffed against the previous members and reported to analytics as additions and removals.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class MonsterTeamUtility
{
    /// <summary>
    /// Raised by the change methods and cleared by Load and Save; Save skips writing while it is
    /// false.
    /// </summary>
    private static bool isDirty;

    public static int MAX_TEAM_NUM = 10;

    private static string saveFilePath
    {
        get
        {
            return Path.Combine(FilePathUtility.persistentDataPath, "MonsterTeam.txt");
        }
    }

    /// <summary>
    /// A missing, malformed or unreadable file leaves an empty collection, and the flag is cleared
    /// so nothing is written back until a change is made.
    /// </summary>
    public static void Load()
    {
        Observer.Instance.MonsterTeam = MonsterTeamCollection.Load(saveFilePath);
        if (Observer.Instance.MonsterTeam == null)
        {
            Observer.Instance.MonsterTeam = new MonsterTeamCollection();
        }
        isDirty = false;
    }

    public static void Save()
    {
        if (isDirty)
        {
            Observer.Instance.MonsterTeam.Save(saveFilePath);
            isDirty = false;
        }
    }

    public static void Delete()
    {
        File.Delete(saveFilePath);
    }

    public static bool IsEmpty()
    {
        return Observer.Instance.MonsterTeam.Data.Count == 0;
    }

    /// <summary>
    /// Returns a new pair, so reassigning its A or B leaves the stored team alone, but B is the
    /// same list object, so editing its entries edits the stored team.
    /// </summary>
    public static GenericPair<long, List<long>> GetTeamInfo(int teamIndex)
    {
        GenericPair<long, List<long>> pair = Observer.Instance.MonsterTeam.Data[teamIndex];
        return new GenericPair<long, List<long>>(pair.A, pair.B);
    }

    #region モンスター編成変更のアナリティクスヘルパー

    /// <summary>
    /// An id in newValues but not in oldValues counts as added, and the reverse as removed.
    /// Example: old [5, 6, 7] and new [5, 8, 7] report 8 added and 6 removed. Ids with no entry in
    /// the player's monster list are skipped, and an exception for one id is logged without
    /// stopping the rest.
    /// </summary>
    private static void DetectAndLogTeamChanges(List<long> oldValues, List<long> newValues)
    {
        for (int i = 0; i < newValues.Count; i++)
        {
            try
            {
                if (oldValues.Contains(newValues[i]) == false)
                {
                    MonsterInfo monsterInfo = null;
                    PlayerDataUtility.PlayerData.PlayerMyMonster.MyMonsterInfoList.TryGetValue(newValues[i], out monsterInfo);
                    if (monsterInfo != null)
                    {
                        AnalyticsManager.MonsterAddedToTeam(monsterInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }

        for (int i = 0; i < oldValues.Count; i++)
        {
            try
            {
                if (newValues.Contains(oldValues[i]) == false)
                {
                    MonsterInfo monsterInfo = null;
                    PlayerDataUtility.PlayerData.PlayerMyMonster.MyMonsterInfoList.TryGetValue(oldValues[i], out monsterInfo);
                    if (monsterInfo != null)
                    {
                        AnalyticsManager.MonsterRemovedFromTeam(monsterInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }
    }

    #endregion

    public static void Replace(long oldUid, long newUid)
    {
        if (IsEmpty()) 
        {
            return;
        }

        foreach (var teamPair in Observer.Instance.MonsterTeam.Data.Values)
        {
            // Copied before the entries are rewritten so the analytics diff can compare old
            // members with new.
            List<long> teamIdListClone = new List<long>(teamPair.B);

            //リーダーキャラ入れ替え
            if (teamPair.A == oldUid)
            {
                teamPair.A = newUid;
            }
            //リスト入れ替え
            for (int i = 0; i < teamPair.B.Count; i++)
            {
                if (teamPair.B[i] == oldUid)
                {
                    teamPair.B[i] = newUid;
                    isDirty = true;
                }
            }

            //アナリティクスへの通知
            if (isDirty)
            {
                DetectAndLogTeamChanges(teamIdListClone, teamPair.B);
            }
        }
    }

    public static void Replace(int teamIndex, long leaderUid, List<long> teamIdList)
    {
        // Returns early when leader and members all match, so an unchanged team neither marks the
        // file dirty nor reports analytics.
        if (!IsModified(teamIndex, leaderUid, teamIdList))
        {
            return;
        }
        // Holds the old list object rather than a copy; since the stored B is replaced below
        // instead of edited, this reference still sees the previous members for the diff.
        List<long> teamIdListClone = Observer.Instance.MonsterTeam.Data[teamIndex].B;
        Observer.Instance.MonsterTeam.Data[teamIndex].A = leaderUid;
        Observer.Instance.MonsterTeam.Data[teamIndex].B = teamIdList;
        isDirty = true;

        DetectAndLogTeamChanges(teamIdListClone, Observer.Instance.MonsterTeam.Data[teamIndex].B);
    }

    public static void ReplaceAll(Dictionary<int, GenericPair<long, List<long>>> data)
    {
        Observer.Instance.MonsterTeam.Data = data;
        isDirty = true;
    }

    /// <summary>
    /// モンスター編成リストを初期化(10チーム)
    /// </summary>
    public static void Reset(MonsterTeamInfo team)
    {
        //チーム毎にモンスター編成情報を纏める
        Dictionary<int, GenericPair<long, List<long>>> lData = new Dictionary<int, GenericPair<long, List<long>>>(); 

        int maxCnt = team.Count();
        // Each of the five slots starts at 1 and is overwritten only where a monster's BattlePos
        // points at it, so BattlePos must lie in 0 to 4.
        long[] teamIdList = new long[5];
        for (int i = 0;
            i < teamIdList.Length;
            i++)
        {
            teamIdList[i] = 1;
        }

        long leader = 0;
        for (int i = 0; i < maxCnt; i++)
        {
            MonsterInfo lInfo = team.GetMonster(i);
            teamIdList[lInfo.BattlePos] = lInfo.Uid;
            if (lInfo.Leader)
            {
                leader = lInfo.Uid;
            }
        }
        lData.Add(0, new GenericPair<long, List<long>>(leader, new List<long>(teamIdList)));

        long leader2 = 0;
        long[] teamIdList2 =
            { 0, 0, 0, 0,
              1};
        // Every index after 0 up to MAX_TEAM_NUM gets the fixed lineup {0, 0, 0, 0, 1} and leader
        // 0, each as its own list copy.
        for (int i = 1;
            i < MAX_TEAM_NUM;
            i++)
        {
            lData.Add(i, new GenericPair<long, List<long>>(leader2, new List<long>(teamIdList2)));
        }

        //Replace
        MonsterTeamUtility.ReplaceAll(lData);
    }

    /// <summary>
    /// チーム変更有無
    /// </summary>
    public static bool IsModified(int teamIndex, long leaderUid, List<long> teamIdList)
    {
        // Checks leader first, then member count, then each position; a reordered but otherwise
        // equal list counts as modified.
        GenericPair<long, List<long>> pair = Observer.Instance.MonsterTeam.Data[teamIndex];
        if (pair.A != leaderUid)
        {
            return true;
        }
        if (pair.B.Count != teamIdList.Count)
        {
            return true;
        }
        bool lChanged = false;
        for (int i = 0; i < pair.B.Count; i++)
        {
            if (pair.B[i] != teamIdList[i])
            {
                lChanged = true;
            }
        }
        return lChanged;
    }

    /// <summary>
    /// サーバー側チームとの変更有無
    /// </summary>
    public static bool IsResponseModified(long leaderUid, List<long> teamIdList)
    {
        long lLeader = MessageCacheData.MyFormation.Leader;
        List<long> lFormations = MessageCacheData.MyFormation.Formations;
        if (lLeader != leaderUid)
        {
            return true;
        }
        if (lFormations.Count != teamIdList.Count)
        {
            return true;
        }
        bool lChanged = false;
        for (int i = 0; i < lFormations.Count; i++)
        {
            if (lFormations[i] != teamIdList[i])
            {
                lChanged = true;
            }
        }
        return lChanged;
    }

    /// <summary>
    /// モンスター編成リストの有効性チェック
    /// </summary>
    public static bool CheckValidity()
    {
        //MyMonsterInfo
        var lListTmp = PlayerDataUtility.PlayerData.PlayerMyMonster.MyMonsterInfoList;
        foreach (var lKey in Observer.Instance.MonsterTeam.Data.Keys)
        {
            List<long> lList = Observer.Instance.MonsterTeam.Data[lKey].B;
            foreach (long lPos in lList)
            {
                // Only values above 1000 are looked up; any listed value above 1000 with no entry
                // in the player's monster list makes the whole check fail.
                if ((lPos > 1000)
                    && !lListTmp.ContainsKey(lPos))
                {
                    return false;
                }
            }
        }
        return true;
    }

    public static bool CheckMonsterSlotsAvailable(int slots)
    {
        // モンスター格納数上限
        int lMax = PlayerDataUtility.PlayerParameter.MonsterBoxMax;
        int lMonsterCount = PlayerDataUtility.PlayerData.PlayerMyMonster.MyMonsterInfoList.Count;
        // Example: a box limit of 100 holding 98 monsters has room for 2, so slots = 3 fails and
        // opens the box-full dialog.
        bool hasBoxSpace = lMax - lMonsterCount >= slots;

        if (!hasBoxSpace)
        {
            MonsterBoxFull.Open();
        }

        return hasBoxSpace;
    }

    public static bool IsMonsterBoxOverloaded()
    {
        // Asking for zero slots fails only when the count exceeds the limit, so this is true
        // exactly then, and it also opens the box-full dialog in that case.
        return !CheckMonsterSlotsAvailable(0);
    }
}
