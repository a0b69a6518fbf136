/*
 * Used for sending a greeting to one friend and opened from a reply in the received list. It reads
 * the friend cached under FriendGreeting and shows that friend's formation with pooled monster
 * icons and a friend icon. It then lists up to 20 greeting templates, each set to send to that
 * friend only. Templates come from the same cache entry the send-to-all menu uses. InitComponents
 * must run before Setup, because Setup and SetupFriendMonsters use the pooled objects it creates.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// フレンド挨拶のメッセージ一覧
/// </summary>
public class FriendGreetingSendMenu : MenuBase {
    # region serialize properties
    /// <summary>リストアイテムプレハブ ※AssetBundleへの登録不要</summary>
    public Object listItemPrefab;
    /// <summary>モンスターアイコンプレハブ。AssetBundleへの登録不要。</summary>
    public Object monsterIconPrefab;
    /// <summary>フレンドアイコンプレハブ。AssetBundleへの登録不要。</summary>
    public Object friendIconPrefab;
    /// <summary>リストアイテムルート</summary>
    public Transform listItemRoot;
    /// <summary>スクロールリスト</summary>
    public UIScrollList scrollList;
    /// <summary>説明文</summary>
    public SpriteText descText;
    /// <summary>モンスター表示位置の配列</summary>
    public Transform[] monsterPos;
    #endregion

    #region private members
    /// <summary>リストアイテムプレハブ作成用</summary>
    private List<GameObject> listItem;
    /// <summary>モンスター作成用</summary>
    private List<GameObject> monsterIcon;
    /// <summary>フレンドプレハブ作成用</summary>
    private GameObject friendIcon;
    /// <summary>
    /// At most twenty template rows are pooled, and later templates are not shown.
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
        monsterIcon = new List<GameObject>();
        // Four monster icons, matching the exactly four members that SetupFriendMonsters requires.
        for (int j = 0; j < 4; j++) {
            GameObject monster = Instantiate(monsterIconPrefab) as GameObject;
            monster.transform.parent = listItemRoot;
            monster.transform.localPosition = Vector3.zero;
            monsterIcon.Add(monster);
        }
        // A single friend icon fills the formation slot marked as the friend. Dragging is turned
        // off, so it only displays.
        friendIcon = Instantiate(friendIconPrefab) as GameObject;
        friendIcon.transform.parent = listItemRoot;
        friendIcon.transform.localPosition = Vector3.zero;
        MonsterFriendIconButton iconButton = friendIcon.GetComponentInChildren<MonsterFriendIconButton>();
        iconButton.SetDraggable(false);
    }
    #endregion

    # region public methods
    /// <summary>
    /// メニューオープン要求
    /// </summary>
    public override void RequestMenuOpen()
    {
        InitComponents();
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

                    // The menu opens only when the fetch succeeds.
                    OpenMenu(HomeMenuController.MenuType.FriendGreetingSend);
                }
            });
            NetworkManager.Controller.PostRequest();
        } else {
            MessageGetFriendGreetingMessagesResponse response = MessageCacheData.Get<MessageGetFriendGreetingMessagesResponse>(MessageCacheData.Key.FriendGreetingMsg);
            this.Setup(response);
            OpenMenu(HomeMenuController.MenuType.FriendGreetingSend);
        }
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
            item.transform.parent = listItemRoot;
            item.transform.localPosition = Vector3.zero;
            if (!item.activeSelf) {
                item.SetActive(true);
            }
        }

        // 送信相手情報を取得
        MessageFriendInfo friend = MessageCacheData.Get<MessageFriendInfo>(MessageCacheData.Key.FriendGreeting);
        // The friend is placed here by FriendGreetingListItem.OnReplyButton. If it is missing,
        // Setup stops after clearing, so the list stays empty and descText keeps its previous
        // text.
        if (friend == null) {
            return;
        }

        // モンスター表示
        this.SetupFriendMonsters(friend);

        int index = 0;
        // 挨拶件数分アイテム追加
        foreach (MessageFriendGreetingMessage info in response.Messages) {
            if (index >= LIST_ITEM_MAX) {
                // 件数が超えた場合はそれ以上追加しない
                continue;
            }
            Transform itemRoot = listItem[index].transform.FindChild("Controller");
            if (itemRoot != null) {
                FriendGreetingMessageItem item = itemRoot.GetComponent<FriendGreetingMessageItem>();
                // Passing false selects single-friend mode, so each row sends only to this friend
                // and names them in its dialogs.
                item.Setup(info, false, friend.Name, friend.UserIdentifier);
                scrollList.AddItem(listItem[index]);
            }
            index++;
        }
        // The friend's name fills the description template.
        this.descText.Text = string.Format(StaticMessage.GetMessage("$_FRIENDGREETING_DESC"), friend.Name);
        scrollList.ScrollToItem(0, 0f);
    }

    /// <summary>
    /// フレンドモンスターのセットアップ
    /// </summary>
    /// <param name="friendInfo">フレンド情報</param>
    private void SetupFriendMonsters(MessageFriendInfo friendInfo)
    {
        if (friendInfo == null) {
            return;
        }

        // The formation is drawn only for exactly four members and five formation slots. Otherwise
        // the icons are not repositioned.
        if (friendInfo.Members.Count != 4) {
            return;
        }

        if (friendInfo.Formations.Count != 5) {
            return;
        }
        // This is the id of the friend's leader monster; the member with the same id gets the
        // leader mark.
        long leaderId = friendInfo.Monster.Id;
        // Dictionaryを作る
        Dictionary<long, MessageMonsterInfo> members = new Dictionary<long, MessageMonsterInfo>();
        foreach (MessageMonsterInfo message in friendInfo.Members) {
            // Indexes members by id so that formation entries can be looked up.
            members.Add(message.Id, message);
        }
        // フレンド反映
        int monsterIndex = 0;
        // positionIndex walks all five slots, while monsterIndex advances only when a member icon
        // is placed. For example, formations [5, 1, 0, 7, 9] put icons 0, 1 and 2 at positions 0,
        // 3 and 4, the friend icon at position 1, and leave position 2 empty.
        int positionIndex = 0;
        foreach (long id in friendInfo.Formations) {
            // The inline comments give the meaning: 1 marks the friend's slot and 0 an empty slot.
            // Other values are member ids, and ids not found in members are skipped.
            if (id == 1) {
                // フレンドID
                friendIcon.transform.parent = monsterPos[positionIndex];
                // The icon is reparented to the slot and placed at the MenuVector.localPos offset
                // within it.
                friendIcon.transform.localPosition = MenuVector.localPos;
            } else if (id == 0) {
                // 空
                // do nothing
            } else if (members.ContainsKey(id)) {
                // モンスター反映
                GameObject member = monsterIcon[monsterIndex];
                // Attached to the slot for this formation position, the same way as the friend
                // icon.
                member.transform.parent = monsterPos[positionIndex];
                member.transform.localPosition = MenuVector.localPos;
                MessageMonsterInfo message = members[id];
                MessageMonsterInfo clientMonsterInfo = new MessageMonsterInfo(
                    0, // client用の情報なのでidは不要
                    message.MonsterId,
                    message.Level,
                    message.Exp,
                    message.SkillLevel,
                    0, // サーバ用の情報なのでoriginalIdは不要
                    message.LeaderSkillId,
                    message.LeaderSkillEffect,
                    0); // client用の情報なのでhistoryも不要
                MonsterInfo monsterInfo = new MonsterInfo(clientMonsterInfo);
                // Update runs on the monster info before the icon images are set up from it.
                monsterInfo.Update();
                MonsterIconButton monsterIconButton = member.GetComponentInChildren<MonsterIconButton>();
                monsterIconButton.SetupImages(monsterInfo);
                // The leader mark is set both ways, so a pooled icon does not keep its state from
                // an earlier setup.
                if (leaderId == id) {
                    monsterIconButton.Image.SetupLeaderImage(true);
                } else {
                    monsterIconButton.Image.SetupLeaderImage(false);
                }
                // Dragging is turned off so the formation can only be viewed.
                monsterIconButton.SetDraggable(false);
                monsterIndex++;
            }
            // Advances for every slot, including empty and friend slots, so icons follow the
            // formation order.
            positionIndex++;
        }
    }
    #endregion
}
