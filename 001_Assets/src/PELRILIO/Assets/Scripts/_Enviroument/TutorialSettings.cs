/*
 * Builds the fixed data for the tutorial: teacher, player and helper monsters, partner monsters,
 * missions assembled from the tutorial tables, player parameters for a tutorial step, and gacha
 * results. Create must be called first. It loads every tutorial table and fills the lists that the
 * team getters read, and GetGachaMonsters reads the tables it loads. The team getters do not copy
 * the party monsters. Each call sets BattlePos and menu flags on the same MonsterInfo objects, so
 * the last getter called decides those values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class TutorialSettings
{
    public List<MonsterInfo> TeacherPartyMonster { get; private set; }
    public List<MonsterInfo> MyPartyMonster { get; private set; }
    public List<MonsterInfo> PartnerMonsterBefore { get; private set; }
    public List<MonsterInfo> PartnerMonsterAfter { get; private set; }
    public MonsterInfo HelperMonster { get; private set; }
    
    public List<MissionNormalInfo> MissionList { get; private set; }

    /// <summary>
    /// 戦闘後に獲得したパートナーモンスター
    /// </summary>
    public MonsterInfo SelectedPartner
    {
        // Builds a new MonsterInfo on every access from the partner id stored in TutorialStatus.
        // Flags changed on one result are therefore not seen by the next call.
        get
        {
            MonsterInfo mi = new MonsterInfo(new MessageMonsterInfo
                (2004, Observer.TutorialStatus.PartnerMonsterId, 1, 0, 1, 0, 0, 0, 0));
            return mi;
        }
    }

    /// <summary>
    /// レベルアップ済みのパートナーモンスター
    /// </summary>
    public MonsterInfo SelectedPartnerLevelUp
    {
        get
        {
            // Same as SelectedPartner except for the third and fourth constructor arguments, which
            // are 3 and 45 instead of 1 and 0.
            MonsterInfo mi = new MonsterInfo(new MessageMonsterInfo
                (2004, Observer.TutorialStatus.PartnerMonsterId, 3, 45, 1, 0, 0, 0, 0));
            return mi;
        }
    }

    /// <summary>ボスのチーム</summary>
    public MonsterTeamInfo TeacherTeam
    {
        get
        {
            MonsterTeamInfo mti = new MonsterTeamInfo ();
            int pos = 0;
            // Positions follow list order, so the five teacher monsters created in Create get
            // positions 0 through 4.
            foreach (MonsterInfo mi in TeacherPartyMonster)
            {
                mi.BattlePos = pos++;
                mti.AddMonster(mi);
            }
            return mti;
        }
    }

    /// <summary>プレイヤーのチーム（チームメニュー用）</summary>
    public MonsterTeamInfo MyTeamOnTeamMenu
    {
        get
        {
            // Needs at least four party monsters. Position 1 is left free, so the team uses
            // positions 0, 2, 3 and 4.
            MyPartyMonster[0].BattlePos = 0;
            MyPartyMonster[1].BattlePos = 2;
            MyPartyMonster[2].BattlePos = 3;
            MyPartyMonster[3].BattlePos = 4;
            MonsterTeamInfo mti = new MonsterTeamInfo();
            foreach (MonsterInfo mi in MyPartyMonster)
            {
                mti.AddMonster(mi);
            }
            return mti;
        }
    }

    /// <summary>プレイヤーのチーム（モンスター合成メニュー用）</summary>
    public MonsterTeamInfo MyTeamOnSynthesisMenu
    {
        get
        {
            // A fresh partner becomes leader and takes position 2 in place of MyPartyMonster[1].
            // MyPartyMonster[1] is not added, and its BattlePos keeps whatever an earlier getter
            // set.
            MonsterInfo SelectedPartnerMi = SelectedPartner;
            SelectedPartnerMi.ClearMenuFlags();
            SelectedPartnerMi.Leader = true;

            MonsterTeamInfo mti = new MonsterTeamInfo();
            // Flags are cleared on every party monster, including MyPartyMonster[1], even though
            // that monster is then left out of the team.
            foreach (MonsterInfo mi in MyPartyMonster)
            {
                mi.ClearMenuFlags();
            }
            MyPartyMonster[0].BattlePos = 0;
            SelectedPartnerMi.BattlePos = 2;
            MyPartyMonster[2].BattlePos = 3;
            MyPartyMonster[3].BattlePos = 4;
            mti.AddMonster(MyPartyMonster[0]);
            mti.AddMonster(SelectedPartnerMi);
            mti.AddMonster(MyPartyMonster[2]);
            mti.AddMonster(MyPartyMonster[3]);
            return mti;
        }
    }

    /// <summary>プレイヤーのリスト（モンスター合成メニュー用）</summary>
    public List<MonsterInfo> MyMonsterOnSynthesisMenu
    {
        get
        {
            List<MonsterInfo> mi = new List<MonsterInfo>();
            
            // The list order is the partner, then party monsters 0, 2, 1 and 3. All are marked as
            // team members except MyPartyMonster[1]. The party monsters' BattlePos is not set
            // here, so it keeps the values from earlier getters.
            MonsterInfo SelectedPartnerMi = SelectedPartner;
            SelectedPartnerMi.ClearMenuFlags();
            SelectedPartnerMi.Leader = true;
            SelectedPartnerMi.TeamMember = true;
            SelectedPartnerMi.BattlePos = 2;
            mi.Add(SelectedPartnerMi);
            
            foreach (MonsterInfo ms in MyPartyMonster)
            {
                ms.ClearMenuFlags();
                ms.TeamMember = true;
            }
            MyPartyMonster[1].TeamMember = false;
            mi.Add(MyPartyMonster[0]);
            mi.Add(MyPartyMonster[2]);
            mi.Add(MyPartyMonster[1]);
            mi.Add(MyPartyMonster[3]);
            return mi;
        }
    }

    /// <summary>プレイヤーのチーム（最終戦）</summary>
    public MonsterTeamInfo MyTeamLastBattle
    {
        get
        {
            // Five slots: party monster 0 at position 0, the helper at 1, the levelled-up partner
            // at 2, and party monsters 2 and 3 at 3 and 4. MyPartyMonster[1] is not used.
            MonsterTeamInfo mti = new MonsterTeamInfo ();
            
            MyPartyMonster[0].BattlePos = 0;
            mti.AddMonster (MyPartyMonster [0]);
            
            HelperMonster.BattlePos = 1;
            mti.AddMonster (HelperMonster);
            
            MonsterInfo SelectedPartnerMi = SelectedPartnerLevelUp;
            SelectedPartnerMi.BattlePos = 2;
            mti.AddMonster(SelectedPartnerMi);
            
            MyPartyMonster[2].BattlePos = 3;
            mti.AddMonster (MyPartyMonster [2]);
            
            MyPartyMonster[3].BattlePos = 4;
            mti.AddMonster(MyPartyMonster[3]);


            return mti;
        }
    }

    public void Create()
    {
        // Every table is created before any of them is read below. GetGachaMonsters also depends
        // on the partner and gacha tables built here.
        DataTutorialGetmonsterTable.CreateTable();
        DataTutorialEnemyTable.CreateTable();
        DataTutorialDischargeTable.CreateTable();
        DataTutorialAreaTable.CreateTable();
        DataTutorialMissionTable.CreateTable();
        DataTutorialRoundTable.CreateTable();
        DataTutorialPartnerTable.CreateTable();
        DataTutorialGachaTable.CreateTable();

        // パートナーモンスター (Before)
        PartnerMonsterBefore = new List<MonsterInfo>();
        // Both partner lists follow the table's row order, so index i in PartnerMonsterBefore and
        // in PartnerMonsterAfter comes from the same row.
        foreach (DataTutorialPartnerRow row in DataTutorialPartnerTable.Data)
        {
            PartnerMonsterBefore.Add(new MonsterInfo(new MessageMonsterInfo
                (1, row.monster_id_before, 1, 0, 1, 0, 0, 0, 0)));
        }

        // パートナーモンスター (After)
        PartnerMonsterAfter = new List<MonsterInfo>();
        foreach (DataTutorialPartnerRow row in DataTutorialPartnerTable.Data)
        {
            PartnerMonsterAfter.Add(new MonsterInfo(new MessageMonsterInfo
                (1, row.monster_id_after, 1, 0, 1, 0, 0, 0, 0)));
        }

        // 先生のモンスター
        TeacherPartyMonster = new List<MonsterInfo>();
        TeacherPartyMonster.Add(new MonsterInfo(new MessageMonsterInfo
            (1000, 6018, 1, 0, 1, 0, 0, 0, 0)));
        TeacherPartyMonster.Add(new MonsterInfo(new MessageMonsterInfo
            (1001, 6014, 1, 0, 1, 0, 0, 0, 0)));
        TeacherPartyMonster.Add(new MonsterInfo(new MessageMonsterInfo
            (1002, 6016, 1, 0, 1, 0, 0, 0, 0)));
        TeacherPartyMonster.Add(new MonsterInfo(new MessageMonsterInfo
            (1003, 6029, 1, 0, 1, 0, 0, 0, 0)));
        TeacherPartyMonster.Add(new MonsterInfo(new MessageMonsterInfo
            (1004, 6020, 1, 0, 1, 0, 0, 0, 0)));


        // プレイヤーのモンスター
        MyPartyMonster = new List<MonsterInfo>();
        MyPartyMonster.Add(new MonsterInfo(new MessageMonsterInfo
            (2000, 1003, 1, 0, 1, 0, 0, 0, 0)));
        MyPartyMonster.Add(new MonsterInfo(new MessageMonsterInfo
            (2001, 1005, 1, 0, 1, 0, 0, 0, 0)));
        MyPartyMonster.Add(new MonsterInfo(new MessageMonsterInfo
            (2002, 1015, 1, 0, 1, 0, 0, 0, 0)));
        MyPartyMonster.Add(new MonsterInfo(new MessageMonsterInfo
            (2003, 1018, 1, 0, 1, 0, 0, 0, 0)));
        // Only the first party monster is marked as leader.
        MyPartyMonster[0].Leader = true;
        
        // チュートリアルヘルパー
        HelperMonster = new MonsterInfo(new MessageMonsterInfo
            (2004, 6014, 1, 0, 1, 0, 0, 0, 0));

        MissionList = new List<MissionNormalInfo>();
        // Each mission is assembled by scanning the tables for rows with its id. First come the
        // capturable monsters and then the rounds. For each round it takes the enemies with the
        // same round number, and for each enemy the drop rows whose enemyset_id equals the enemy's
        // id. Every inner table is scanned in full for each outer row.
        foreach (DataTutorialMissionRow mission in DataTutorialMissionTable.Data)
        {
            #region MissionDetail

            // 捕獲可能なモンスターリスト
            List<MessageGetMonsterInfo> getmonsters = new List<MessageGetMonsterInfo> ();
            foreach (DataTutorialGetmonsterRow monster in DataTutorialGetmonsterTable.Data)
            {
                if (monster.mission_id == mission.id)
                {
                    getmonsters.Add(new MessageGetMonsterInfo(monster.monster_id, 0, 1));
                }
            }

            // ラウンドの情報
            List<MessageRoundInfo> rounds =  new List<MessageRoundInfo> ();
            // Stays empty and is passed to the detail response as it is.
            List<MessageChanceBoxInfo> boxes = new List<MessageChanceBoxInfo> ();
            foreach (DataTutorialRoundRow round in DataTutorialRoundTable.Data)
            {
                if (round.mission_id == mission.id)
                {
                    // 敵モンスターリスト
                    List<MessageEnemyInfo> enemies = new List<MessageEnemyInfo> ();
                    foreach (DataTutorialEnemyRow enemy in DataTutorialEnemyTable.Data)
                    {
                        if (enemy.mission_id == mission.id && enemy.round_no == round.round_no)
                        {
                            // ドロップ情報
                            List<MessageDischargeInfo> discharge = new List<MessageDischargeInfo> ();
                            foreach (DataTutorialDischargeRow disc in DataTutorialDischargeTable.Data)
                            {
                                if (disc.enemyset_id == enemy.id)
                                {
                                    // ドロップ素材
                                    List<MessageResourceInfo> mats = new List<MessageResourceInfo> ();
                                    // Only positive amounts become resource entries: gold goes
                                    // under 101, silver under 501 and green under 502. A drop row
                                    // with no amounts still adds a discharge entry with an empty
                                    // list.
                                    if (disc.gold_num > 0)
                                    {
                                        mats.Add (new MessageResourceInfo (101, disc.gold_num));
                                    }
                                    if (disc.silver_num > 0)
                                    {
                                        mats.Add(new MessageResourceInfo(501, disc.silver_num));
                                    }
                                    if (disc.green_num > 0)
                                    {
                                        mats.Add(new MessageResourceInfo(502, disc.green_num));
                                    }
                                    discharge.Add (new MessageDischargeInfo (disc.damage_rate, mats));
                                }
                            }
                            enemies.Add (new MessageEnemyInfo (enemy.monster_id, enemy.health, enemy.attack, enemy.attack_turn,
                                                               0, 0, 0, discharge));
                        }
                    }
                    // A round with no matching enemies is still added, with an empty enemy list.
                    rounds.Add (new MessageRoundInfo (round.round_no, 0, enemies));
                }
            }

            // The round count comes from the rounds collected above, and the mission's stamina
            // value is passed twice.
            MessageMissionInfo mi = new MessageMissionInfo (mission.id, mission.priority, mission.name_ja,
                                                            1, getmonsters, 0, 0, 0, 0,
                                                            rounds.Count, mission.stamina, mission.stamina,
                                                            0, 0, 0, new List<MessageSpecialEffectInfo>(), 0,
                                                            mission.background_image, 0);
            
            MessageGetMissionDetailResponse mdr = new MessageGetMissionDetailResponse 
                (0, string.Empty,
                 mission.bgm_id, mission.bgm_boss_id, mission.background_image, mission.stage_model_id,
                 1, 1, mission.speed, mission.bounce,
                 1, rounds, boxes, new List<MessageGimmickInfo>());
            
            MissionList.Add(new MissionNormalInfo(mi, mdr));
            #endregion
        }
    }

    public void SetPlayerParameter(int step)
    {
        // Steps map to a pair of current and next ranks. Steps 2 to 3 give ranks 1 and 2, steps 4
        // to 7 give ranks 2 and 3, and step 8 and above gives ranks 3 and 4. For example, step 5
        // loads ranks 2 and 3. Below step 2 nothing is changed.
        if(step >= 8)
        {
            //Lv3
            DataPlayerRankRow rankData = DataTableUtility.GetPlayerRankData(3);
            DataPlayerRankRow rankDataNew = DataTableUtility.GetPlayerRankData(4);
            SetupPlayerParameter(rankData, rankDataNew);
        }
        else if(step >= 4)
        {
            //Lv2
            DataPlayerRankRow rankData = DataTableUtility.GetPlayerRankData(2);
            DataPlayerRankRow rankDataNew = DataTableUtility.GetPlayerRankData(3);
            SetupPlayerParameter(rankData, rankDataNew);
        }
        else if(step >= 2)
        {
            //Lv1
            DataPlayerRankRow rankData = DataTableUtility.GetPlayerRankData(1);
            DataPlayerRankRow rankDataNew = DataTableUtility.GetPlayerRankData(2);
            SetupPlayerParameter(rankData, rankDataNew);
        }
    }

    private void SetupPlayerParameter(DataPlayerRankRow rankData, DataPlayerRankRow rankDataNew)
    {
        // The rank id comes from the next-rank row, while the experience value is the current
        // row's next_exp. Stamina and guts each pass the next rank's value twice. The gold coin
        // count comes from TutorialStatus.
        int goldCoinNumber = Observer.TutorialStatus.GoldCoin;
        //player_status
        MessageGetPlayerStatusResponse playerStatus =
            new MessageGetPlayerStatusResponse(0, rankDataNew.id, rankData.next_exp, 20,
                                               Observer.TutorialStatus.PlayerName, false, 0, 0, 0);

        //player_action_status
        List<MessageActionResourceInfo> actionResources =
            new List<MessageActionResourceInfo>();
        actionResources.Add(new MessageActionResourceInfo(1, rankDataNew.stamina, rankDataNew.stamina, 0, 0));
        actionResources.Add(new MessageActionResourceInfo(2, rankDataNew.guts, rankDataNew.guts, 0, 0));
        MessageGetPlayerActionStatusResponse playerActionStatus =
            new MessageGetPlayerActionStatusResponse(0, actionResources);

        //player_resource_status
        List<MessageResourceInfo> resources = new List<MessageResourceInfo>();
        resources.Add(new MessageResourceInfo(101, goldCoinNumber));
        resources.Add(new MessageResourceInfo(100, 0));
        MessageGetResourcesResponse playerResources = new MessageGetResourcesResponse(0, resources);

        //fever_status
        MessageGetFeverStatusResponse feverStatus = new MessageGetFeverStatusResponse(0, 0, 0, 0, 0, 0);

        // set
        PlayerParameter playerParameter = PlayerDataUtility.PlayerParameter;
        playerParameter.Setup(playerStatus);
        playerParameter.Setup(playerActionStatus);
        playerParameter.Setup(playerResources);
        playerParameter.Setup(feverStatus);
    }

    public List<MessageMonsterInfo> GetGachaMonsters(int monster_id)
    {
        //モンスターからパートナーIDを取得
        int partner_id = 1;
        // The first row whose before-id matches wins. If no row matches, partner id 1 is used.
        foreach (DataTutorialPartnerRow row in DataTutorialPartnerTable.Data)
        {
            if (row.monster_id_before == monster_id)
            {
                partner_id = row.partner_id;
                break;
            }
        }

        //パートナーIDからレアリティ・モンスターレベルを取得
        List<DataTutorialGachaRow> tmpRows = new List<DataTutorialGachaRow>();
        foreach (DataTutorialGachaRow row in DataTutorialGachaTable.Data)
        {
            if (row.partner_id == partner_id)
            {
                tmpRows.Add(row);
            }
        }
        //どれに当たるか確認
        float par = UnityEngine.Random.Range(0f, 1f);
        float ratio = 0.0000001f;
        int result = 0;
        foreach (DataTutorialGachaRow row in tmpRows)
        {
            par -= row.ratio * ratio;
            if (par <= 0)
            {
                result = row.monster_id;
                break;
            }
        }

        // Reached when no row matches the partner id, or when the scaled ratios of the matching
        // rows add up to less than the draw.
        if (result == 0)
        {
            //全ハズレなら既定のモンスターに入れ替える
            result = 5009;
        }

        //モンスターを生成して返す
        List<MessageMonsterInfo> rt = new List<MessageMonsterInfo>();
        // The returned list always holds exactly one monster.
        rt.Add(new MessageMonsterInfo(0, result, 1, 0, 1, 0, 0, 0, 0));
        return rt;
    }
}
