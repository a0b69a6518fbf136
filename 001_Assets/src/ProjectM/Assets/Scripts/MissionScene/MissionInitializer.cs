
/// <summary>バトル開始初期化処理</summary>
public class MissionInitializer
{
    /// <summary>
    /// モンスター攻撃アイコンイメージキャッシュ生成
    /// </summary>
    public static void CreateCache()
    {
        // 自分側
        MonsterTeamInfo team = MissionGlobal.Mission.MyMonsterTeam;
        // Preloads icons for each monster on the player's team, then for each enemy of every
        // round, and registers one enemy panel per enemy up front.
        for (int i = 0; i < team.Count(); i++)
        {
            MonsterInfo info = MissionGlobal.Mission.MyMonsterTeam.GetMonster(i);
            MissionGlobal.Stage.ResourcePool.InitializeMonsterIcon(info, 4);
        }

        var enemyList = MissionGlobal.Mission.EnemyList;
        for (int round = 0; round < enemyList.Count; ++round)
        {
            var enemies = enemyList[round];
            for (int index = 0; index < enemies.Count(); ++index)
            {
                var info = enemies.GetMonster(index);
                MissionGlobal.Stage.ResourcePool.InitializeEnemyIcon(info, 3);

                // Each panel records its zero-based round index, e.g. the second enemy team gets
                // RoundId 1, and starts with IsRoundIn false.
                var panel = MissionGlobal.Stage.GUI2D.RegistEnemyPanel(info);
                panel.RoundId = round;
                panel.IsRoundIn = false;
                panel.GetEnemyIcon().StartAnimation(info.GetMaster().AppearanceAnimFile);
            }
        }
    }

    /// <summary>
    /// 敵リスト全てのHPを100%回復
    /// </summary>
    public static void SetupEnemyFullParam()
    {
        // Restores full HP and attack turns for the enemy teams of every round, not only the
        // current one.
        var enemyList = MissionGlobal.Mission.EnemyList;
        for (int round = 0; round < enemyList.Count; ++round)
        {
            EnemyTeamInfo enemies = enemyList[round];
            enemies.FullHP();
            enemies.FullAtackTurn();
        }
    }

    /// <summary>
    /// 自軍モンスター表示
    /// </summary>
    public static void ShowMonsters()
    {
        MonsterTeamInfo team = MissionGlobal.Mission.MyMonsterTeam;

        // Stats are refilled and skill counts cleared before the panels are added; the team HP bar
        // is set afterwards from the same team.
        team.FullHP();
        team.FullAtackTurn();
        team.ClearSkillNum();

        for (int i = 0; i < team.Count(); i++)
        {
            MonsterInfo info = MissionGlobal.Mission.MyMonsterTeam.GetMonster(i);
            MissionGlobal.Stage.GUI2D.AddNewMonsterPanel(info);
        }

        MissionGlobal.Stage.GUI2D.TeamHpBar.SetGameParam(MissionGlobal.Mission.MyMonsterTeam);
    }

    /// <summary>
    /// 敵の復活
    /// </summary>
    public static void ReviveEnemy(EnemyPanel2D panel)
    {
        // Revives in place: the panel's existing monster gets its HP, attack turns and discharge
        // info reset, the enemy skill for that panel is reset, and the hidden panel is reactivated
        // before its icon, extension, skill icons and confusion are restored.
        var monster = panel.GetMonsterInfo();
        monster.FullHP();
        monster.FullAttackTurn();
        monster.ResetDischargeInfo();

        // スキルリセット
        MissionGlobal.EnemySkill.ForceReset(panel);

        panel.gameObject.SetActive(true);

        // 消える演出モードか残像を抑止
        panel.IsDeadAnimation = false;

        panel.GetAnimationIconState().ForceResetTransform();
        panel.GetEnemyIcon().ResetBaseColor();

        // 削除して無効になったバトルパネルを復活
        panel.SetExtentionVisible(true);
        panel.SkillIcons.HideAll();

        // 混乱状態を戻す
        panel.ConfusionRatio = 0;

        // 復活フラグ
        panel.IsRevived = true;

        // 復活演出
        MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(
                panel.GetCenterPosition(),
                MissionGlobal.Stage.GUI2D.EffectObjectPool.effectRebirth,
                string.Empty,
                1f);
        // The rebirth effect is placed at the panel's centre and the icon plays the rebirth
        // animation; the round-start message is sent last, after the panel state is restored.
        panel.GetEnemyIcon().StartAnimation(EnemyIcon.AlphaEnemyRebirth);

        // メッセージ送信
        MissionMessageProxy.SendToEnemy(MissionMessage.OnRoundStart, null, panel);
    }

    /// <summary>
    /// 敵キャラ表示.
    /// </summary>
    public static void ShowEnemies(bool boss, bool entryAnimation)
    {
        EnemyTeamInfo team = MissionGlobal.Mission.CurrentEnemies;

        // 与ダメージ回数を初期化
        team.FullAtackTurn();
        team.ResetCoinOnDamageUsed();

        for (int i = 0; i < team.Count(); ++i)
        {
            EnemyMonsterInfo monster = team.GetMonster(i);

            // Passing the team size and index lets ShowEnemy spread the panels across the display
            // and choose their drop positions.
            ShowEnemy(monster, team.Count(), i, boss, entryAnimation);
        }
    }

    /// <summary>
    /// 敵表示
    /// </summary>
    public static void ShowEnemy(EnemyMonsterInfo mi, int num, int i, bool boss, bool entryAnimation)
    {
        // The panel must exist before SetUpEnemyDropPostion runs, because that method reads the
        // panel's world x to place its drops.
        EnemyPanel2D panel = MissionGlobal.Stage.GUI2D.AddNewEnemyPanel(mi, GetEnemyPos(num, i));

        SetUpEnemyDropPostion(panel, num, i);

        // 混乱率を初期化
        panel.ConfusionRatio = 0;

        panel.SetBoss(boss);

        // 敵パネルに番号を登録する
        panel.SetPanelPosition(i + (MissionGlobal.Mission.CurrentRoundId * 100));

        // 敵スキルを設定
        if (MissionGlobal.SpecialRule.UseEnemySkill()
            && MissionGlobal.Mission.MissionInfo.EnemySkillEnabled
            && mi.HasEnemySkill
            && mi.EnemySkillId > 0)
        {
            // The enemy skill is registered only when the special rule, the mission setting and
            // the monster all allow it and the skill id is positive; it is tied to this panel and
            // to the current round.
            MissionGlobal.EnemySkill.RegistEnemySkill(
                    mi.EnemySkillId,
                    mi.EnemySkillMainEffect,
                    mi.EnemySkillSubEffect,
                    mi.EnemySkillName,
                    mi.EnemySkillDesc,
                    panel,
                    MissionGlobal.Mission.CurrentRoundId);
        }

        // 出現アニメ
        if (entryAnimation)
        {
            panel.GetEnemyIcon().StartAnimation(mi.GetMaster().AppearanceAnimFile);
        }
    }

    /// <summary>
    /// Spreads max panels evenly over the display width and nudges those left of the middle index
    /// 20 to the right and those right of it 20 to the left. With a width of 960 and three enemies,
    /// indices 0, 1 and 2 get x of -300, 0 and 300 and z of -1, 0 and -1, so the outer panels sit
    /// slightly back. A single enemy is centred at zero.
    /// </summary>
    private static UnityEngine.Vector3 GetEnemyPos(int max, int index)
    {
        if (max == 1)
        {
            return UnityEngine.Vector3.zero;
        }

        float aSm = 0;
        // For even counts the middle index is the right-hand one of the central pair, so with two
        // enemies only index 0 is nudged.
        int aCenter = max / 2;
        if (index < aCenter)
        {
            aSm = 20;	//ステージの左側だったら右へ
        }
        if (index > aCenter)
        {
            aSm = -20;	//ステージの右側だったら左へ
        }

        float x = StageComponents.DisplayWidth / max * (index + 0.5f) - StageComponents.DisplayWidth * 0.5f + aSm;
        float z = UnityEngine.Mathf.Abs(index - (max - 1) / 2f) * -1;

        return new UnityEngine.Vector3(x, 0, z);
    }

    /// <summary>
    /// Converts the panel's display x into the 3D drop area by scaling it by half the 3D width over
    /// half the display width, and keeps the y and z of the coin drop point. Skill boxes drop at
    /// mirrored marker x positions for two or three enemies, at the coin point for the middle of
    /// three, and at the coin point for any other count.
    /// </summary>
    private static void SetUpEnemyDropPostion(EnemyPanel2D panel, int max, int index)
    {
        UnityEngine.Vector3 doInfo = MissionGlobal.Stage.Stage3D.DropObjectPool.GetDropCoinPosition();
        UnityEngine.Vector3 skillBoxInfo2 = MissionGlobal.Stage.Stage3D.DropObjectPool.DropSkillBoxXPosition2.transform.localPosition;
        UnityEngine.Vector3 skillBoxInfo3 = MissionGlobal.Stage.Stage3D.DropObjectPool.DropSkillBoxXPosition3.transform.localPosition;
        UnityEngine.Vector3 position = new UnityEngine.Vector3(
                panel.transform.position.x / (StageComponents.DisplayWidth / 2) * (StageComponents.DisplayWidth3D / 2), doInfo.y, doInfo.z);
        panel.DropCoinPosition = position;

        if (max == 3)
        {
            switch (index)
            {
                case 0: panel.DropSkillBoxPosition = new UnityEngine.Vector3(UnityEngine.Mathf.Abs(skillBoxInfo3.x) * -1,
                                                                             doInfo.y, doInfo.z); break;
                case 1: panel.DropSkillBoxPosition = position; break;
                case 2: panel.DropSkillBoxPosition = new UnityEngine.Vector3(UnityEngine.Mathf.Abs(skillBoxInfo3.x),
                                                                             doInfo.y, doInfo.z); break;
            }
        }
        else if (max == 2)
        {
            switch (index)
            {
                case 0: panel.DropSkillBoxPosition = new UnityEngine.Vector3(UnityEngine.Mathf.Abs(skillBoxInfo2.x) * -1,
                                                                             doInfo.y, doInfo.z); break;
                case 1: panel.DropSkillBoxPosition = new UnityEngine.Vector3(UnityEngine.Mathf.Abs(skillBoxInfo2.x),
                                                                             doInfo.y, doInfo.z); break;
            }
        }
        else
        {
            panel.DropSkillBoxPosition = position;
        }
    }

    /// <summary>
    /// Maps attribute ids 1 to 6 to names; any other id keeps the initial empty name.
    /// </summary>
    private static string GetAttributeName(int attribute)
    {
        string attributeName = string.Empty;

        switch (attribute)
        {
            case 1: attributeName = "FIRE"; break;
            case 4: attributeName = "LIGHT"; break;
            case 6: attributeName = "NOTHING"; break;
            case 5: attributeName = "SHADOW"; break;
            case 3: attributeName = "TREE"; break;
            case 2: attributeName = "WATER"; break;
        }
        return attributeName;
    }
}
