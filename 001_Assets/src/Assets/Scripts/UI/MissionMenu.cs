/*
 * Builds the mission menu, which has four tabs (normal, special, party and PvP), each showing a
 * scroll list filled from a fixed pool of list items. RequestMenuOpen starts
 * CheckStatusAndOpenMenu, which either reuses the cached area-list response or waits for a
 * MissionListChecker response, sorts it and caches it before passing it to SetupAll. Setup splits
 * the areas into normal and special lists and works out the chapter paging; SetupAll then opens
 * this menu, the raid menu or the mission select menu. Tab presses go through ButtonChanged, which
 * releases every pooled item, dismisses all panels and starts the chosen tab's setup coroutine.
 * That coroutine loads textures through TextureManager before it fills its list. The static IsBusy
 * flag is set while a normal, special, party or PvP page is being filled, and the page buttons
 * ignore presses while it is set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MissionMenu : MenuBase
{
    /// <summary>パーティミッションを有効にするフラグ</summary>
    const bool IsPartyMissionEnabled = false;
    /// <summary>
    /// Size of the pooled PvP item set and of one PvP page. For example, 12 missions give a
    /// pvpPageMax of 3, and the last page shows 2 items.
    /// </summary>
    const int PVP_ITEMS_PER_PAGE = 5;
    /// <summary>
    /// Tab indices. They also index buttonMission and buttonMissionImage in ChangeButtonStatus, so
    /// both arrays must hold their entries in this order and have at least SelectMissionMax
    /// elements.
    /// </summary>
    private const int SelectMissionNormal = 0;
    private const int SelectMissionSpecial = 1; // スペシャルミッション選択
    private const int SelectMissionParty = 2;// パーティミッション選択
    private const int SelectMissionPvp = 3;
    private const int SelectMissionMax = 4;

	/// <summary>
	/// Prefab used for the normal, special and party pools. The AreaListItem sits on a child, and
	/// its parent object is what gets added to the scroll lists and toggled active.
	/// </summary>
	public UnityEngine.Object       areaListItem;
    public UnityEngine.Object       emergencyAreaPrefab;
    public UnityEngine.Object pvpMissionListItemPrefab;

	public UIPanel		panel;
	public UIPanel		normalPanel;
	public UIPanel		specialPanel;
	public UIPanel		partyPanel;
	public UIPanel		pvpPanel;

    // button
    public GameObject pvpButtonLocked;

    public UIScrollList normalAreaList;
    public UIScrollList specialAreaList;
    public UIScrollList partyMissionList;
    public UIScrollList pvpMissionList;

	/// <summary>
	/// Tab buttons and their images, indexed by the SelectMission constants.
	/// </summary>
	public UIStateToggleBtn3D[] buttonMission;
    public SimpleAtlasSprite[] buttonMissionImage;

    /// <summary>
    /// Template only: CallbackAfterStart clones it once each for the normal, special and PvP
    /// panels. The party panel gets no scroll bar.
    /// </summary>
    public ScrollBar scrollBar;
    private ScrollBar normalScrollBarClone;
    private ScrollBar specialScrollBarClone;
    private ScrollBar pvpScrollBarClone;

	/// <summary>
	/// Parent of every pooled item while it is not in a list.
	/// </summary>
	public GameObject listItemPoolList;

    int areaListItemIndex;

    /// <summary>
    /// Pools sized in CallbackAfterStart: 6 normal, 10 special, 3 party and 5 PvP items. Setup
    /// coroutines fill them by slot index, so a list never shows more entries than its pool holds.
    /// </summary>
    private List<AreaListItem>		normalAreaListItem;
	private List<AreaListItem>		specialAreaListItem;
	private List<AreaListItem>		partyAreaListItem;
    private List<PvpMissionListItem> pvpMissionListItems;

    public SimSprite prefabCursorUp;

    /// <summary>
    /// Created lazily from prefabCursorUp, and only when firstMission is set; it is hidden whenever
    /// the tab changes or the menu closes.
    /// </summary>
    private SimSprite cursorUp;
    /// <summary>
    /// True when there is at most one normal area and its mission list has at most one entry; it
    /// drives the cursor hint in SetupNormalMission.
    /// </summary>
    private bool firstMission;

    public SpriteText		selectDesc;
    public SpriteText       chapterProgress;
    public SpriteText       areaProgress;
    public SpriteText       emptyNotice;

    public UIButton3D       buttonNext;
    public UIButton3D       buttonPrev;

    private MissionEmergencyListItem emergencyListItem;

    /// <summary>
    /// Set by SetupNormalMission from the raid flags and read by SetupAll to choose between the
    /// raid menu and this menu.
    /// </summary>
    private bool raidEventEnabled;
    /// <summary>
    /// Current tab. The next and previous buttons use it to decide which list to page.
    /// </summary>
    private int selectMission;
    /// <summary>
    /// SetupAll rebuilds the area lists only while this is zero or less. The network path resets it
    /// to 0 first, so fresh data is always rebuilt. The cache path only rebuilds on the first open
    /// after start.
    /// </summary>
    private int listUpdateCount;
    /// <summary>
    /// True when the current list came from a fresh server response rather than the cache;
    /// IsMissionListUpdateNecessary reads it.
    /// </summary>
    private bool cacheUpdated;
    /// <summary>
    /// Becomes true once MissionSelectMenu has been set up from this menu.
    /// </summary>
    private bool missionListUpdatedOnce;
    /// <summary>
    /// Each panel's IsTransitioning value from the previous frame. This lets UpdateStep also act on
    /// the first frame after a transition ends.
    /// </summary>
    private bool wasTransitioningNormalPanel;
    private bool wasTransitioningSpecialPanel;
    private bool wasTransitioningPartyPanel;
    private bool wasTransitioningPvpPanel;

    /// <summary>
    /// Chapter table for normal areas: each entry is a title, a start index into normalAreas and an
    /// area count.
    /// </summary>
    private List<SelectAreaInfo> selectAreaInfoList;
    /// <summary>
    /// Zero-based chapter currently shown, and the number of chapters needed to hold all normal
    /// areas.
    /// </summary>
    private int selectAreaPageIndex;
    private int selectAreaPageMax;
    /// <summary>
    /// Zero-based PvP page and page count.
    /// </summary>
    private int pvpPage;
    private int pvpPageMax;
    //受け取ったエリア情報
    private List<MessageAreaInfo> normalAreas;   //ノーマルエリアリスト
    private List<MessageAreaInfo> specialAreas;  //スペシャルエリアリスト
    /// <summary>
    /// Bit flags from the last response, tested with BitUtility for raid and party event state.
    /// </summary>
    private int ResponseFlags;
    /// <summary>
    /// Cursor hint positions. The first is used when the normal list holds only the area; the
    /// second when the emergency item sits above it.
    /// </summary>
    private Vector3 areaCursorLocalPosition = new Vector3(0,-135,-1);
    private Vector3 areaCursorLocalPositionWithRaidEvent = new Vector3(0,-280,-1);

    /// <summary>テクスチャをロードするときに使う</summary>
    private static List<string> backgrounds = new List<string>();

    /// <summary>テクスチャをロードするときに使う</summary>
    private static List<int> monsters = new List<int>();

    /// <summary>単一のインスタンスを更新する場合用</summary>
    public static MissionMenu Instance { get; private set; }

    /// <summary>表示中はbusyになる。呼び出し側はこのフラグをチェックして、表示終了を待つ</summary>
    public static bool IsBusy { get; private set; }

	/// <summary>
	/// Tag that names this menu's placement.
	/// </summary>
	protected override string PlacementTag
	{
		get { return "mission_menu"; }
	}

    /// <summary>
    /// Builds the chapter table and all item pools. With 60 areas and 6 per chapter there are 10
    /// chapters: chapter i starts at area i*6, and its title ends in a two-digit number, 01 to 10.
    /// </summary>
    public override void CallbackAfterStart()
	{
        Instance = this;
        selectAreaInfoList = new List<SelectAreaInfo>();
        // Also used as the normal pool size, so one chapter fills the pool exactly.
        int sizeNum = 6;
        int maxAreaNum = 60;  //maxNormalArea
        int size = maxAreaNum / sizeNum;
        for (int i = 0; i < size; i++)
        {
            selectAreaInfoList.Add(new SelectAreaInfo("$_NORMAL_AREA_" + (i+1).ToString("D2"), i*sizeNum, sizeNum));
        }
        // Moves the pool parent to MenuVector.standbyPos, so idle items wait there until they are
        // added to a list.
        listItemPoolList.transform.localPosition = MenuVector.standbyPos;

        normalAreaListItem = new List<AreaListItem>();
        for (int i = 0; i < sizeNum; ++i)
        {
            // Instantiate returns an Object, which is cast to GameObject; the component is then
            // found on its children.
            GameObject go = Instantiate(areaListItem) as GameObject;
            go.transform.parent = listItemPoolList.transform;
            go.transform.localPosition = Vector3.zero;

            AreaListItem listItem = go.GetComponentInChildren<AreaListItem>();
            normalAreaListItem.Add(listItem);
        }

        specialAreaListItem = new List<AreaListItem>();
        for (int i = 0; i < 10; ++i)
        {
            GameObject go = Instantiate(areaListItem) as GameObject;
            go.transform.parent = listItemPoolList.transform;
            go.transform.localPosition = Vector3.zero;

            AreaListItem listItem = go.GetComponentInChildren<AreaListItem>();
            specialAreaListItem.Add(listItem);
        }

        partyAreaListItem = new List<AreaListItem>();
        for (int i = 0; i < 3; ++i)
        {
            GameObject go = Instantiate(areaListItem) as GameObject;
            go.transform.parent = listItemPoolList.transform;
            go.transform.localPosition = Vector3.zero;

            AreaListItem listItem = go.GetComponentInChildren<AreaListItem>();
            partyAreaListItem.Add(listItem);
        }

        // Single emergency item. SetupNormalMission adds it to the top of the normal list while a
        // raid is open.
        GameObject goEmergency = Instantiate(emergencyAreaPrefab) as GameObject;
        goEmergency.transform.parent = listItemPoolList.transform;
        goEmergency.transform.localPosition = Vector3.zero;
        emergencyListItem = goEmergency.GetComponentInChildren<MissionEmergencyListItem>();

        pvpMissionListItems = new List<PvpMissionListItem>();
        for (int i = 0; i < PVP_ITEMS_PER_PAGE; ++i)
        {
            GameObject go = Instantiate(pvpMissionListItemPrefab) as GameObject;
            go.transform.parent = listItemPoolList.transform;
            go.transform.localPosition = Vector3.zero;
            PvpMissionListItem listItem = go.GetComponentInChildren<PvpMissionListItem>();
            pvpMissionListItems.Add(listItem);
        }

        selectMission = SelectMissionNormal;

        // One scroll bar clone per paged panel, each parented to its own panel so it moves with
        // it.
        normalScrollBarClone = (ScrollBar)Instantiate(scrollBar);
        specialScrollBarClone = (ScrollBar)Instantiate(scrollBar);
        pvpScrollBarClone = (ScrollBar)Instantiate(scrollBar);
        normalScrollBarClone.transform.parent = normalPanel.transform;
        specialScrollBarClone.transform.parent = specialPanel.transform;
        pvpScrollBarClone.transform.parent = pvpPanel.transform;

        // Fresh counters mean the first open always runs Setup and always sets up
        // MissionSelectMenu.
        listUpdateCount = 0;
        cacheUpdated = false;
        missionListUpdatedOnce = false;
	}

	/// <summary>
	/// Runs each frame. A list is repositioned while its panel transitions and on the first frame
	/// after. For example, if the panel transitions during frames 10–20, repositioning runs on
	/// frames 10–21. Normal and special also rebind their scroll bars; the PvP scroll bar is bound
	/// in SetupPvpMissionPage instead.
	/// </summary>
	public override void UpdateStep()
	{
        var normalPanelTransitioningThisFrame     = normalPanel.IsTransitioning     || (wasTransitioningNormalPanel     && !normalPanel.IsTransitioning);
        var specialPanelTransitioningThisFrame    = specialPanel.IsTransitioning    || (wasTransitioningSpecialPanel    && !specialPanel.IsTransitioning);
        var partyPanelTransitioningThisFrame      = partyPanel.IsTransitioning      || (wasTransitioningPartyPanel      && !partyPanel.IsTransitioning);
        var pvpPanelTransitioningThisFrame        = pvpPanel.IsTransitioning || (wasTransitioningPvpPanel && !pvpPanel.IsTransitioning);

        if (normalPanelTransitioningThisFrame)
        {
            normalAreaList.RepositionItems();

            if (normalScrollBarClone != null)
            {
                normalScrollBarClone.Setup(normalAreaList, ScrollBar.scrollBarType.MissionMenu);
            }
        }

        if (specialPanelTransitioningThisFrame)
        {
            specialAreaList.RepositionItems();

            if (specialScrollBarClone != null)
            {
                specialScrollBarClone.Setup(specialAreaList, ScrollBar.scrollBarType.MissionMenu);
            }
        }

        if (partyPanelTransitioningThisFrame)
        {
            partyMissionList.RepositionItems();
        }

        if (pvpPanelTransitioningThisFrame)
        {
            pvpMissionList.RepositionItems();
        }

        // These values must be recorded after the checks above; otherwise the frame in which a
        // transition finishes would be missed.
        wasTransitioningNormalPanel = normalPanel.IsTransitioning;
        wasTransitioningSpecialPanel = specialPanel.IsTransitioning;
        wasTransitioningPartyPanel = partyPanel.IsTransitioning;
        wasTransitioningPvpPanel = pvpPanel.IsTransitioning;
    }

    /// <summary>
    /// Opening is asynchronous because the area list may first have to be fetched.
    /// </summary>
    public override void RequestMenuOpen()
    {
        StartCoroutine(CheckStatusAndOpenMenu());
    }

    /// <summary>
    /// Hides the cursor hint, then reports success with the requested next menu through the
    /// caller's callback.
    /// </summary>
    public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
    {
        if (cursorUp != null)
        {
            cursorUp.gameObject.SetActive(false);
        }

        param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
    }

    public override void CallbackAfterBringIn()
    {
        // Lets the PvP tutorial react once the menu is shown.
        TutorialPvp.OnMenuOpened(this);
    }

    public override void CallbackBeforeBringIn()
	{
        // A PvP selection stored in ParamBank forces the PvP tab before the tab is built.
        if (ParamBank.Retrieve<object>(ParamBank.Key.SelectPvpMission) != null)
        {
            selectMission = SelectMissionPvp;
        }

        // Updates the button states and builds the current tab's list each time the menu is
        // brought in.
        ChangeButtonStatus(selectMission);
        ButtonChanged(selectMission);
    }

    public override void CallbackAfterDismiss()
	{
        // Calls Release on every pooled item when the menu is dismissed.
        ReleaseAllListItems();
    }

    /// <summary>
    /// マスターデータのチェック
    /// マスターデータが存在したら初期化し、存在しない場合にはサーバから取得
    /// </summary>
    private IEnumerator CheckStatusAndOpenMenu()
    {
        // While a party mission is in play, the party mission level is loaded instead of this
        // menu. When the monster box is overloaded, the coroutine stops without opening anything.
        if(MessageCacheData.IsPlayPartyMission)
        {
            SceneLoader.Instance.RequestLoadLevel(HomeMenuController.MenuType.PartyMission,Tips.TipsType.ToPartyMission);

            yield break;
        }
        else if (MonsterTeamUtility.IsMonsterBoxOverloaded())
        {
            yield break;
        }

        // An expired cache triggers a server request; otherwise the cached response is used
        // straight away.
        bool shouldUpdateList = MessageCacheData.Expired(MessageCacheData.Key.Mission);
        if (shouldUpdateList)
        {
            // The checker is added as a component on this object, and the rest of the work happens
            // in its response callback. A failed or null response does nothing.
            MissionListChecker checker = GameObjectUtility.CreateWithComponent<MissionListChecker>(gameObject);
            checker.OnReceiveResponse += (response) =>
            {
                if (response != null && response.Result == ResultCode.SUCCESS)
                {
                    // 優先度順でソート
                    List<MessageAreaInfo> areaInfo = response.Areas;
                    // Areas are sorted by descending priority and each area's missions by
                    // ascending priority. For example, areas with priorities 1, 5 and 3 become 5,
                    // 3, 1.
                    areaInfo.Sort((x, y) =>
                    {
                        return y.Priority - x.Priority;
                    });

                    foreach (MessageAreaInfo info in areaInfo)
                    {
                        info.Missions.Sort((x, y) =>
                        {
                            return x.Priority - y.Priority;
                        });
                    }

                    // Caches the sorted response so that later opens within its lifetime skip the
                    // request.
                    MessageCacheData.Add(MessageCacheData.Key.Mission, response, 2.0);
                    // Resetting the count makes listUpdate true, so Setup rebuilds from the new
                    // data.
                    listUpdateCount = 0;
                    StartCoroutine(SetupAll(response, listUpdateCount <= 0));
                    ++listUpdateCount;
                    cacheUpdated = true;
                }
            };
        }
        else
        {
            // Cache path: Setup runs only if the count is still zero. Later opens reuse the
            // normalAreas, specialAreas and flags from the earlier Setup.
            var response = MessageCacheData.Get<MessageGetAreaListResponse>(MessageCacheData.Key.Mission);
            StartCoroutine(SetupAll(response, listUpdateCount <= 0));
            ++listUpdateCount;
            cacheUpdated = false;
        }
    }

    /// <summary>
    /// 全下準備
    /// </summary>
    private IEnumerator SetupAll(MessageGetAreaListResponse response, bool listUpdate)
    {
        // A pending special-mission request switches the tab that CallbackBeforeBringIn will
        // build.
        if (ParamBank.Retrieve<bool>(ParamBank.Key.SpecialMission,false))
        {
            selectMission = SelectMissionSpecial;
        }

        if (listUpdate)
        {
            yield return StartCoroutine(Setup(response));
        }
        // Refreshes the emergency item's warning when asked; a raid battle or a raid bonus flag
        // turns it on.
        if (ParamBank.Retrieve<object>(ParamBank.Key.UpdateEmergencyListItem) != null && emergencyListItem != null)
        {
            bool raidFight = BitUtility.Test(response.Flags, ConstMission.BIT_RAID_BATTLE);	//緊急討伐開催フラグ
            bool raidBonus = BitUtility.Test(response.Flags, ConstMission.BIT_RAID_BONUS);	//討伐ボーナス開催フラグ
            emergencyListItem.SetWarning(raidFight || raidBonus);
        }

        // For a raid request, raidEventEnabled holds the value from the last normal-tab build. If
        // no raid is running, this menu opens instead. The selected area is cleared in both cases.
        if (ParamBank.Retrieve<bool>(ParamBank.Key.RaidMission,false))
        {
            if (raidEventEnabled)
            {
                HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionRaid);
            }
            else
            {
                OpenMenu(HomeMenuController.MenuType.Mission);
            }
            MessageCacheData.SelectedArea = null;
            yield break;
        }

        // TransitMissionSelectMenu is only peeked here; ChangeMissionSelectDirectly retrieves it
        // when no matching area is found.
        bool openMissionSelectMenu = ParamBank.Retrieve<object>(ParamBank.Key.SelectMissionDirectly) != null ||
            ParamBank.Peek<object>(ParamBank.Key.TransitMissionSelectMenu) != null;
        if (openMissionSelectMenu)
        {
            ChangeMissionSelectDirectly(response);
        }
        else
        {
            OpenMenu(HomeMenuController.MenuType.Mission);
        }
    }

    /// <summary>
    /// セットアップ
    /// </summary>
    private IEnumerator Setup(MessageGetAreaListResponse response)
    {
        // Rebuilds both area lists from the response: normal-type areas go to one, and every other
        // type goes to the special list.
        normalAreas = new List<MessageAreaInfo>();
        specialAreas = new List<MessageAreaInfo>();

        foreach (MessageAreaInfo areaInfo in response.Areas)
        {
            if (areaInfo.AreaType == ConstMission.TYPE_NORMAL)
            {
                normalAreas.Add(areaInfo);
            }
            else
            {
                specialAreas.Add(areaInfo);
            }
        }

        // Counts chapters by adding chapter sizes until they cover all normal areas. For example,
        // 14 areas give sums of 6, 12 and 18, stopping at 18, so selectAreaPageMax is 3. With no
        // normal areas it stays 1.
        selectAreaPageMax = 1;
        int sum = 0;
        foreach (SelectAreaInfo area in selectAreaInfoList)
        {
            sum += area.areaNum;
            if (sum >= normalAreas.Count) break;
            selectAreaPageMax++;
        }

        ResponseFlags = response.Flags;

        // After a normal mission is cleared, the page jumps to the chapter holding the next area.
        // For example, if the cleared area is index 6, the next is 7. Scanning chapters from the
        // last down, the first start that is ≤ 7 is chapter 1 (start 6). Mathf.Min keeps the last
        // area in range when it was the one cleared.
        object clearedMission = ParamBank.Retrieve<object>(ParamBank.Key.ClearLatestNormalMission);
        if (clearedMission != null && MessageCacheData.SelectedArea != null)
        {
            int clearedAreaIndex = -1;
            for (int i = 0; i < normalAreas.Count; i++)
            {
                if (normalAreas[i].AreaId == MessageCacheData.SelectedArea.AreaId)
                {
                    clearedAreaIndex = i;
                    break;
                }
            }

            if (clearedAreaIndex >= 0)
            {
                MessageCacheData.SelectedNormalAreaPageIndex = 0;
                var nextAreaIndex = Mathf.Min(clearedAreaIndex + 1, normalAreas.Count - 1);
                for (int i = selectAreaInfoList.Count - 1; i >= 0; i--)
                {
                    if (nextAreaIndex >= selectAreaInfoList[i].startAreaIndex)
                    {
                        MessageCacheData.SelectedNormalAreaPageIndex = i;
                        break;
                    }
                }
            }
        }

        // A negative saved page index means the newest chapter; otherwise the saved index is
        // clamped to the chapter count.
        if (MessageCacheData.SelectedNormalAreaPageIndex < 0)
        {
            selectAreaPageIndex = selectAreaPageMax - 1;
        }
        else
        {
            selectAreaPageIndex = Mathf.Min(selectAreaPageMax - 1, MessageCacheData.SelectedNormalAreaPageIndex);
        }

        // Recomputed on each Setup, so the cursor hint disappears once there is more than one area
        // or mission.
        firstMission = false;
        if (normalAreas.Count <= 1 && normalAreas[0].Missions.Count <= 1)
        {
            firstMission = true;
        }

        yield break;
    }

    /// <summary>
    /// Queues an area's background and boss textures for the next TextureManager.Load.
    /// </summary>
    private void AddTextures(MessageAreaInfo areaInfo)
    {
        AddTextures(areaInfo.BackgroundImage, areaInfo.BossMonsterId);
    }

    private void AddTextures(string backgroundImage, int bossMonsterId)
    {
        backgrounds.Add(backgroundImage);

        // Boss ids of zero or less are not queued.
        if (bossMonsterId > 0)
        {
            monsters.Add(bossMonsterId);
        }
    }

    /// <summary>
    /// 次のスクロールリセット処理
    /// </summary>
    private void ChangeNormalMissionPage(int increment, bool bringInBack)
    {
        // Page changes wrap around: next from the last chapter goes to 0, and previous from 0 goes
        // to the last.
        selectAreaPageIndex += increment;
        if (selectAreaPageIndex < 0)
        {
            selectAreaPageIndex = selectAreaPageMax - 1;
        }
        else if (selectAreaPageIndex >= selectAreaPageMax)
        {
            selectAreaPageIndex = 0;
        }

        // The current items are released and the panel dismissed before the new page is built into
        // the same pool.
        ReleaseAll(normalAreaListItem);
        normalPanel.Dismiss();

        StartCoroutine(SetupNormalMission(selectAreaPageIndex, bringInBack));
    }

    /// <summary>
    /// PVPスクロールリスト更新
    /// </summary>
    private void ChangePvpMissionPage(int increment, bool bringInBack)
    {
        pvpPage += increment;
        if (pvpPage < 0) {
            pvpPage = pvpPageMax - 1;
        } else if (pvpPage >= pvpPageMax) {
            pvpPage = 0;
        }

        ReleaseAll(pvpMissionListItems);
        pvpPanel.Dismiss();

        StartCoroutine(SetupPvpMission(pvpPage, bringInBack));
    }

    /// <summary>
    /// ノーマルミッション[予約]
    /// </summary>
    private IEnumerator SetupNormalMission(int pageIndex, bool bringInBack)
    {
        // Blocks page buttons until the list is filled, because the texture load below spans
        // frames.
        IsBusy = true;

        var chapter = selectAreaInfoList[pageIndex];

        selectDesc.Text = chapter.title;

        chapterProgress.gameObject.SetActive(true);
        // Formats the chapter counter from the one-based page and the total chapter count.
        chapterProgress.Text = string.Format(StaticMessage.GetMessage("$_CHAPTER_PROGRESS"), pageIndex + 1, selectAreaInfoList.Count);

        // Next and previous buttons appear only when there is more than one chapter.
        bool paginationActive = selectAreaPageMax > 1;
        buttonNext.gameObject.SetActive(paginationActive);
        buttonPrev.gameObject.SetActive(paginationActive);

        normalAreaList.ClearList(false);

        bool raidEvent = BitUtility.Test(ResponseFlags, ConstMission.BIT_RAID_OPEN);	//開催フラグ
        bool raidFight = BitUtility.Test(ResponseFlags, ConstMission.BIT_RAID_BATTLE);	//緊急討伐開催フラグ
        bool raidBonus = BitUtility.Test(ResponseFlags, ConstMission.BIT_RAID_BONUS);	//討伐ボーナス開催フラグ
        bool raidExist = BitUtility.Test(ResponseFlags, ConstMission.BIT_RAID_EXISTS);	//討伐有効期限

        int startIndex = selectAreaInfoList[pageIndex].startAreaIndex;
        // endIndex is inclusive and clamped to the areas that exist. For example, page 1 with 8
        // areas gives start 6 and end min(12, 8) − 1 = 7, so two areas are shown.
        int endIndex = Mathf.Min(startIndex + selectAreaInfoList[pageIndex].areaNum, normalAreas.Count) - 1;

        // The emergency item is added before any area, so it always sits at the top of the list
        // while the raid is open and exists.
        if (raidEvent && raidExist )
        {
            emergencyListItem.SetWarning(raidFight || raidBonus);
            normalAreaList.AddItem(emergencyListItem.transform.parent.gameObject);
            raidEventEnabled = true;
        }
        else
        {
            emergencyListItem.SetWarning(false);
            raidEventEnabled = false;
        }

        int clearedAreas = 0;

        // First pass: queue textures and count cleared areas. It walks from endIndex down, so the
        // highest-index area lands in pool slot 0.
        backgrounds.Clear();
        monsters.Clear();
        for (int i = endIndex, index = 0; i >= startIndex; --i, ++index)
        {
            if (index < normalAreaListItem.Count)
            {
                var areaInfo = normalAreas[i];
                AddTextures(areaInfo);
            
                if (MessageCacheData.IsAreaCompleted(areaInfo))
                {
                    clearedAreas++;
                }
            }
        }

        areaProgress.gameObject.SetActive(true);
        // Progress reads as cleared areas out of the chapter's fixed size (6), not out of the
        // areas actually listed.
        areaProgress.Text = string.Format(StaticMessage.GetMessage("$_AREA_PROGRESS"), clearedAreas, chapter.areaNum);


        // Waits for the textures before any item's SetUp runs.
        yield return StartCoroutine(TextureManager.Instance.Load(backgrounds, monsters));

        // Second pass, in the same order as the first, so slot indices match.
        for (int i = endIndex, index = 0; i >= startIndex; --i, ++index)
        {
            if (index < normalAreaListItem.Count)
            {
                var areaInfo = normalAreas[i];

                AreaListItem listItem = normalAreaListItem[index];

                // Released items may be inactive, so the root is reactivated before reuse.
                if (!listItem.transform.parent.gameObject.activeSelf)
                {
                    listItem.transform.parent.gameObject.SetActive(true);
                }

                listItem.SetUp(areaInfo);
                normalAreaList.AddItem(listItem.transform.parent.gameObject);
            }
            else
            {
                Debug.LogError("buffer over flow");
            }
        }

        // Each page starts scrolled to its first item.
        normalAreaList.ScrollToItem(0, 0);

        // NormalAreaPage 保存
        MessageCacheData.SelectedNormalAreaPageIndex = pageIndex;

        // Cursor hint placement: with 1 item it goes to the default position; with 2 (emergency
        // item plus one area) it goes to the lower position; with any other count it is hidden.
        if (firstMission)
        {
            if (cursorUp == null)
            {
                cursorUp = Instantiate(prefabCursorUp) as SimSprite;
            }
            cursorUp.gameObject.SetActive(true);
            if (normalAreaList.Count == 1)
            {
                cursorUp.transform.localPosition = areaCursorLocalPosition;
            }
            else if (normalAreaList.Count == 2)
            {
                cursorUp.transform.localPosition = areaCursorLocalPositionWithRaidEvent;
            }
            else
            {
                cursorUp.gameObject.SetActive(false);
            }
        }

        IsBusy = false;
        // bringInBack comes from the previous button and plays the "Bring In Back" transition
        // instead of the normal bring-in.
        if (bringInBack)
        {
            normalPanel.StartTransition("Bring In Back");
        }
        else
        {
            normalPanel.BringIn();
        }
    }

    /// <summary>
    /// スペシャルミッションページ
    /// </summary>
    private IEnumerator SetupSpecialMission()
    {
        // Shows up to 10 special areas. Textures are queued for all of them, but only the first
        // maxNum are listed, in reverse order. For example, with 3 areas the pool slots get areas
        // 2, 1 and 0.
        IsBusy = true;

        specialAreaList.ClearList(false);
        int maxNum = Mathf.Min(specialAreaListItem.Count, specialAreas.Count);
        if (maxNum > 0)
        {
            selectDesc.Text = "$_MISSION_DESC_SPECIAL";

            backgrounds.Clear();
            monsters.Clear();
            foreach (MessageAreaInfo areaInfo in specialAreas)
            {
                AddTextures(areaInfo);
            }

            yield return StartCoroutine(TextureManager.Instance.Load(backgrounds, monsters));

            int listItemIndex = 0;
            for (int i = maxNum - 1; i >= 0; --i)
            {
                MessageAreaInfo areaInfo = specialAreas[i];
                AreaListItem listItem = specialAreaListItem[listItemIndex];
                if (!listItem.transform.parent.gameObject.activeSelf)
                {
                    listItem.transform.parent.gameObject.SetActive(true);
                }
                listItem.SetUp(areaInfo);
                specialAreaList.AddItem(listItem.transform.parent.gameObject);
                ++listItemIndex;
            }
        }
        else
        {
            // With no special areas, only a warning description is set, and the panel is still
            // brought in with an empty list.
            selectDesc.Text = "$_MISSION_WARNING";
        }

        IsBusy = false;
        specialPanel.BringIn();
    }

    private IEnumerator SetupPvpMission(int pageIndex, bool bringInBack)
    {
        // IsBusy is not set here; only SetupPvpMissionPage raises it once missions arrive.
        selectDesc.Text = "$_MISSION_PVP_NOTICE";

        areaProgress.gameObject.SetActive(true);
        areaProgress.Text = "$_MISSION_PVP_NOTICE2";

        pvpMissionList.ClearList(false);
        if (PlayerDataUtility.PlayerParameter.IsPvpEnable)
        {
            // Missions arrive through a callback. A non-empty list starts the page build; a null
            // or empty list shows a notice instead.
            PlayerPvpInfo.WithPvpMissions((List<MessagePvpMissionInfo> missions) =>
            {
                if (missions != null && missions.Count > 0)
                {
                    StartCoroutine(SetupPvpMissionPage(missions, pageIndex, bringInBack));
                }
                else
                {
                    ShowEmptyNotice(StaticMessage.GetMessage("$_MISSION_PVP_NONE"));
                }
            });
        }
        else
        {
            // PvP is locked, so the code searches upward from the current rank for the first rank
            // whose row has both a positive PvP cost and positive rounds. For example, at rank 8,
            // if rank 10 is the first such rank, the notice shows 10. If none is found below 100,
            // it shows 100.
            int unlockAt = PlayerDataUtility.PlayerParameter.Rank;
            while(unlockAt < 100)
            {
                DataPlayerRankRow data = DataTableUtility.GetPlayerRankData(unlockAt);
                if (data.max_pvp_cost > 0 && data.max_pvp_rounds > 0)
                {
                    break;
                }
                unlockAt++;
            }
            ShowEmptyNotice(String.Format(StaticMessage.GetMessage("$_MISSION_PVP_LOCKED"), unlockAt));
        }
        // The coroutine ends at once; the list itself is built by the coroutine that the callback
        // starts.
        yield break;
    }

    private IEnumerator SetupPvpMissionPage(List<MessagePvpMissionInfo> pvpMissions, int pageIndex, bool bringInBack)
    {
        IsBusy = true;
        // Page count is the ceiling of missions divided by 5, and it is recomputed each time
        // because missions can expire.
        pvpPageMax = (int)Math.Ceiling((double)pvpMissions.Count / PVP_ITEMS_PER_PAGE);
        bool paginationActive = pvpPageMax > 1;
        buttonNext.gameObject.SetActive(paginationActive);
        buttonPrev.gameObject.SetActive(paginationActive);

        // Resets the stored page when the list has shrunk below it.
        if (pvpPage >= pvpPageMax)
        {
            pvpPage = 0;
        }

        // For example, page 2 of 12 missions gives start 10 and end min(15, 12) = 12, so two items
        // are shown.
        int startIndex = pageIndex * PVP_ITEMS_PER_PAGE;
        int endIndex = Mathf.Min(startIndex + PVP_ITEMS_PER_PAGE, pvpMissions.Count);

        chapterProgress.gameObject.SetActive(true);
        chapterProgress.Text = string.Format(StaticMessage.GetMessage("$_PAGINATION"), pageIndex + 1, pvpPageMax);

        backgrounds.Clear();
        monsters.Clear();

        for (int i = startIndex; i < endIndex; ++i)
        {
            MessageMissionInfo missionInfo = pvpMissions[i].MissionInfo;
            AddTextures(missionInfo.BackgroundImage, missionInfo.BossMonsterId);
        }

        yield return StartCoroutine(TextureManager.Instance.Load(backgrounds, monsters));

        // i indexes missions and p indexes pool slots. One item is added per frame.
        for (int i = startIndex, p = 0; i < endIndex; ++i, ++p)
        {
            MessagePvpMissionInfo pvpMission = pvpMissions[i];
            PvpMissionListItem listItem = pvpMissionListItems[p];
            if (!listItem.transform.parent.gameObject.activeSelf)
            {
                listItem.transform.parent.gameObject.SetActive(true);
            }

            listItem.Setup(pvpMission);
            pvpMissionList.AddItem(listItem.transform.parent.gameObject);
            yield return null;
        }

        // The scroll bar is bound only after all items are in the list.
        pvpScrollBarClone.Setup(pvpMissionList, ScrollBar.scrollBarType.MissionMenu);
        IsBusy = false;

        if (bringInBack)
        {
            pvpPanel.StartTransition("Bring In Back");
        }
        else
        {
            pvpPanel.BringIn();
        }
    }

    /// <summary>
    /// Input is locked under a named key until the expired item has been removed; the matching
    /// unlock is at the end of MissionExpiredAsync.
    /// </summary>
    public void MissionExpired(PvpMissionListItem pvpListItem)
    {
        InputBlocker.Instance.ColliderLock("expired_mission");
        StartCoroutine(MissionExpiredAsync(pvpListItem));
    }

    private IEnumerator MissionExpiredAsync(PvpMissionListItem pvpListItem)
    {
        // The list object lives on the item's parent, the same root that was added to the list.
        IUIListObject listObj = (IUIListObject)pvpListItem.transform.parent.gameObject.GetComponent(typeof(IUIListObject));
        pvpMissionList.RemoveItem(listObj, false, true);
        // Waits for the list's reposition easing before removing the mission from player data and
        // releasing the item.
        yield return new WaitForSeconds(pvpMissionList.positionEaseDuration);
        PlayerPvpInfo.RemoveExpiredMission(pvpListItem.pvpMissionInfo);
        pvpListItem.Release();
        InputBlocker.Instance.ColliderUnlock("expired_mission");
    }

    /// <summary>
    /// パーティミッションページ[未予約]
    /// </summary>
    private IEnumerator SetupPartyMission()
    {
        // The list is filled only while the party event flag is set. It loads a fixed background
        // and a fixed boss id, then gives each of the 3 pooled items one search type: local,
        // friend and world.
        IsBusy = true;

        partyMissionList.ClearList(false);

        bool partyMissionEvent = BitUtility.Test(ResponseFlags, ConstMission.BIT_PARTY_OPEN);		//開催フラグ

        if (partyMissionEvent)
        {
            selectDesc.Text = "$_MISSIONMENU_PARTY_EXPLAIN";

            backgrounds.Clear();
            backgrounds.Add("mis_bg_25_Partymission1");
            monsters.Clear();
            monsters.Add(4013);
            yield return StartCoroutine(TextureManager.Instance.Load(backgrounds, monsters));

            int[] searchTypeList = new int[] {
                           ConstPartyMission.SEARCH_TYPE_LOCAL,
                           ConstPartyMission.SEARCH_TYPE_FRIEND,
                           ConstPartyMission.SEARCH_TYPE_WORLD,
                          };

            int cnt = 0;
            foreach (var area in partyAreaListItem)
            {
                // cnt stays in range because the pool and the search type array both hold 3
                // entries.
                area.SetUp(searchTypeList[cnt++]);
                partyMissionList.AddItem(area.transform.parent.gameObject);
            }
        }
        else
        {
            // With no party event, only a description is set, and the panel opens empty.
            selectDesc.Text = "$_PARTYMISSION_NOTHING";
        }

        IsBusy = false;
        partyPanel.BringIn();
    }

    /// <summary>
    /// 空の通知を表示
    /// </summary>
    /// <param name="message">Message.</param>
    private void ShowEmptyNotice(String message)
    {
        // Used for the PvP tab when there are no missions or PvP is locked. ButtonChanged hides it
        // again.
        emptyNotice.gameObject.SetActive(true);
        emptyNotice.Text = message;
    }

    private void OnButton(MessageAreaInfo areaInfo)
	{
        // Handles the choice of an area from a list.
        StartCoroutine(ChangeToMissionSelectMenu(areaInfo));
	}

    private IEnumerator ChangeToMissionSelectMenu(MessageAreaInfo areaInfo)
    {
        // MissionSelectMenu is found by object name and set up before the switch. Its end time is
        // EventLimit seconds minus the cache's age, floored at 0. For example, an EventLimit of
        // 3600 and a cache 600 s old give 3000. If reading the cache time throws, the full
        // EventLimit is kept and the message is logged.
        if (IsMissionListUpdateNecessary(areaInfo.AreaId))
        {
            var obj = GameObject.Find("MissionSelectMenu");
            if (obj != null)
            {
                var missionValidEndTime = DateTimeUtility.LocalTimeAtEnd(areaInfo.EventLimit);

                try
                {
                    var cacheDateTime = MessageCacheData.GetDateTime(MessageCacheData.Key.Mission);
                    var now = System.DateTime.Now;
                    var elapsedTimeSpan = now.Subtract(cacheDateTime);
                    var eventSeconds = areaInfo.EventLimit - (long)elapsedTimeSpan.TotalSeconds;
                    if (eventSeconds < 0)
                    {
                        eventSeconds = 0;
                    }
                    missionValidEndTime = DateTimeUtility.LocalTimeAtEnd(eventSeconds);
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.Message);
                }

                var menu = obj.GetComponent<MissionSelectMenu>();
                yield return StartCoroutine(menu.Setup(areaInfo, missionValidEndTime));

                // Marks that the select menu has been set up at least once.
                missionListUpdatedOnce = true;
            }
        }

        // The area is stored and the select menu requested whether or not it was set up again.
        MessageCacheData.SelectedArea = areaInfo;

        HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionSelect);
        yield break;
    }

    /// <summary>
    /// Skips the select menu setup only when it was set up before, the list came from the cache,
    /// and the same area as last time is chosen.
    /// </summary>
    private bool IsMissionListUpdateNecessary(int areaId)
    {
        if (!missionListUpdatedOnce)
        {
            return true;
        }

        if (!cacheUpdated && MessageCacheData.SelectedArea != null && MessageCacheData.SelectedArea.AreaId == areaId)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// ノーマルボタン
    /// </summary>
    private void OnNormalButton()
	{
        // Each tab button plays the decide sound, then rebuilds through ButtonChanged.
        SeHandler.Instance.Play((int)SeID.Decide);
        ButtonChanged(SelectMissionNormal);
	}

    /// <summary>
    /// スペシャルボタン
    /// </summary>
    private void OnSpecialButton()
	{
        SeHandler.Instance.Play((int)SeID.Decide);
        ButtonChanged(SelectMissionSpecial);
    }

    /// <summary>
    /// パーティボタン
    /// </summary>
    private void OnPartyButton()
	{
        SeHandler.Instance.Play((int)SeID.Decide);
        ButtonChanged(SelectMissionParty);
    }

    /// <summary>
    /// PVPボタン
    /// </summary>
    public void OnPvpButton()
    {
        // Public, unlike the other tab handlers, so it can be invoked from outside this class.
        SeHandler.Instance.Play((int)SeID.Decide);
        ButtonChanged(SelectMissionPvp);
    }

    private void ReleaseAllListItems()
    {
        // Calls Release on all four pools.
        ReleaseAll(normalAreaListItem);
        ReleaseAll(specialAreaListItem);
        ReleaseAll(partyAreaListItem);
        ReleaseAll(pvpMissionListItems);
    }

    /// <summary>
    /// Null-tolerant because the pools only exist after CallbackAfterStart.
    /// </summary>
    private void ReleaseAll(List<AreaListItem> listItems)
    {
        if (listItems != null)
        {
            foreach (AreaListItem listItem in listItems)
            {
                listItem.Release();
            }
        }
    }

    private void ReleaseAll(List<PvpMissionListItem> listItems)
    {
        if (listItems != null)
        {
            foreach (PvpMissionListItem listItem in listItems)
            {
                listItem.Release();
            }
        }
    }

	/// <summary>
	/// Hides all tab-specific widgets, releases every pool and dismisses every panel before
	/// starting the new tab's setup. The normal tab reopens on selectAreaPageIndex, and PvP always
	/// starts at page 0. selectMission is updated after the coroutine starts.
	/// </summary>
	private void ButtonChanged(int areaSelect)
	{
        if (cursorUp != null)
        {
            cursorUp.gameObject.SetActive(false);
        }

        chapterProgress.gameObject.SetActive(false);
        areaProgress.gameObject.SetActive(false);
        buttonNext.gameObject.SetActive(false);
        buttonPrev.gameObject.SetActive(false);
        emptyNotice.gameObject.SetActive(false);
        ReleaseAllListItems();
        normalPanel.Dismiss();
        specialPanel.Dismiss();
        partyPanel.Dismiss();
        pvpPanel.Dismiss();
        ChangeButtonStatus(areaSelect);

        if (areaSelect == SelectMissionNormal)
        {
            StartCoroutine(SetupNormalMission(selectAreaPageIndex, false));
        }
        else if (areaSelect == SelectMissionSpecial)
        {
            StartCoroutine(SetupSpecialMission());
        }
        else if (areaSelect == SelectMissionParty)
        {
            StartCoroutine(SetupPartyMission());
        }
        else if (areaSelect == SelectMissionPvp)
        {
            StartCoroutine(SetupPvpMission(0, false));
        }
        selectMission = areaSelect;
    }

    public void ChangeMissionSelectDirectly(MessageGetAreaListResponse response)
	{
        // Looks up the previously selected area by id in the response.
        MessageAreaInfo targetArea = null;
        if (MessageCacheData.SelectedArea != null)
		{
			int areaId = MessageCacheData.SelectedArea.AreaId;
			foreach(MessageAreaInfo areaInfo in response.Areas)
			{
				if(areaInfo.AreaId == areaId)
				{
					targetArea = areaInfo;
					break;
				}
			}
		}

        if (targetArea != null)
        {
            // A match goes straight to the mission select menu.
            StartCoroutine(ChangeToMissionSelectMenu(targetArea));
        }
        else
        {
            // With no match, the pending transit request is retrieved and discarded, and this menu
            // opens instead.
            ParamBank.Retrieve<object>(ParamBank.Key.TransitMissionSelectMenu);
            OpenMenu(HomeMenuController.MenuType.Mission);
        }
    }

    /// <summary>
    /// リスト要素の整列処理完了を待つ
    /// </summary>
    private IEnumerator RepositionItems(UIPanel p, UIScrollList s)
    {
        // Waits at least one frame, then until the panel stops transitioning, and only then
        // repositions the list.
        do
        {
            yield return null;
        }
        while (p.IsTransitioning);
        
        s.RepositionItems();
    }
    

    private void OnNextButton()
    {
        // Ignored while a list is being filled. Only the normal and PvP tabs page, and next uses
        // the plain bring-in.
        if (IsBusy) return;

        if (selectMission == SelectMissionNormal)
        {
            ChangeNormalMissionPage(1, false);
        }
        else if (selectMission == SelectMissionPvp)
        {
            ChangePvpMissionPage(1, false);
        }
    }

    private void OnPrevButton()
    {
        // Previous pages the same tabs but passes bringInBack, so the panel uses the "Bring In
        // Back" transition.
        if (IsBusy) return;

        if (selectMission == SelectMissionNormal)
        {
            ChangeNormalMissionPage(-1, true);
        }
        else if (selectMission == SelectMissionPvp)
        {
            ChangePvpMissionPage(-1, true);
        }
    }

    private void ChangeButtonStatus(int selectedIndex)
    {
        // The selected tab's button is disabled and its image set to state 1; the others are
        // enabled with state 0. Inactive buttons are skipped.
        for (int i = 0; i < SelectMissionMax; ++i)
        {
            bool isSelected = i == selectedIndex;

            UIStateToggleBtn3D button = buttonMission[i];
            if (button != null && button.gameObject.activeSelf)
            {
                button.controlIsEnabled = !isSelected;

                SimpleAtlasSprite sprite = buttonMissionImage[i];
                if (sprite != null)
                {
                    sprite.SetState(isSelected ? 1 : 0);
                }
            }
        }

        bool pvpUnlocked = PlayerDataUtility.PlayerParameter.IsPvpEnable;
        // Runs after the loop, so on a given call the loop sees the PvP button's earlier active
        // state.
        buttonMission[SelectMissionPvp].gameObject.SetActive(PlayerDataUtility.PlayerParameter.IsPvpEnable);
        pvpButtonLocked.SetActive(!pvpUnlocked);
    }

    /// <summary>
    /// One chapter of normal areas: a title key, a start index into normalAreas and an area count.
    /// </summary>
    private class SelectAreaInfo
    {
        public string title;
        public int startAreaIndex;
        public int areaNum;

        public SelectAreaInfo(string title, int index, int num)
        {
            this.title = title;
            this.startAreaIndex = index;
            this.areaNum = num;
        }
    }
}
