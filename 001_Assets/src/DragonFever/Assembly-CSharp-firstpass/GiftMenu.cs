/*
 * Runs the gift menu, which has four panels: the top panel, card sending, coin item purchase and
 * the owned gift card list. RequestMenuOpen shows the top panel and asks the server for gift info.
 * On success it stores that response in a field, then fills the coin labels, the friend list, the
 * item list and the card counts, and starts a looping evolution animation on two monster panels.
 * UpdateCoinNum, SendGiftCard, BuyItem and the explain and send-all buttons all read that stored
 * response, and send and buy results patch it. The button handlers swap panels and track the
 * current one, which RequestMenuClose keeps visible while hiding the rest.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class GiftMenu : MenuBase
{
    public UIPanel topPanel = null;
    public UIPanel sendMenuPanel = null;
    public UIPanel itemBuyMenuPanel = null;
    public UIPanel giftCardListMenuPanel = null;
    public UIScrollList playerList = null;
    public UIScrollList itemList = null;
    public UIScrollList giftCardList = null;
    public UIListItemContainer friendButtonPrefab = null;
    public UIListItemContainer giftItemButtonPrefab = null;
    public Fader fader = null;
    public GiftExplainDialog giftExplainDialog = null;
    public SpriteText coinNum = null;
    public SpriteText coinNum2 = null;
    public UIButton sendAllButton = null;

    // ギフトカード使用時の演出関連
    public GameObject monsterPanelPrefab = null;
    public GameObject monsterPanelContainer = null;
    public SpriteText monsterNameText = null;
    public SpriteText monsterParameterText = null;
    public GameObject monsterEvolutionBefore = null;
    public GameObject monsterEvolutionAfter = null;
    /// <summary>
    /// Flipped once by each EvolutionGameObject run, and DrawMonsterParameter reads it to pick the
    /// text format. Because it starts true, the first flip yields false, so the first label drawn
    /// uses the normal skill format.
    /// </summary>
    bool isEvolutionAfter = true;
    public SimSprite[] cards = null;

    /// <summary>
    /// Holds the last successful gift info response and stays null until one arrives. SendGiftCard
    /// and BuyItem overwrite its coin count, friends and sent ids so later checks see current
    /// numbers.
    /// </summary>
    MessageGetGiftInfoResponse response = null;
    /// <summary>
    /// Tracks the panel now on screen; RequestMenuClose leaves only this one at full scale.
    /// </summary>
    private UIPanel currentPanel = null;
    /// <summary>
    /// Filled in CallbackAfterStart in the order the inline comments give; RequestMenuOpen and
    /// RequestMenuClose iterate it, so it must be built before either runs.
    /// </summary>
    private UIPanel[] panels = null;
    /// <summary>
    /// Exactly two instances: index 0 gets the completed monster and index 1 gets its evolved form.
    /// </summary>
    private GameObject[] monsterPanels = null;

    /// <summary>
    /// Runs the one-time setup: initializes the explain dialog, builds the panel array and creates
    /// the two monster panels under the container at its origin.
    /// </summary>
    public override void CallbackAfterStart()
    {
        giftExplainDialog.Initialize();

        // 全画面の取得
        panels = new UIPanel[] {
            topPanel,        // 0:一枚目
            sendMenuPanel,   // 1:カード送信メニュー
            itemBuyMenuPanel,// 2:アイテム購入メニュー
            giftCardListMenuPanel,            // 3:所持ギフトカードリスト
        };

        // モンスターパネル作成
        monsterPanels = new GameObject[2];
        for (int i = 0; i < monsterPanels.Length; i++)
        {
            monsterPanels[i] = Instantiate(monsterPanelPrefab) as GameObject;
            monsterPanels[i].transform.parent = monsterPanelContainer.transform;
            monsterPanels[i].transform.localPosition = Vector3.zero;
            // Panels start hidden by zero scale, not by deactivation, so they stay active for
            // their animations later.
            Hide(monsterPanels[i]);
        }
    }

    public override void RequestMenuOpen()
    {
        // Every open rebuilds the lists from a fresh server response instead of reusing the
        // previous one.
        OpenMenu(HomeMenuController.MenuType.Gift);

        // 一枚目の画面を指定する。
        currentPanel = topPanel;
        Vector3 shownPosition = Vector3.zero;
        Vector3 hidePosition = MenuVector.standbyPos;
        // Every panel is set to full scale. Only the current panel sits at the origin; the others
        // are parked at MenuVector.standbyPos, from which BringIn moves them.
        foreach (UIPanel panel in panels)
        {
            if (panel == currentPanel)
                panel.transform.localPosition = shownPosition;
            else
                panel.transform.localPosition = hidePosition;

            Show(panel.gameObject);
        }

        // リクエストを送信
        NetworkManager.Controller.AddRequest(new MessageGetGiftInfoRequest(), delegate(BaseMessage _response)
        {
            var result = _response as MessageGetGiftInfoResponse;
            // Any non-success result returns to the Home menu and leaves the stored response
            // unchanged.
            if (result.Result == ResultCode.SUCCESS)
            {
                response = result;

                UpdateCoinNum();
                UpdateFriendList(result.Friends, result.CardSendedIds);

                {
                    // The scroll position is saved before the list is cleared and restored after
                    // it is rebuilt, so a refresh does not jump the view.
                    var pos = itemList.ScrollPosition;
                    itemList.ClearList(true);
                    foreach (MessageGiftCoinItemInfo giftCoinItemInfo in result.GiftCoinItems)
                    {
                        var obj = Instantiate(giftItemButtonPrefab) as UIListItemContainer;
                        var button = obj.GetComponentInChildren<GiftItemButton>();
                        button.Setup(this, giftCoinItemInfo);
                        itemList.AddItem(obj);
                    }
                    itemList.ScrollPosition = pos;
                }

                // ギフトカードの表示
                var giftCards = result.GiftCards;
                // Card slots are matched to GiftCards by index. For example, with three slots and
                // two entries, slots 0 and 1 show their counts and slot 2 is blacked out with "-".
                // A count of 0 still shows the number but also uses the blackout state.
                for (int i = 0; i < cards.Length; i++)
                {
                    if (i < giftCards.Count)
                    {
                        int num = giftCards[i].Num;
                        cards[i].GetComponentInChildren<SpriteText>().Text = string.Format(StaticMessage.GetMessage("$_GIFT_CARD_NUM"), num);
                        if (0 < num)
                            cards[i].SetStateByName("normal");
                        else
                            cards[i].SetStateByName("blackout");
                    }
                    else
                    {
                        cards[i].SetStateByName("blackout");
                        cards[i].GetComponentInChildren<SpriteText>().Text = "-";
                    }
                }

                // The animation runs only when the completed monster has evolution data. Panel 0
                // shows the monster before evolution and panel 1 shows evolution_monster_id.
                DataEvolutionRow dataEvolution = DataTableUtility.GetEvolutionData(result.CompleteMonsterId);
                if (dataEvolution != null)
                {
                    // 進化前のモンスターを描画
                    int afterId = dataEvolution.evolution_monster_id;
                    monsterPanels[0].GetComponent<TutorialMonsterImage>().Setup(result.CompleteMonsterId);
                    monsterPanels[1].GetComponent<TutorialMonsterImage>().Setup(afterId);
                    // Stopping by name first keeps a reopened menu from running two copies of the
                    // animation loop at once.
                    StopCoroutine("MonsterPanelAnimation");
                    StartCoroutine("MonsterPanelAnimation");
                }
            }
            else
            {
                HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Home);
            }
        });
        NetworkManager.Controller.PostRequest();
    }

    /// <summary>
    /// 所持コインを更新します
    /// </summary>
    private void UpdateCoinNum()
    {
        // Both labels get the same formatted text. Because this reads the stored response, it can
        // run only after a successful gift info reply.
        coinNum.Text = string.Format(StaticMessage.GetMessage("$_GIFT_COIN_CURRENT"), response.CoinNum);
        coinNum2.Text = string.Format(StaticMessage.GetMessage("$_GIFT_COIN_CURRENT"), response.CoinNum);
    }

    /// <summary>
    /// フレンドリストを更新します
    /// </summary>
    private void UpdateFriendList(List<MessageFriendInfo> friendList, List<MessageLongInfo> sendUidList)
    {
        // Sent ids are unwrapped to plain longs so each friend can be checked with Contains. That
        // is a linear scan, so the cost grows as friends times sent ids.
        var sendUidArray = new List<long>(from sendUid in sendUidList select sendUid.Item);

        var pos = playerList.ScrollPosition;
        playerList.ClearList(true);
        var sendAllFlag = false;
        foreach (MessageFriendInfo friendInfo in friendList)
        {
            // A friend counts as already sent when their UserIdentifier appears among the sent
            // ids; the row button gets this flag.
            var _isSended = sendUidArray.Contains(friendInfo.UserIdentifier) ? true : false;

            var obj = Instantiate(friendButtonPrefab) as UIListItemContainer;
            var button = obj.GetComponentInChildren<GiftFriendButton>();
            button.Setup(this, friendInfo, _isSended);
            playerList.AddItem(obj);

            // The flag becomes true as soon as any friend has not been sent a card. When every
            // friend is sent, or the list is empty, the send-all button is disabled.
            sendAllFlag = sendAllFlag || !_isSended;
        }
        playerList.ScrollPosition = pos;
        sendAllButton.controlIsEnabled = sendAllFlag;
    }

    #region モンスター進化関係
    /// <summary>
    /// 終了するまで進化アニメーションを継続し続けます
    /// </summary>
    private IEnumerator MonsterPanelAnimation()
    {
        // Each pass starts two overlapping child coroutines, then waits five seconds from when
        // they started before the next pass.
        while (true)
        {
            GameObject before = monsterPanels[0];
            GameObject after = monsterPanels[1];
            // The monster id is read from the stored response on every pass. When it has no
            // evolution data the loop ends with yield break.
            int beforeId = response.CompleteMonsterId;

            // The two child runs swap roles. At 0 seconds, panel 1 plays its out clip, the labels
            // switch to the pre-evolution monster and panel 0 plays its in clip. At 1.8 seconds,
            // panel 0 plays out, the labels switch to the evolved monster and panel 1 plays in.
            // Whether these overlap depends on the clip lengths.
            DataEvolutionRow dEvolution = DataTableUtility.GetEvolutionData(beforeId);
            if (dEvolution == null)
            {
                yield break;
            }
            int afterId = dEvolution.evolution_monster_id;

            // 最初の表示
            StartCoroutine(EvolutionGameObject(after, before, beforeId, monsterEvolutionAfter, monsterEvolutionBefore, 0.0f));

            // 進化前
            StartCoroutine(EvolutionGameObject(before, after, afterId, monsterEvolutionBefore, monsterEvolutionAfter, 1.8f));

            // 進化終了後のwait
            yield return new WaitForSeconds(5.0f);
        }
    }

    /// <summary>
    /// 指定したゲームオブジェクトが進化アニメーションするまでwaitし、終了するまで待ちます
    /// </summary>
    private IEnumerator EvolutionGameObject(GameObject before, GameObject after, int afterId, GameObject hideEvolutionTitle, GameObject showEvolutionTitle, float waitSec)
    {
        // 進化待ち
        yield return new WaitForSeconds(waitSec);

        // 進化アニメーションを待つ
        string evoOut = "gacha_evo_out";
        string evoIn = "gacha_evo_in";
        // The wait uses the clip's own length, so the labels change only after the outgoing panel
        // finishes its out animation.
        before.animation.Play(evoOut);
        yield return new WaitForSeconds(before.animation[evoOut].clip.length);

        // モンスター名とパラメータ
        if (isEvolutionAfter == true)
        {
            // Each run toggles the flag, so two runs per pass bring it back to where it started.
            // Starting from true, the pre-evolution labels use the normal skill format and the
            // evolved labels use the leader skill format.
            isEvolutionAfter = false;
        }
        else
        {
            isEvolutionAfter = true;
        }

        // One title object is hidden and the other shown, so exactly one of the before and after
        // titles is visible after each swap.
        Hide(hideEvolutionTitle);
        Show(showEvolutionTitle);
        DrawMonsterParameter(afterId);
        // Repositions the gift card list items after the name and parameter texts change.
        giftCardList.RepositionItems();

        // ネクストを再生するまで待つ
        after.animation.Play(evoIn);
        // The coroutine ends only after the incoming panel's in clip has had its full length to
        // play.
        yield return new WaitForSeconds(after.animation[evoIn].clip.length);
    }

    /// <summary>
    /// モンスターのidからパラメータを表示
    /// </summary>
    private void DrawMonsterParameter(int monsterId)
    {
        // Both formats show last_hp and last_attack. They differ only in the third value: the
        // leader skill name when isEvolutionAfter is true, otherwise the normal skill name.
        DataMonsterRow dMonster = DataTableUtility.GetMonsterData(monsterId);
        monsterNameText.Text = MonsterViewName.Name(dMonster);

        if (isEvolutionAfter == true)
        {
            DataLeaderSkillRow dLeader = DataTableUtility.GetLeaderSkillData(dMonster.leader_skill_id);
            monsterParameterText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_MONSTER_PARAMETERS_EVOLUTION"), dMonster.last_hp, dMonster.last_attack, MonsterViewName.Name(dLeader));
        }
        else
        {
            DataSkillRow dSkill = DataTableUtility.GetSkillData(dMonster.skill_id);
            monsterParameterText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_MONSTER_PARAMETERS"), dMonster.last_hp, dMonster.last_attack, MonsterViewName.Name(dSkill));
        }
    }
    #endregion

    /// <summary>
    /// カードを送るボタンを押した時。
    /// </summary>
    void OnCardSendButton()
    {
        // The three forward handlers follow the same pattern: play the sound, dismiss the top
        // panel, bring in the target panel and record it as currentPanel so closing keeps it
        // visible.
        SeHandler.Instance.Play(14);
        topPanel.Dismiss();
        sendMenuPanel.BringIn();
        currentPanel = sendMenuPanel;
    }

    /// <summary>
    /// カードリスト画面に遷移するボタンを押した時。
    /// </summary>
    void OnCardListButton()
    {
        SeHandler.Instance.Play(14);
        topPanel.Dismiss();
        giftCardListMenuPanel.BringIn();
        currentPanel = giftCardListMenuPanel;
    }

    /// <summary>
    /// アイテム購入ボタンを押した時。
    /// </summary>
    void OnItemBuyButton()
    {
        SeHandler.Instance.Play(14);
        topPanel.Dismiss();
        itemBuyMenuPanel.BringIn();
        currentPanel = itemBuyMenuPanel;
    }

    /// <summary>
    /// ギフト説明ボタンを押された時。
    /// </summary>
    void OnEventExplainButton()
    {
        SeHandler.Instance.Play(14);
        // The name and explain text come from the stored response, so this needs a successful open
        // first.
        giftExplainDialog.Setup(response.Name, response.Explain);
    }

    /// <summary>
    /// トップメニューの戻るボタンを押したとき
    /// </summary>
    void OnTopPanelBackButton()
    {
        SeHandler.Instance.Play(14);
        // Backing out of the top panel leaves the gift menu for Home, whereas the other back
        // handlers only return to the top panel.
        HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Home);
    }

    /// <summary>
    /// カード送信メニューの戻るボタンを押したとき
    /// </summary>
    void OnSendMenuPanelBackButton()
    {
        SeHandler.Instance.Play(14);
        // The sub-panel back handlers use the reverse transitions, DismissBack and BringInBack,
        // and reset currentPanel to the top panel.
        sendMenuPanel.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
        topPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
        currentPanel = topPanel;
    }

    /// <summary>
    /// アイテム購入画面の戻るボタンを押したとき
    /// </summary>
    void OnItemBuyMenuPanelBackButton()
    {
        SeHandler.Instance.Play(14);
        itemBuyMenuPanel.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
        topPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
        currentPanel = topPanel;
    }

    /// <summary>
    /// 所持ギフトカードリスト画面の戻るボタンを押したとき
    /// </summary>
    void OnGiftCardListMenuPanelBackButton()
    {
        SeHandler.Instance.Play(14);
        giftCardListMenuPanel.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
        topPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
        currentPanel = topPanel;
    }

    /// <summary>
    /// 全員に贈るボタンを押したとき
    /// </summary>
    void OnSendAllButton()
    {
        // Equal counts are taken to mean every friend has been sent a card, and the button does
        // nothing. This assumes each sent id belongs to a listed friend.
        if (response.Friends.Count == response.CardSendedIds.Count)
        {
            return;
        }

        // Captured before confirmation and used to report shortfalls. For example, with 10 friends
        // and 3 sent, sendNum is 7; if the server reports SendNum 5, the message adds a failed
        // count of 2.
        int sendNum = response.Friends.Count - response.CardSendedIds.Count;

        // 送信確認
        ModalDialog.Small.Open(new ModalDialog.ResponseParameter(
            StaticMessage.GetMessage("$_GIFT_CARD_SEND_ALL_CONFIRM"),
            delegate()
            {
                // Every friend id is submitted, including ids already sent to; the server's
                // SendNum is what the result message reports.
                var uidList = new List<long>(from friend in response.Friends select friend.UserIdentifier);
                SendGiftCard(uidList, delegate(MessageSendGiftCardResponse sendGiftResponse)
                {
                    var message = string.Format(StaticMessage.GetMessage("$_GIFT_CARD_SENDED_ALL"), sendGiftResponse.SendNum);
                    if (sendGiftResponse.SendNum < sendNum)
                    {
                        message += CommonUtils.NewLine(2) + string.Format(StaticMessage.GetMessage("$_GIFT_CARD_SEND_FAILED_NUM"), sendNum - sendGiftResponse.SendNum);
                    }

                    ModalDialog.Small.Open(new ModalDialog.ResponseParameter(message));
                });
            }));
    }

    /// <summary>
    /// The callback is invoked only for a successful result with Status 0.
    /// </summary>
    public delegate void SendGiftCardSuccessCallback(MessageSendGiftCardResponse response);
    public void SendGiftCard(List<long> uidList, SendGiftCardSuccessCallback callback)
    {
        // Each id is wrapped in a MessageLongInfo, and the request carries the event id from the
        // stored response.
        var longInfoList = new List<MessageLongInfo>(from uid in uidList select new MessageLongInfo(uid));
        NetworkManager.Controller.AddRequest(new MessageSendGiftCardRequest(response.EventId, longInfoList), delegate(BaseMessage _response)
        {
            var result = _response as MessageSendGiftCardResponse;

            if (result.Result == ResultCode.SUCCESS)
            {
                // On Status 0 the friend list is rebuilt, then the coin count, friends and sent
                // ids are copied into the stored response so later send-all and buy checks use the
                // new values.
                if (result.Status == 0) // 成功
                {
                    UpdateFriendList(result.Friends, result.CardSendedIds);

                    response.CoinNum = result.CoinNum;
                    response.Friends = result.Friends;
                    response.CardSendedIds = result.CardSendedIds;

                    UpdateCoinNum();

                    if (callback != null) callback(result);
                }
                else if (result.Status == 1) // 贈る回数を超えている
                {
                    StringBuilder sb = new StringBuilder();
                    // On Status 1 the message is built from the failed and limit texts, and the
                    // remaining count is appended only when it is above zero. Any other status
                    // shows nothing.
                    sb.Append(StaticMessage.GetMessage("$_GIFT_CARD_SEND_FAILED")); sb.Append("\n\n");
                    sb.Append(StaticMessage.GetMessage("$_GIFT_CARD_SEND_LIMIT")); sb.Append("\n\n");
                    if (result.RestSendNum > 0)
                        sb.Append(string.Format(StaticMessage.GetMessage("$_GIFT_CARD_SEND_REST"), result.RestSendNum));

                    ModalDialog.ResponseParameter message = new ModalDialog.ResponseParameter(sb.ToString());
                    ModalDialog.Small.Open(message);
                }
            }
            else
            {
                // A non-success result sends the player back to Home without touching the stored
                // response.
                HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Home);
            }
        });
        NetworkManager.Controller.PostRequest();
    }

    /// <summary>
    /// Runs its client checks in order: first the stamina or guts cap for those kit types, then the
    /// coin balance, then a confirmation dialog. Only confirming queues the purchase request.
    /// </summary>
    public void BuyItem(MessageGiftCoinItemInfo itemInfo)
    {
        // 最大値にしないか確認
        if ((itemInfo.ResourceType == ConstResourceType.STAMINA_KIT && PlayerDataUtility.PlayerParameter.StaminaMax <= PlayerDataUtility.PlayerParameter.Stamina) ||
            (itemInfo.ResourceType == ConstResourceType.GUTS_KIT && PlayerDataUtility.PlayerParameter.GutsMax <= PlayerDataUtility.PlayerParameter.Guts))
        {
            ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_GIFT_ITEM_BUY_MAX")));
            return;
        }

        // 交換できるか
        if (response.CoinNum < itemInfo.CoinNum)
        {
            ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_GIFT_ITEM_BUY_ERROR")));
            return;
        }

        // 購入確認
        string message = string.Format(StaticMessage.GetMessage("$_GIFT_ITEM_BUY_CONFIRM"), itemInfo.CoinNum, itemInfo.Name);
        ModalDialog.Small.Open(new ModalDialog.ResponseParameter(
            message,
            delegate()
            {
                // 交換を行う
                NetworkManager.Controller.AddRequest(new MessageBuyGiftCoinItemRequest(response.EventId, itemInfo.GiftCoinItemId), delegate(BaseMessage _response)
                {
                    // On success only the coin count is updated here.
                    var result = _response as MessageBuyGiftCoinItemResponse;
                    if (result.Result == ResultCode.SUCCESS)
                    {
                        response.CoinNum = result.CoinNum;
                        UpdateCoinNum();
                    }
                    else
                    {
                        HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Home);
                    }
                });
                // Called after the buy request is queued and before PostRequest sends it.
                PlayerUpdater.AddParameterAndResources();
                NetworkManager.Controller.PostRequest();
            }));
    }

    public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
    {
        // The close callback is invoked first, then every panel except the current one is shrunk
        // to zero scale. RequestMenuOpen restores them to full scale on the next open.
        param.Callback(HomeMenuController.Result.Ok, param.NextMenu);

        // 現在の画面以外は全てgameObjectを非表示
        foreach (UIPanel panel in panels.Where(panel => panel != currentPanel))
        {
            Hide(panel.gameObject);
        }
    }

    /// <summary>
    /// Hide a game object.
    /// </summary>
    private static void Hide(GameObject gameObject)
    {
        // Hiding is done by zero scale, so the object stays active and its components keep
        // running.
        gameObject.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Shows a game object.
    /// </summary>
    private static void Show(GameObject gameObject)
    {
        gameObject.transform.localScale = Vector3.one;
    }
}
