/*
 * Base for team-editing menus that show one team page at a time above a paged, sorted reserve box
 * of monster icons. Subclasses supply the team count, cost values, reserve list, panel setup and
 * saving. This class pages through teams and reserve pages, places pooled icon buttons from
 * MonsterMenuCommon into the teamPos and reservePos slots, and toggles cost or level labels.
 * DoOpenMenu resets state and calls SetupPanelAll before OpenMenu. RequestMenuClose stores the
 * sort order, then either shows the cost-over dialog or calls DoSaveTeam.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractMonsterTeamMenu : MonsterMenuBase
{
    // 最大チーム数. 継承先で定義する.
    protected abstract int MaxTeamIndex { get; }

    // 現在のチームコスト. 継承先で定義する.
    protected abstract int CurrentTeamCost { get; }

    // 最大チームコスト. 継承先で定義する.
    protected abstract int MaxTeamCost { get; }

    // チーム保存処理.
    protected abstract void DoSaveTeam(HomeMenuController.ResponseParameter param);

    // パネル初期化処理. 継承先で定義する.
    protected abstract void SetupPanelAll();

    // BOXチームメンバーを取得する.
    protected abstract List<MonsterInfo> GetReserveMonsterList();

    public SpriteText attackText = null;
    public SpriteText hpText = null;
    public SpriteText costText = null;

    public SpriteText monsterNumText = null;
    public SpriteText pageNumText = null;
    public SpriteText sortNameText = null;
    public SpriteText teamNumText = null;

    public SpriteText warningText = null;

    /// <summary>
    /// teamPos is indexed by a monster's BattlePos, and reservePos by the position within a reserve
    /// page; the length of reservePos sets how many icons a page holds.
    /// </summary>
    public GameObject[] teamPos = null;
    public GameObject[] reservePos = null;

    /// <summary>
    /// Enabled only when the reserve list spans more than one page.
    /// </summary>
    public UIButton[] pageButton;

    public UIButton revertButton;

    // 属性ごと攻撃力テキスト.
    public SpriteText[] attrAttackText;

    // 属性ごと攻撃力矢印テキスト（例）[↑123 ↓456].
    public SpriteText[] attrArrowkText;

    public UIPanel teamPanel = null;

    // 選択中のチームのインデックス.
    protected int selectedTeamIndex = 0;

    // コストを表示しているかどうか
    protected bool costDisplayed;

    protected MonsterTeamInfo prevTeamInfo = new MonsterTeamInfo();

    // コストオーバーで開いているダイアログの表示中フラグ.
    private bool costOverDialogOpened = false;

    /// <summary>
    /// Hooks the drag lock onto both the forward and the backward bring-in transitions, so icons on
    /// the team panel cannot be dragged while the page slides. Assumes the panel has both
    /// transitions.
    /// </summary>
    public override void CallbackAfterStart()
    {
        // Team Panel Transition
        if (teamPanel != null)
        {
            EZTransition transition;

            // チームパネルは、表示中はタッチを無効化する.

            transition = teamPanel.GetTransition(UIPanelManager.SHOW_MODE.BringInForward);
            transition.AddTransitionStartDelegate(TeamDragDropDisabled);
            transition.AddTransitionEndDelegate(TeamDragDropEnabled);    // 差し替え等で Start/End が重なる事はないので、ここで End を指定.

            transition = teamPanel.GetTransition(UIPanelManager.SHOW_MODE.BringInBack);
            transition.AddTransitionStartDelegate(TeamDragDropDisabled);
            transition.AddTransitionEndDelegate(TeamDragDropEnabled);
        }
    }

    /// <summary>
    /// 外部から処理を起動する.
    /// モンスター一覧を開く.
    /// </summary>
    protected void DoOpenMenu(HomeMenuController.MenuType menuToOpen)
    {
        // The sort order is restored from MenuSettings before SetupPanelAll, so the reserve list
        // is sorted with it.
        SortOrder = MenuSettings.SortOrder;

        // コストオーバーフラグをリセット.
        costOverDialogOpened = false;

        SetupPanelAll();

        OpenMenu(menuToOpen);
    }

    protected virtual int GetDisplayCost(MonsterInfo monster)
    {
        return monster.Cost;
    }

    protected virtual bool CanChangeTeamPage()
    {
        return true;
    }

    /// <summary>
    /// Does nothing when the page is unchanged. Otherwise it rebuilds the panels for the new index
    /// before starting the slide, whose direction follows goBack, and then calls OnNewTeamPage.
    /// </summary>
    protected void GoToNewTeamPage(int newPage, bool goBack)
    {
        if (selectedTeamIndex != newPage)
        {
            selectedTeamIndex = newPage;

            SetupPanelAll();
            teamPanel.StartTransition(goBack ? UIPanelManager.SHOW_MODE.BringInBack : UIPanelManager.SHOW_MODE.BringInForward);

            OnNewTeamPage();
        }
    }

    public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
    {
        // Any drag in progress is cancelled first. When the cost is over, the sort order is still
        // stored but the menu stays open and nothing is saved.
        MonsterMenuCommon.Instance.CancelDrag();

        // ソートオーダー記憶.
        MenuSettings.SortOrder = this.SortOrder;

        if (TeamCostOver())
        {
            return;
        }

        this.DoSaveTeam(param);
    }

    /// <summary>
    /// Re-sorts the reserve list and rebuilds the icons for the current page; CurrentPage is not
    /// reset here.
    /// </summary>
    public override void ReservePageSorted()
    {
        UpdateReserveMonsterList(SortOrder);

        sortNameText.Text = MonsterMenuSortOrder.GetName(SortOrder);
        ReservePageChanged();
    }

    public override void ReservePageChanged()
    {
        UpdateMonsterIconButton();

        pageNumText.Text = string.Format("{0}/{1}", CurrentPage, MaxPage);
    }

    /// <summary>
    /// Starts at page 1. MaxPage is a ceiling division: 25 reserve monsters with 10 slots give 2
    /// full pages plus a remainder, so 3 pages, and an empty list gives 0.
    /// </summary>
    protected void SetupReservePanel()
    {
        List<MonsterInfo> boxmonList = this.GetReserveMonsterList();

        CurrentPage = 1;
        ReservePosNum = reservePos.Length;

        MaxPage = boxmonList.Count / ReservePosNum;
        if (boxmonList.Count % ReservePosNum > 0)
        {
            MaxPage++;
        }

        bool showPageButtons = (MaxPage > 1);
        foreach (UIButton button in pageButton)
        {
            button.controlIsEnabled = showPageButtons;
        }

        Sort(boxmonList, SortOrder);
        UpdatePanelStatus(boxmonList);
    }

    /// <summary>
    /// RevertHierarchy first clears the previous placement. Each team monster then has its menu
    /// flags cleared, gets leader flags, and receives a free pooled button in the slot at its
    /// BattlePos. If the pool returns null, that monster is left without an icon.
    /// </summary>
    protected void SetupTeamMembers(MonsterTeamInfo teamInfo, long leaderUid)
    {
        MonsterMenuCommon com = MonsterMenuCommon.Instance;
        com.RevertHierarchy();  // 前回配置の削除処理

        foreach (MonsterInfo info in teamInfo.GetMonsters())
        {
            info.ClearMenuFlags();
            this.SetLeaderFlags(info, leaderUid);

            GameObject go = com.FreeButton;
            if (go != null)
            {
                go.SetActive(true);
                go.transform.parent   = teamPos[info.BattlePos].transform;
                go.transform.localPosition = MenuVector.localPos;

                MonsterIconButton button = go.GetComponent<MonsterIconButton>();
                button.SetupImages(info);

                // A freshly set-up icon shows the level, so the cost label is written only in cost
                // mode.
                if (costDisplayed)
                {
                    button.Image.SetupCostText(GetDisplayCost(info));
                }
            }
        }
    }

    /// <summary>
    /// By default the monster whose Uid equals leaderUid is the leader; subclasses can override
    /// this.
    /// </summary>
    protected virtual void SetLeaderFlags(MonsterInfo monster, long leaderUid)
    {
        // リーダーフラグ
        monster.SetLeaderFlags(monster.Uid == leaderUid);
    }

    /// <summary>
    /// Flips between cost and level labels on every icon in both the team slots and the reserve
    /// slots, after playing a sound.
    /// </summary>
    private void OnCostButton()
    {
        SeHandler.Instance.Play(14);

        costDisplayed = !costDisplayed;

        UpdateMonsterIconText(MonsterMenuUtility.GetMonsterButtonList(teamPos));
        UpdateMonsterIconText(MonsterMenuUtility.GetMonsterButtonList(reservePos));
    }

    protected virtual void OnNewTeamPage()
    {
        // 下位クラスで利用
    }

    /// <summary>
    /// Ignored when CanChangeTeamPage is false. Indices wrap: with MaxTeamIndex 5, index 4 goes to
    /// 0.
    /// </summary>
    public void OnTeamNextButton()
    {
        // ページ遷移しか出来ないときはそのまま.
        if (!CanChangeTeamPage())
        {
            return;
        }

        int next = selectedTeamIndex + 1;

        if (next > (MaxTeamIndex - 1))
        {
            next = 0;
        }

        this.GoToNewTeamPage(next, false);
    }

    public void OnTeamPrevButton()
    {
        // ページ遷移しか出来ないときはそのまま.
        if (!CanChangeTeamPage())
        {
            return;
        }

        // With MaxTeamIndex 5, index 0 wraps to 4, and the backward slide is used.
        int prev = selectedTeamIndex - 1;

        if (prev < 0)
        {
            prev = MaxTeamIndex - 1;
        }

        this.GoToNewTeamPage(prev, true);
    }

    protected virtual void Sort(List<MonsterInfo> monsters, int sortOrder)
    {
        MonsterMenuUtility.Sort(monsters, sortOrder);
    }

    /// <summary>
    /// GetDisplayCost is virtual, so the label follows any subclass override. Each icon must carry
    /// MonsterIconButton with monster info.
    /// </summary>
    private void UpdateMonsterIconText(List<GameObject> icons)
    {
        foreach (GameObject icon in icons)
        {
            MonsterIconButton button = icon.GetComponent <MonsterIconButton>();
            if (costDisplayed)
            {
                button.Image.SetupCostText(GetDisplayCost(button.MyMonsterInfo));
            }
            else
            {
                button.Image.SetupLevelText(button.MyMonsterInfo.Level);
            }
        }
    }

    private void UpdateReserveMonsterList(int sortOrder)
    {
        List<MonsterInfo> boxmonList = this.GetReserveMonsterList();

        Sort(boxmonList, sortOrder);
        UpdatePanelStatus(boxmonList);
    }

    /// <summary>
    /// Returns true both when the cost is over and when the warning is already showing, so repeated
    /// close requests do not open another dialog; the dialog's close callback clears the flag.
    /// </summary>
    protected bool TeamCostOver()
    {
        // コストオーバーダイアログが表示中なら無視.
        if (costOverDialogOpened)
        {
            return true;
        }

        if (CurrentTeamCost > MaxTeamCost)
        {
            // 表示の開始.
            this.costOverDialogOpened = true;

            ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter("$_TEAM_WARNING_COSTOVER", "$_CLOSE", delegate {
                this.costOverDialogOpened = false;
            });

            ModalDialog.Small.Open(param);

            return true;
        }

        return false;
    }

    /**
     * チームパネルの遷移中はパネル上にある項目のタッチを無効化する.
     */
    private void TeamDragDropDisabled(EZTransition transition)
    {
        // チームパネル上にある、全モンスターアイコン.
        List<MonsterIconButton> buttons = MonsterMenuUtility.GetMonsterIconButtonList(teamPos);

        foreach (MonsterIconButton button in buttons)
        {
            // すでにドラッグ中のモンスターは、強制的にキャンセルさせる.
            button.CancelDragDrop();

            // タッチを無効化.
            button.SetDraggable(false);
        }
    }

    /**
     * チームパネルの遷移終了後はパネル上にある項目のタッチを有効化する.
     */
    private void TeamDragDropEnabled(EZTransition transition)
    {
        // チームパネル上にある、全モンスターアイコン.
        List<MonsterIconButton> buttons = MonsterMenuUtility.GetMonsterIconButtonList(teamPos);

        foreach (MonsterIconButton button in buttons)
        {
            // タッチを有効化.
            button.SetDraggable(true);
        }
    }

    /// <summary>
    /// Every icon now in a reserve slot goes back through RevertHierarchy before the icons for
    /// CurrentPage are placed.
    /// </summary>
    protected void UpdateMonsterIconButton()
    {
        var objList = MonsterMenuUtility.GetMonsterButtonList(reservePos);
        MonsterMenuCommon com = MonsterMenuCommon.Instance;

        foreach (GameObject go in objList)
        {
            com.RevertHierarchy(go);
        }

        UpdateReserveMonsterIconButton();
    }

    /// <summary>
    /// Page p covers list indices from (p-1)*ReservePosNum: with 10 slots, page 3 shows indices 20
    /// to 29. Slots whose index has no entry in panelStatus stay empty, as on a short last page.
    /// </summary>
    protected void UpdateReserveMonsterIconButton()
    {
        MonsterMenuCommon com = MonsterMenuCommon.Instance;

        int start = (CurrentPage - 1) * ReservePosNum;

        for (int i = 0; i < ReservePosNum; i++)
        {
            if (panelStatus.ContainsKey(start))
            {
                GameObject go = com.FreeButton;
                if (go != null)
                {
                    go.SetActive(true);
                    go.transform.parent = reservePos[i].transform;
                    go.transform.localPosition = MenuVector.localPos;

                    MonsterInfo monster = panelStatus[start];

                    MonsterIconButton button = go.GetComponent<MonsterIconButton>();
                    button.SetupImages(monster);

                    if (costDisplayed)
                    {
                        button.Image.SetupCostText(GetDisplayCost(monster));
                    }
                }
            }

            ++start;
        }
    }

    protected void UpdateText(MonsterTeamInfo team, MonsterTeamInfo prevTeam)
    {
        // Attack and HP labels are colored by comparing prevTeam with team.
        MonsterMenuUtility.SetColorPtText(attackText, prevTeam.GetTotalAttackPointByAverage(), team.GetTotalAttackPointByAverage());
        MonsterMenuUtility.SetColorPtText(hpText, prevTeam.GetHPMax(), team.GetHPMax());

        int teamCost = team.GetTotalCost();
        string coststr = string.Format("{0}/{1}", teamCost, MaxTeamCost);
        // A cost over the maximum, such as 52/50, is wrapped in a red color tag.
        if (teamCost > this.MaxTeamCost)
        {
            coststr = string.Format("[#ff0000]{0}[#]", coststr);
        }

        this.costText.Text = coststr;

        Dictionary<int, int> dic = team.GetAttackPointByAverage();
        Dictionary<int, int> prevDic = prevTeam.GetAttackPointByAverage();
        // Fills one attack label per attribute index from A_FIRE to A_NONE. Both dictionaries and
        // both text arrays need entries for every index in that range.
        for (int i = MonsterDefines.Attribute.A_FIRE; i <= MonsterDefines.Attribute.A_NONE; i++)
        {
            MonsterMenuUtility.SetColorPtText(this.attrAttackText[i], this.attrArrowkText[i], prevDic[i], dic[i]);
        }

        PlayerData player = PlayerDataUtility.PlayerData;
        // The count covers the player's whole owned monster list against the box maximum.
        monsterNumText.Text = GetMonsterNumText(player.PlayerMyMonster.MyMonsterInfoList.Count, player.PlayerParameter.MonsterBoxMax);
        pageNumText.Text = string.Format("{0}/{1}", CurrentPage, MaxPage);

        sortNameText.Text = MonsterMenuSortOrder.GetName(SortOrder);
    }
}
