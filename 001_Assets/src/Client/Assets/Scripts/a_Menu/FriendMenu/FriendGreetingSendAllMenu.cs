/*
 * Lists greeting templates for sending to all friends. On open it uses the cached template list or
 * fetches it, then sets up to 20 pooled rows in all-friends mode, so pressing any row sends that
 * template to every friend. FriendGreetingSendMenu uses the same cache key, so one fetch serves
 * both menus.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// フレンド挨拶のメッセージ一覧
/// </summary>
public class FriendGreetingSendAllMenu : MenuBase {
    # region serialize properties
    /// <summary>リストアイテムプレハブ ※AssetBundleへの登録不要</summary>
    public Object listItemPrefab;
    /// <summary>リストアイテムルート</summary>
    public Transform listItemRoot;
    /// <summary>スクロールリスト</summary>
    public UIScrollList scrollList;
    /// <summary>説明文</summary>
    public SpriteText descText;
    #endregion

    #region private members
    /// <summary>リストアイテムプレハブ作成用</summary>
    private List<GameObject> listItem;
    /// <summary>
    /// This is the pool size, so templates beyond the twentieth are not shown.
    /// </summary>
    private readonly int LIST_ITEM_MAX = 20;            // 最大アイテム数
    /// <summary>初期化フラグ</summary>
    private bool isInitialized;
    #endregion

    # region private methods
    /// <summary>
    /// 必要なUIの初期化
    /// </summary>
    private void InitComponents()
    {
        // Built only once. Later opens refill the list from the same 20 objects.
        if (isInitialized) {
            return;
        }
        isInitialized = true;
        listItem = new List<GameObject>();
        for (int i = 0; i < LIST_ITEM_MAX; i++) {
            GameObject info = Instantiate(listItemPrefab) as GameObject;
            info.transform.parent = listItemRoot;
            info.transform.localPosition = Vector3.zero;
            listItem.Add(info);
        }
    }
    #endregion

    #region public methods

    /// <summary>
    /// メニューオープン要求
    /// </summary>
    public override void RequestMenuOpen()
    {
        InitComponents();
        // Fetched only when the cache has expired. A successful response is cached, and both send
        // menus then read it.
        if (MessageCacheData.Expired(MessageCacheData.Key.FriendGreetingMsg)) {
            // API取得
            MessageGetFriendGreetingMessagesRequest request = new MessageGetFriendGreetingMessagesRequest();
            NetworkManager.Controller.AddRequest(request, delegate(BaseMessage _response) {
                MessageGetFriendGreetingMessagesResponse response = _response as MessageGetFriendGreetingMessagesResponse;
                // 正常な場合
                if (response != null && response.Result == ResultCode.SUCCESS) {
                    // キャッシュ取得
                    MessageCacheData.Add(MessageCacheData.Key.FriendGreetingMsg, response);

                    this.Setup(response);

                    // Opens only after a successful response. On failure the menu does not open.
                    OpenMenu(HomeMenuController.MenuType.FriendGreetingSendAll);
                }
                return;
            });
            NetworkManager.Controller.PostRequest();
        } else {
            MessageGetFriendGreetingMessagesResponse response = MessageCacheData.Get<MessageGetFriendGreetingMessagesResponse>(MessageCacheData.Key.FriendGreetingMsg);
            this.Setup(response);
            OpenMenu(HomeMenuController.MenuType.FriendGreetingSendAll);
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
    /// リストのセットアップ.
    /// </summary>
    /// <param name="response">応答情報</param>
    private void Setup(MessageGetFriendGreetingMessagesResponse response)
    {
        // リスト初期化
        scrollList.ClearList(false);

        // リストアイテム初期化
        foreach (GameObject item in this.listItem) {
            // Every pooled row goes back under the root and is reactivated before the list is
            // filled again.
            item.transform.parent = listItemRoot;
            item.transform.localPosition = Vector3.zero;
            if (!item.activeSelf) {
                item.SetActive(true);
            }
        }

        int index = 0;
        // 挨拶件数分アイテム追加
        foreach (MessageFriendGreetingMessage info in response.Messages) {
            // Templates past the limit are skipped without advancing index.
            if (index >= LIST_ITEM_MAX) {
                // 件数が超えた場合はそれ以上追加しない
                continue;
            }
            Transform itemRoot = listItem[index].transform.FindChild("Controller");
            if (itemRoot != null) {
                FriendGreetingMessageItem item = itemRoot.GetComponent<FriendGreetingMessageItem>();
                // Passing true selects all-friends mode, which uses the one-argument overload's
                // placeholder name and id.
                item.Setup(info, true);
                scrollList.AddItem(listItem[index]);
            }
            index++;
        }
        // The description is a fixed text with no formatting arguments.
        this.descText.Text = StaticMessage.GetMessage("$_FRIENDGREETING_ALL_DESC");
        scrollList.ScrollToItem(0, 0f);
    }
    #endregion
}
