/*
 * Lists greetings received from friends. On open it either uses the cached response or fetches a
 * new one, then fills a pool of at most 50 prebuilt rows followed by a description row. Each row's
 * reply flag comes from the friend's greeting setting and FriendMenu's list of friends already
 * greeted. The send-to-all button is enabled while any row can still be replied to. Rows remove
 * themselves through RemoveItem after the server confirms a delete, which also updates
 * greetingInfoList and recomputes the button.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// フレンド挨拶の受信
/// </summary>
public class FriendGreetingReceiveMenu : MenuBase {
    # region serialize properties
    /// <summary>リストアイテムプレハブ ※AssetBundleへの登録不要</summary>
    public Object listItemPrefab;
    /// <summary>リストアイテムプレハブ(説明) ※AssetBundleへの登録不要</summary>
    public Object descItemPrefab;
    /// <summary>リストアイテムルート</summary>
    public Transform listItemRoot;
    /// <summary>スクロールリスト</summary>
    public UIScrollList scrollList;
    /// <summary>パネル</summary>
    public UIPanel panel;
    /// <summary>
    /// Its enabled state is recomputed by Setup and by RemoveItem.
    /// </summary>
    public UIButton replyGreetingForAll;    // 全フレンド挨拶送ボタン
    #endregion

    #region private members
    /// <summary>リストアイテムプレハブ作成用</summary>
    private List<GameObject> listItem;
    /// <summary>説明アイテムプレハブ</summary>
    private GameObject descItem;
    /// <summary>
    /// True when at least one listed friend can still be greeted.
    /// </summary>
    private bool canReplyFriendGreetingForAll;
    /// <summary>
    /// Holds the listed greetings in display order, so a scroll-list index also indexes this list.
    /// It stays null until the first Setup.
    /// </summary>
    private List<MessageFriendGreetingInfo> greetingInfoList = null;   // 挨拶情報リスト
    private readonly int LIST_ITEM_MAX = 50;            // 最大アイテム数
    /// <summary>初期化フラグ</summary>
    private bool isInitialized;
    #endregion

    #region private methods
    /// <summary>
    /// 必要なUIの初期化
    /// </summary>
    private void InitComponents()
    {
        // The pool is built only once. Later opens reuse the same 50 rows and the same description
        // row.
        if (isInitialized) {
            return;
        }
        isInitialized = true;
        listItem = new List<GameObject>();
        for (int i = 0; i < LIST_ITEM_MAX; i++) {
            GameObject info = Instantiate(listItemPrefab) as GameObject;
            // Rows are parked under the root at the origin until Setup adds them to the scroll
            // list.
            info.transform.parent = listItemRoot;
            info.transform.localPosition = Vector3.zero;
            listItem.Add(info);
        }
        descItem = Instantiate(descItemPrefab) as GameObject;
        descItem.transform.parent = listItemRoot;
        descItem.transform.localPosition = Vector3.zero;
    }
    #endregion

    #region public methods

    /// <summary>
    /// Update
    /// </summary>
    public override void UpdateStep()
    {
        if (!isInitialized) {
            return;
        }
        // パネル表示中はリスト更新
        if (panel != null && panel.IsTransitioning) {
            // While the panel is animating, item positions are refreshed every step.
            scrollList.RepositionItems();
        }
    }

    /// <summary>
    /// メニューオープン要求
    /// </summary>
    public override void RequestMenuOpen()
    {
        InitComponents();
        // Deletes in this menu and successful greeting sends expire this cache, which forces a
        // fresh fetch.
        if (MessageCacheData.Expired(MessageCacheData.Key.FriendGreetingRev)) {
            // API:フレンドから受信した挨拶情報を取得
            MessageGetFriendGreetingInfosRequest request = new MessageGetFriendGreetingInfosRequest();
            NetworkManager.Controller.AddRequest(request, delegate(BaseMessage _response) {
                MessageGetFriendGreetingInfosResponse response = _response as MessageGetFriendGreetingInfosResponse;
                // 正常な場合
                if (response != null && response.Result == ResultCode.SUCCESS) {
                    // キャッシュ取得
                    MessageCacheData.Add(MessageCacheData.Key.FriendGreetingRev, response);

                    this.Setup(response);

                    // The menu opens only on a successful response. On failure it does not open.
                    OpenMenu(HomeMenuController.MenuType.FriendGreetingReceive);
                }
            });
            NetworkManager.Controller.PostRequest();
        } else {
            MessageGetFriendGreetingInfosResponse response =
                MessageCacheData.Get<MessageGetFriendGreetingInfosResponse>(MessageCacheData.Key.FriendGreetingRev);
            this.Setup(response);
            OpenMenu(HomeMenuController.MenuType.FriendGreetingReceive);
        }
    }

    /// <summary>
    /// 戻るボタンでホームメニューに遷移
    /// </summary>
    /// <param name="param">返却パラメータ</param>
    public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
    {
        // 結果出力
        param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
    }

    /// <summary>
    /// フレンドリストのセットアップ.
    /// </summary>
    /// <param name="response">フレンド情報レスポンス</param>
    private void Setup(MessageGetFriendGreetingInfosResponse response)
    {
        // フレンドリスト初期化
        scrollList.ClearList(false);
        // Reset on each Setup so that entries from an earlier open do not affect the button state.
        greetingInfoList = new List<MessageFriendGreetingInfo>();
        canReplyFriendGreetingForAll = false;

        // リストアイテム初期化
        foreach (GameObject item in this.listItem) {
            // Returns every pooled row, including rows detached by an earlier RemoveItem, to the
            // root, and reactivates any row that is inactive.
            item.transform.parent = listItemRoot;
            item.transform.localPosition = Vector3.zero;
            if (!item.activeSelf) {
                item.SetActive(true);
            }
        }
        descItem.transform.parent = listItemRoot;
        descItem.transform.localPosition = Vector3.zero;
        descItem.SetActive(true);

        // These are friends greeted in this session through FriendMenu. A friend on this list
        // cannot be replied to again here.
        List<long> sendFriends = FriendMenu.Instance.sendGreetingFriends;
        int index = 0;
        // フレンド数分アイテム追加
        foreach (MessageFriendGreetingInfo info in response.Infos) {
            // Entries beyond 50 are skipped without advancing index, so they are neither shown nor
            // added to greetingInfoList.
            if (index >= LIST_ITEM_MAX) {
                // 件数が超えた場合はそれ以上追加しない
                continue;
            }
            // The row's FriendGreetingListItem script sits on its child named "Controller".
            Transform itemRoot = listItem[index].transform.FindChild("Controller");
            if (itemRoot != null) {
                FriendGreetingListItem item = itemRoot.GetComponent<FriendGreetingListItem>();
                // 返信ボタン有効フラグ
                bool greetingEnable = (info.Friend.Greeting == 1) && (!sendFriends.Contains(info.Friend.UserIdentifier));
                // For example, a friend with Greeting 1 who is not in sendFriends gets an enabled
                // reply button. A friend with Greeting 0, or one already greeted, gets a disabled
                // one.
                item.Setup(info, this.gameObject, greetingEnable);
                scrollList.AddItem(listItem[index]);
                // 全員分挨拶ボタン有効フラグ(1人でも送ってなければ有効)
                if (greetingEnable) {
                    canReplyFriendGreetingForAll = true;
                }
            }
            index++;
            greetingInfoList.Add(info);
        }
        // Added last, so the greeting rows keep indices 0 to n-1, matching greetingInfoList.
        scrollList.AddItem(descItem);
        // Each rebuild scrolls back to the first item.
        scrollList.ScrollToItem(0, 0f);
        // 全フレンド挨拶送信ボタンの状態更新
        replyGreetingForAll.controlIsEnabled = canReplyFriendGreetingForAll;
    }

    /// <summary>
    /// 選択した項目の削除
    /// </summary>
    /// <param name="index">リスト上の項目番号</param>
    private void RemoveItem(int index)
    {
        // 指定位置の項目を取得
        IUIListObject itemObj = scrollList.GetItem(index);
        // Reached by name through SendMessage from FriendGreetingListItem after a successful
        // delete. An index with no item ends here with no change.
        Debug.Log("index" + index);
        if (itemObj == null) {
            return;
        }

        // 選択項目削除、リフレッシュせずにremove実行
        scrollList.RemoveItem(index, false, true);
        // The removed row goes back under the pool root so that the next Setup can reuse it.
        itemObj.transform.parent = listItemRoot;
        itemObj.transform.localPosition = Vector3.zero;
        // Expired so that the next open fetches again instead of showing the deleted greeting from
        // the cache.
        MessageCacheData.SetExpired(MessageCacheData.Key.FriendGreetingRev);

        // リストが存在しない場合は何もしない
        if (greetingInfoList == null) {
            return;
        }
        this.canReplyFriendGreetingForAll = false;

        // リストから項目を削除
        if (index < greetingInfoList.Count && index >= 0) {
            // For example, deleting index 1 from [A, B, C] leaves [A, C], matching the scroll list
            // after its own removal.
            greetingInfoList.RemoveAt(index);
        }

        // リストがなくなるまで未送信が存在するかチェック
        List<long> sendFriends = FriendMenu.Instance.sendGreetingFriends;
        // Applies the same rule Setup uses to the remaining entries. An empty list leaves the
        // button disabled.
        foreach (MessageFriendGreetingInfo response in greetingInfoList) {
            if (response.Friend.Greeting == 1 && !sendFriends.Contains(response.Friend.UserIdentifier)) {
                this.canReplyFriendGreetingForAll = true;
            }
        }
        // 全フレンド挨拶送信ボタンの状態更新
        replyGreetingForAll.controlIsEnabled = canReplyFriendGreetingForAll;
    }
    #endregion

    #region UI Event response
    /// <summary>全フレンドに挨拶ボタン</summary>
    private void OnReplyFriendsAllButton()
    {
        // Replaces any return target stored earlier, such as one from a reply, with null before
        // opening the send-to-all menu.
        ParamBank.Put(ParamBank.Key.RetrieveParamBankInBackButton, null);
        HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.FriendGreetingSendAll);
    }
    #endregion
}
