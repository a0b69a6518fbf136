/*
 * Builds the summon top menu and decides which summon buttons can be pressed. RequestMenuOpen
 * starts WaitAndSetup, which gets the normal, magical and box summon lists. It fetches all three
 * from the server when any cache entry has expired, and reads all three from MessageCacheData
 * otherwise. UpdateView then sets the buttons, texts and coin counts from those lists. The gacha
 * ticker runs next, and the menu opens only after the ticker's callback fires. UpdateView also
 * fills the isBoxGacha array, and the Special and Deluxe button handlers read it to choose the box
 * or non-box type. So UpdateView must run before those buttons can act as intended.
 */
using UnityEngine;

using System.Collections;
using System.Linq;

/// <summary>
///  ガチャメインメニュー.
/// </summary>
public class GachaTopMenu : MenuBase
{
    /// <summary>
    /// Indexes into gachaExplain, gachaTitle and gachaLimitText, used through
    /// ChangeActiveGachaText. UpdateView also writes gachaExplain[0] and [1] directly, which line
    /// up with Special and Deluxe.
    /// </summary>
    private const int Special = 0;
    private const int Deluxe = 1;
    private const int Magical = 2;
    private const int Premium = 3;
    private const int Big = 4;
    private const int Normal = 5;

    /// <summary>
    /// Indexes into gachaCountObj: one count badge for the normal summon and one for the special
    /// summon.
    /// </summary>
    private const int CountTypeNormal = 0;
    private const int CountTypeSpecial = 1;

    /// <summary>
    /// 出現モンスター情報.
    /// </summary>
    public GachaGetRareInfoAuto gachaRareInfo;

    /// <summary>
    /// サブタイトル.
    /// </summary>
    public TickerMessage tickerMessage;

    /// <summary>
    /// パネル.
    /// </summary>
    public UIPanel panel;

    /// <summary>
    /// ガチャボタン.
    /// </summary>
    public UIButton3D[] gachaButton;

    /// <summary>
    /// ガチャボタン画像.
    /// </summary>
    public SimpleAtlasSprite[] gachaButtonImage;

    /// <summary>
    ///  ガチャ所持枚数テキスト親オブジェクト.
    /// </summary>
    public GameObject[] gachaCountObj;

    /// <summary>
    /// Explanation text objects indexed by the summon constants. Their text is rewritten only for
    /// Special and Deluxe, depending on whether the box or non-box variant is shown.
    /// </summary>
    public GameObject[] gachaExplain;

    /// <summary>
    /// Title text objects, indexed and rewritten the same way as gachaExplain.
    /// </summary>
    public GameObject[] gachaTitle;

    /// <summary>
    /// Limit text objects; only the Magical, Special and Deluxe entries are toggled or written.
    /// </summary>
    public GameObject[] gachaLimitText;

    /// <summary>
    /// Number of normal summons the player's FriendshipCoin can pay for.
    /// </summary>
    public SpriteText normalGachaCount;

    /// <summary>
    /// Filled and shown by SetupNormalGachaFreeText according to the response's TimeService.
    /// </summary>
    public SpriteText normalGachaFreeText;

    /// <summary>
    /// Number of special summons (box or non-box) the player's PurpleCoin can pay for.
    /// </summary>
    public SpriteText specialGachaCount;

    /// <summary>
    /// Type most recently passed to RequestGachaPanelMenu.
    /// </summary>
    public int gachaType;

    /// <summary>
    /// ローディング中かどうかを示すプロパティ.
    /// </summary>
    public static bool IsLoading { get; private set; }

    /// <summary>
    /// 通常ガチャ 出現候補一覧.
    /// </summary>
    /// <value>The response.</value>
    public Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetGachaListResponse response { get; private set; }

    /// <summary>
    /// 魔法ガチャ出現候補一覧.
    /// </summary>
    /// <value>The magical response.</value>
    public Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetMagicalGachaListResponse magicalResponse { get; private set; }

    /// <summary>
    /// ボックスガチャ
    /// </summary>
    ///
    /// <value>The box response.</value>
    public Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetBoxGachaListResponse boxResponse { get; private set; }

    protected override string PlacementTag
    {
        get { return "summoning_menu"; }
    }

    /// <summary>
    /// Element [0] is true when the Special button stands for the box special summon, and [1] is
    /// the same for Deluxe. Both are recomputed by every UpdateView and read by the button
    /// handlers; both are false until UpdateView first runs.
    /// </summary>
    private bool[] isBoxGacha = new bool[2];

    /// <summary>
    /// 初期化時の処理を行います.
    /// </summary>
    /// <remarks>
    /// MenuBase.OnCompletedSceneChangeの後に行われます.
    /// MenuBaseではPanelのアニメーションによって表示を行っているため、
    /// CoroutineでSetActive(true)を使用していません.
    /// 直接メニューを呼び出すため、手動でSetActive(true)とPanelのアニメーションを呼ぶ必要があります.
    /// </remarks>
    public override void CallbackAfterStart()
    {
        // Parenting the ticker to the panel places it in the panel's local space, so the position
        // below is relative to the panel.
        tickerMessage.transform.parent = panel.transform;
        tickerMessage.transform.localPosition = new Vector3(0, 300, -2.5f);
    }

    /// <summary>
    /// ガチャがひけるメニューへの遷移 : 呼び出し
    /// </summary>
    public override void RequestMenuOpen()
    {
        // Setup runs as a coroutine because it may wait on server requests and on the ticker
        // before opening the menu.
        StartCoroutine(WaitAndSetup());
    }

    /// <summary>
    /// Order matters here: the lists are loaded (network or cache), UpdateView reads them, the
    /// ticker plays, and only then is the menu opened.
    /// </summary>
    private IEnumerator WaitAndSetup()
    {
        // If any one of the three cache entries has expired, all three lists are requested again
        // together, rather than only the expired one.
        bool cacheExpired =
            MessageCacheData.Expired(MessageCacheData.Key.Gacha) ||
            MessageCacheData.Expired(MessageCacheData.Key.MagicalGacha) ||
            MessageCacheData.Expired(MessageCacheData.Key.BoxGacha);

        if (cacheExpired)
        {
            // The request is only queued here and its callback runs when the requests are posted
            // below. Only a SUCCESS result is cached and stored. On any other result the property
            // keeps whatever value it already had.
            NetworkManager.Controller.AddRequest(
                new Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetGachaListRequest(),
                (Dorbetor.PELRILIO.DragonFever.Protocol.BaseMessage _response) =>
                {
                    Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetGachaListResponse response
                        = _response as Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetGachaListResponse;

                    if (response.Result == ResultCode.SUCCESS)
                    {
                        MessageCacheData.Add(MessageCacheData.Key.Gacha, response);
                        this.response = response;
                    }
                });

            NetworkManager.Controller.AddRequest(
                new Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetMagicalGachaListRequest(),
                (Dorbetor.PELRILIO.DragonFever.Protocol.BaseMessage _response) =>
                {
                    Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetMagicalGachaListResponse response
                        = _response as Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetMagicalGachaListResponse;

                    if (response.Result == ResultCode.SUCCESS)
                    {
                        MessageCacheData.Add(MessageCacheData.Key.MagicalGacha, response);
                        magicalResponse = response;
                    }
                });

            NetworkManager.Controller.AddRequest(
                new Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetBoxGachaListRequest(),
                (Dorbetor.PELRILIO.DragonFever.Protocol.BaseMessage _response) =>
                {
                    Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetBoxGachaListResponse response
                        = _response as Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetBoxGachaListResponse;

                    if (response.Result == ResultCode.SUCCESS)
                    {
                        MessageCacheData.Add(MessageCacheData.Key.BoxGacha, response);
                        boxResponse = response;
                    }
                });

            // Yields until the queued requests are posted, so UpdateView below sees whatever the
            // callbacks stored.
            yield return StartCoroutine(ServerConnection.PostRequest());
        }
        else
        {
            // Cache path: all three responses come from MessageCacheData with no network request.
            this.response =
                MessageCacheData.Get<Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetGachaListResponse>(MessageCacheData.Key.Gacha);

            magicalResponse =
                MessageCacheData.Get<Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetMagicalGachaListResponse>(MessageCacheData.Key.MagicalGacha);

            boxResponse =
                MessageCacheData.Get<Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetBoxGachaListResponse>(MessageCacheData.Key.BoxGacha);
        }

        // UpdateView reads response and boxResponse directly, so both must have been set by one of
        // the two paths above.
        UpdateView();

        // Cleared by the ticker's callback; the loop below polls it once per frame.
        bool isBusy = true;

        // Defaults to true when no status response is cached. Otherwise it takes the GACHA_TICKER
        // bit, and that bit is cleared in the cached status. On a later open the bit then reads
        // false unless the cached status has been replaced with the bit set again.
        bool changeFlag = true;
        Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetStatusResponse statusResponse =
            MessageCacheData.Get<Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetStatusResponse>(MessageCacheData.Key.News);
        if (statusResponse != null)
        {
            changeFlag = BitUtility.Test(statusResponse.Flags, ConstStatusFlag.GACHA_TICKER);
            statusResponse.Flags = BitUtility.Reset(statusResponse.Flags, ConstStatusFlag.GACHA_TICKER);
        }
        // The callback is assigned before ReceiveMessage so it is in place even if ReceiveMessage
        // invokes it right away.
        tickerMessage.Callback = () => { isBusy = false; };
        tickerMessage.ReceiveMessage(changeFlag, ConstTicker.TYPE_GACHA);
        while (isBusy)
        {
            yield return null;
        }

        // Reached only after the ticker has reported completion.
        OpenMenu(HomeMenuController.MenuType.Gacha);
    }

    /// <summary>
    ///  ガチャボタンの表示を更新.
    /// </summary>
    private void UpdateView()
    {
        // This local is reused with different meanings. First it holds whether a magical summon is
        // available, then, inside the loop, whether the normal list has an entry of the current
        // type. It is separate from the field this.isBoxGacha.
        bool isBoxGacha = false;
        string limitText = string.Empty;

        Dorbetor.PELRILIO.DragonFever.Protocol.MessageMagicalGachaInfo magicalGachaInfo = null;
        // The magical summon counts as available only when its info has a GachaId above zero;
        // otherwise the button and texts are turned off.
        if (magicalResponse != null && magicalResponse.MagicalGachas.GachaId > 0)
        {
            magicalGachaInfo = magicalResponse.MagicalGachas;
        }
        isBoxGacha = magicalGachaInfo != null ? true : false;

        if (isBoxGacha)
        {
            System.DateTime time = DateTimeUtility.FromUnixTimeToLocalTime(magicalGachaInfo.EndAt);
            // EndAt is converted from Unix time to local time, formatted as month/day and
            // hours:minutes:seconds with a trailing space, and inserted into the limit message
            // template.
            limitText = string.Format(StaticMessage.GetMessage("$_GACHA_TIME_LIMIT"), time.ToString("MM/dd HH:mm:ss") + " ");
            gachaLimitText[Magical].GetComponent<SpriteText>().Text = limitText;
        }
        ChangeButtonStatus("MagicalGacha", isBoxGacha);
        ChangeActiveGachaText(Magical, isBoxGacha);

        // ガチャボタンリスト.
        int[] types = new int[5] { ConstGacha.TYPE_PREMIUM, ConstGacha.TYPE_BIG, ConstGacha.TYPE_SPECIAL,
            ConstGacha.TYPE_DELUXE, ConstGacha.TYPE_NORMAL };
        // Parallel to types: the same index gives the button name, so the two arrays must keep the
        // same order.
        string[] buttonNames = new string[5] { "PremiumGacha", "BigGacha", "SpecialGacha", "DeluxeGacha", "NormalGacha" };
        for (int i = 0; i < types.Length; i++)
        {
            // Takes the first entry of this type. It is null when the server listed none, and in
            // that case the button is disabled on the next line.
            Dorbetor.PELRILIO.DragonFever.Protocol.MessageGachaInfo gacha = response.Gachas.Where(info => info.GachaType == types[i]).FirstOrDefault();
            isBoxGacha = gacha != null ? true : false;

            if (i >= 0 && i < buttonNames.Length)
            {
                ChangeButtonStatus(buttonNames[i], isBoxGacha);
            }

            int count = 0;
            switch (types[i])
            {
                case ConstGacha.TYPE_PREMIUM:
                    ChangeActiveGachaText(Premium, isBoxGacha);
                    break;
                case ConstGacha.TYPE_BIG:
                    ChangeActiveGachaText(Big, isBoxGacha);
                    break;
                case ConstGacha.TYPE_NORMAL:
                    ChangeActiveGachaText(Normal, isBoxGacha);
                    if (gacha != null)
                    {
                        // Integer division rounds down, so a FriendshipCoin of 250 and a Price of
                        // 100 give 2. The Price must be nonzero.
                        count = PlayerDataUtility.PlayerParameter.FriendshipCoin / gacha.Price;
                    }

                    // The free-time text is only set up when a normal summon exists.
                    if (isBoxGacha)
                    {
                        SetupNormalGachaFreeText();
                    }

                    // The badge appears only when the summon exists and at least one pull is
                    // affordable; a count of 0 hides it.
                    if (isBoxGacha && count > 0)
                    {
                        gachaCountObj[CountTypeNormal].SetActive(true);
                        normalGachaCount.Text = count.ToString();
                    }
                    else
                    {
                        gachaCountObj[CountTypeNormal].SetActive(false);
                    }
                    break;
                case ConstGacha.TYPE_SPECIAL:
                    // The box special summon is looked up whether or not a non-box one exists. It
                    // is only used when the normal list has no special entry.
                    Dorbetor.PELRILIO.DragonFever.Protocol.MessageBoxGachaInfo specialBox =
                        boxResponse.BoxGachas.Where(box => box.GachaType == ConstGacha.TYPE_BOX_SPECIAL).FirstOrDefault();

                    // State and badge are reset first so values from an earlier UpdateView do not
                    // carry over.
                    this.isBoxGacha[0] = false;
                    gachaCountObj[CountTypeSpecial].SetActive(false);
                    // At this point the Special texts follow whether a non-box special entry
                    // exists; the box branch below turns them back on.
                    ChangeActiveGachaText(Special, isBoxGacha);

                    if (isBoxGacha)
                    {
                        System.DateTime time = DateTimeUtility.FromUnixTimeToLocalTime(gacha.EndAt);
                        limitText = string.Format(StaticMessage.GetMessage("$_GACHA_TIME_LIMIT"), time.ToString("MM/dd HH:mm:ss") + " ");
                        gachaLimitText[Special].GetComponent<SpriteText>().Text = limitText;

                        // Same floor division as the normal count, using PurpleCoin against this
                        // summon's price.
                        count = PlayerDataUtility.PlayerParameter.PurpleCoin / gacha.Price;

                        gachaExplain[0].GetComponent<SpriteText>().Text = StaticMessage.GetMessage("$_GACHA_EXPLAIN_SPECIAL");
                        gachaTitle[0].GetComponent<SpriteText>().Text = StaticMessage.GetMessage("$_GACHA_TITLE_SPECIAL");

                        if (count > 0)
                        {
                            gachaCountObj[CountTypeSpecial].SetActive(true);
                            specialGachaCount.Text = count.ToString();
                        }
                    }
                    else if (specialBox != null)
                    {
                        if (i >= 0 && i < buttonNames.Length)
                        {
                            // Re-enables the button that the earlier ChangeButtonStatus call
                            // disabled because no non-box entry was found.
                            ChangeButtonStatus(buttonNames[i], true);
                        }

                        // Tells OnSpecialGachaButton to request the box special type.
                        this.isBoxGacha[0] = true;
                        ChangeActiveGachaText(Special, this.isBoxGacha[0]);

                        System.DateTime time = DateTimeUtility.FromUnixTimeToLocalTime(specialBox.EndAt);
                        limitText = string.Format(StaticMessage.GetMessage("$_GACHA_TIME_LIMIT"), time.ToString("MM/dd HH:mm:ss") + " ");
                        gachaLimitText[Special].GetComponent<SpriteText>().Text = limitText;

                        gachaExplain[0].GetComponent<SpriteText>().Text = StaticMessage.GetMessage("$_GACHA_EXPLAIN_BOX_SPECIAL");
                        gachaTitle[0].GetComponent<SpriteText>().Text = StaticMessage.GetMessage("$_GACHA_TITLE_BOX_SPECIAL");

                        count = PlayerDataUtility.PlayerParameter.PurpleCoin / specialBox.Price;

                        if (count > 0)
                        {
                            gachaCountObj[CountTypeSpecial].SetActive(true);
                            specialGachaCount.Text = count.ToString();
                        }
                    }
                    break;
                case ConstGacha.TYPE_DELUXE:
                    Dorbetor.PELRILIO.DragonFever.Protocol.MessageBoxGachaInfo deluxeBox =
                        boxResponse.BoxGachas.Where(box => box.GachaType == ConstGacha.TYPE_BOX_DELUXE).FirstOrDefault();

                    // Reset as for Special. Unlike Special, Deluxe has no count badge.
                    this.isBoxGacha[1] = false;
                    ChangeActiveGachaText(Deluxe, isBoxGacha);

                    // When a non-box deluxe entry exists, the box deluxe summon is never
                    // considered, even if that entry has no rolls left.
                    if (isBoxGacha)
                    {
                        // With rolls left, the limit, explanation and title are shown. With
                        // RollRest at 0 or below, the button and texts are disabled.
                        if (gacha.RollRest > 0)
                        {
                            System.DateTime time = DateTimeUtility.FromUnixTimeToLocalTime(gacha.EndAt);
                            limitText = string.Format(StaticMessage.GetMessage("$_GACHA_TIME_LIMIT"), time.ToString("MM/dd HH:mm:ss") + " ");
                            gachaLimitText[Deluxe].GetComponent<SpriteText>().Text = limitText;

                            gachaExplain[1].GetComponent<SpriteText>().Text = StaticMessage.GetMessage("$_GACHA_EXPLAIN_DELUXE");
                            gachaTitle[1].GetComponent<SpriteText>().Text = StaticMessage.GetMessage("$_GACHA_TITLE_DELUXE");
                        }
                        else if (i >= 0 && i < buttonNames.Length)
                        {
                            ChangeButtonStatus(buttonNames[i], false);
                            ChangeActiveGachaText(Deluxe, false);
                        }
                    }
                    else if (deluxeBox != null)
                    {
                        if (i >= 0 && i < buttonNames.Length)
                        {
                            ChangeButtonStatus(buttonNames[i], true);
                        }

                        this.isBoxGacha[1] = true;
                        ChangeActiveGachaText(Deluxe, this.isBoxGacha[1]);

                        System.DateTime time = DateTimeUtility.FromUnixTimeToLocalTime(deluxeBox.EndAt);
                        limitText = string.Format(StaticMessage.GetMessage("$_GACHA_TIME_LIMIT"), time.ToString("MM/dd HH:mm:ss") + " ");
                        gachaLimitText[Deluxe].GetComponent<SpriteText>().Text = limitText;

                        gachaExplain[1].GetComponent<SpriteText>().Text = StaticMessage.GetMessage("$_GACHA_EXPLAIN_BOX_DELUXE");
                        gachaTitle[1].GetComponent<SpriteText>().Text = StaticMessage.GetMessage("$_GACHA_TITLE_BOX_DELUXE");
                    }
                    break;
            }
        }

        // Rare monster info is shown only when the normal list carries at least one entry.
        if (response.RareInfos.Count > 0)
        {
            gachaRareInfo.transform.parent = panel.transform;
            gachaRareInfo.transform.localPosition = new Vector3(0, -285.0f, -0.1f);
            gachaRareInfo.Setup(response.RareInfos);
        }
        else
        {
            gachaRareInfo.transform.parent = panel.transform;
            // With no entries, the info is moved far from its visible position and reset instead
            // of being set up.
            gachaRareInfo.transform.localPosition = new Vector3(0, 10000, -0.1f);
            gachaRareInfo.Reset();
        }
    }

    /// <summary>
    /// Starts from an empty, hidden text, so it stays hidden for a null response, SERVICE_NONE, or
    /// any unrecognised service value. It is shown only for the lunch, dinner and daily cases.
    /// </summary>
    private void SetupNormalGachaFreeText()
    {
        this.normalGachaFreeText.Text = string.Empty;
        this.normalGachaFreeText.Hide(true);

        if (response == null)
        {
            return;
        }

        int type = this.response.TimeService;
        if (type == ConstGacha.SERVICE_NONE)
        {
            return;
        }

        switch (type)
        {
            case ConstGacha.SERVICE_LUNCH:
                this.normalGachaFreeText.Text = StaticMessage.GetMessage("$_GACHA_BUTTON_LUNCH_TOP");
                break;
            case ConstGacha.SERVICE_DINNER:
                this.normalGachaFreeText.Text = StaticMessage.GetMessage("$_GACHA_BUTTON_DINNER_TOP");
                break;
            case ConstGacha.SERVICE_DAILY:
                this.normalGachaFreeText.Text = StaticMessage.GetMessage("$_GACHA_BUTTON_DAILY_TOP");
                break;
            default:
                return;
        }

        this.normalGachaFreeText.Hide(false);
    }

    /// <summary>
    /// Requests the menu close.
    /// </summary>
    /// <param name="param">Parameter.</param>
    public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
    {
        // Closing does no work of its own: it reports Ok at once and passes the requested next
        // menu back.
        param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
    }

    /// <summary>
    /// プレミアム召喚メニューボタンが押されたときの処理.
    /// </summary>
    private void OnPremiumGachaButton()
    {
        this.RequestGachaPanelMenu(ConstGacha.TYPE_PREMIUM);
    }

    /// <summary>
    /// 豪華召喚メニューボタンが押されたときの処理.
    /// </summary>
    private void OnBigGachaButton()
    {
        this.RequestGachaPanelMenu(ConstGacha.TYPE_BIG);
    }

    /// <summary>
    /// 通常召喚メニューボタンが押されたときの処理.
    /// </summary>
    private void OnNormalGachaButton()
    {
        this.RequestGachaPanelMenu(ConstGacha.TYPE_NORMAL);
    }

    /// <summary>
    /// 特別召喚メニューボタンが押されたときの処理.
    /// </summary>
    private void OnSpecialGachaButton()
    {
        // Uses the state left by the last UpdateView: the box special type when only the box
        // variant was available, and the non-box type otherwise.
        if (this.isBoxGacha[0] == true)
        {
            this.RequestGachaPanelMenu(ConstGacha.TYPE_BOX_SPECIAL);
        }
        else
        {
            this.RequestGachaPanelMenu(ConstGacha.TYPE_SPECIAL);
        }
    }

    /// <summary>
    ///  豪華真・降誕メニューボタンが押されたときの処理.
    /// </summary>
    private void OnDeluxeGachaButton()
    {
        // Same choice as the Special button, using element [1] for Deluxe.
        if (this.isBoxGacha[1] == true)
        {
            this.RequestGachaPanelMenu(ConstGacha.TYPE_BOX_DELUXE);
        }
        else
        {
            this.RequestGachaPanelMenu(ConstGacha.TYPE_DELUXE);
        }
    }

    /// <summary>
    /// 魔法降誕メニューボタンが押されたときの処理.
    /// </summary>
    private void OnMagicalGachaButton()
    {
        // The magical summon loads its own level through SceneLoader instead of going through the
        // summon panel menu.
        SceneLoader.Instance.RequestLoadLevel(HomeMenuController.MenuType.GachaMagical);
    }

    /// <summary>
    /// 次の×回が押されたときの処理.
    /// </summary>
    private void OnNextButton()
    {
    }

    /// <summary>
    /// 前の×回が押されたときの処理.
    /// </summary>
    private void OnPrevButton()
    {
    }

    /// <summary>
    /// The type is left in ParamBank under GachaPanelInfo, and the panel menu is requested
    /// afterwards. The type is also kept in gachaType.
    /// </summary>
    private void RequestGachaPanelMenu(int type)
    {
        this.gachaType = type;

        ParamBank.Put(ParamBank.Key.GachaPanelInfo, type);
        HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.GachaPanel);
    }

    /// <summary>
    /// Finds the button by GameObject name; gachaButton and gachaButtonImage are parallel arrays.
    /// Only the first match changes, and an unknown name changes nothing. Image state 0 goes with
    /// an enabled button and state 1 with a disabled one.
    /// </summary>
    private void ChangeButtonStatus(string objName, bool control)
    {
        for (int i = 0; i < gachaButton.Length; ++i)
        {
            if (gachaButton[i].name.Equals(objName))
            {
                gachaButton[i].controlIsEnabled = control;
                if (control)
                {
                    gachaButtonImage[i].SetState(0);
                }
                else
                {
                    gachaButtonImage[i].SetState(1);
                }
                break;
            }
        }
    }

    /// <summary>
    /// ガチャボタン上テキストの表示非表示
    /// </summary>
    /// <param name="type">ガチャ種別</param>
    private void ChangeActiveGachaText(int type, bool isDisplay)
    {
        // The type indexes gachaExplain, gachaTitle and gachaLimitText directly. Only Magical,
        // Special and Deluxe have their limit text toggled; other types leave gachaLimitText
        // untouched.
        gachaExplain[type].SetActive(isDisplay);
        gachaTitle[type].SetActive(isDisplay);

        switch (type)
        {
            // 魔法
            // 特別
            // 豪華
            case Magical:
            case Special:
            case Deluxe:
                gachaLimitText[type].SetActive(isDisplay);
                break;
            default:
                break;
        }
    }
}
