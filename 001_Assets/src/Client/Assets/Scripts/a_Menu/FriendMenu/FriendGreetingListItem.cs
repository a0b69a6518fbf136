/*
 * Fills one row of the received-greetings list and handles that row's buttons. The owning menu
 * calls Setup with the greeting, its own game object and whether replying is allowed. The delete,
 * reply and monster-detail handlers then read the info and menu object that Setup stored. Deleting
 * asks for confirmation, posts a request, and on success tells the menu to drop this row by its
 * container index. Replying caches the friend and records the receive menu as the return target
 * before it switches to the send menu.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// 挨拶メッセージリストの1項目.
/// </summary>
public class FriendGreetingListItem : MonoBehaviour {
    # region Serialize Bind Properties
    /// <summary>挨拶文</summary>
    public SpriteText greetingMessage;
    /// <summary>プレイヤー名</summary>
    public SpriteText playerName;
    /// <summary>ランク</summary>
    public SpriteText playerRank;
    /// <summary>挨拶を受信した日時</summary>
    public SpriteText receivedAt;
    /// <summary>最終プレイ</summary>
    public SpriteText lastPlayedAt;
    /// <summary>ListItemContainer</summary>
    public UIListItemContainer listItemContainer;
    /// <summary>モンスター画像</summary>
    public SimpleSprite monsterImage;
    /// <summary>モンスター情報</summary>
    public SpriteText monsterText;
    /// <summary>新着メッセージ</summary>
    public GameObject newObj;
    /// <summary>返信ボタン</summary>
    public UIButton replyButton;
    # endregion

    # region private members
    /// <summary>
    /// Kept from Setup so that the button handlers, which run later, can read the friend and the
    /// greeting id. The handlers assume Setup has already run.
    /// </summary>
    private MessageFriendGreetingInfo friendGreetingInfo;
    /// <summary>主メニュー</summary>
    private GameObject menuObj;
    # endregion

    # region MonoBehaviour methods
    /// <summary>
    /// Start.
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// Update.
    /// </summary>
    private void Update()
    {
    }

    # endregion

    # region public methods
    /// <summary>
    /// セットアップ.
    /// </summary>
    /// <param name="info">挨拶+フレンド情報</param>
    /// <param name="obj">メニュー</param>
    /// <param name="greetingEnable">返信挨拶機能フラグ</param>
    public void Setup(MessageFriendGreetingInfo info, GameObject obj, bool greetingEnable)
    {
        friendGreetingInfo = info;
        greetingMessage.Text = info.Message;
        playerName.Text = info.Friend.Name;
        // The localized rank label goes in front of the number, so rank 25 shows as that label
        // followed by 25.
        playerRank.Text = StaticMessage.GetMessage("$_RANK_LABEL") + info.Friend.Rank.ToString();
        lastPlayedAt.Text = DateTimeUtility.GetLastPlayedAtString(info.Friend.LastLoggedIn);
        receivedAt.Text = DateTimeUtility.GetReceivedAtString(info.CreatedAt);

        DataMonsterRow monster = DataTableUtility.GetMonsterData(info.Friend.Monster.MonsterId);
        if (monster != null) {
            monsterImage.SetMaterial(ResidentModule.Instance.MaterialBank.GetMonsterIconMaterial(monster.icon_no));
            monsterImage.SetLowerLeftPixel(MonsterMenuUtility.LowerLeftPixel(monster.icon_no));
        }
        // This is a custom numeric format with a literal "Lv:" prefix and group separators. Level
        // 1234 shows as Lv:1,234 under a culture that groups with commas.
        monsterText.Text = info.Friend.Monster.Level.ToString("Lv:#,0");
        // Only an Unread value of 1 shows the new marker. Any other value hides it by scaling it
        // to zero, and the object stays active.
        if (info.Unread == 1) {
            newObj.transform.localScale = Vector3.one;
        } else {
            newObj.transform.localScale = Vector3.zero;
        }
        // The button stays visible but cannot be pressed when disabled. The receive menu passes
        // false when the friend has greetings off or was already greeted in this session.
        replyButton.controlIsEnabled = greetingEnable;
        // Kept as the target of the RemoveItem message that is sent after a successful delete.
        menuObj = obj;
    }
    #endregion

    #region UI Event response
    /// <summary>削除ボタン</summary>
    public void OnDeleteButton()
    {
        // モーダルダイアログ表示
        ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter();
        param.buttonType = ModalDialog.Button.YesNo;
        param.text = StaticMessage.GetMessage("$_FRIENDGREETING_DELETE_CONFIRM");
        // はいが押された場合
        param.yesButtonCallback = delegate()
        {
            // Deletion happens only on yes. The empty no callback just lets the dialog close with
            // no effect.
            DeleteMessage();
        };
        // いいえが押された場合
        param.noButtonCallback = delegate()
        {
        };
        // コールバックを設定してダイアログを開く.
        ModalDialog.Small.Open(param);
    }

    /// <summary>メッセージを返すボタン</summary>
    public void OnReplyButton()
    {
        // After a send, the result dialog reads this key to choose the next menu, so storing it
        // here returns to this received list instead of the friend-menu default.
        ParamBank.Put(ParamBank.Key.RetrieveParamBankInBackButton, HomeMenuController.MenuType.FriendGreetingReceive);
        // FriendGreetingSendMenu reads this cached friend in its Setup. Without it, that menu
        // stops early and lists no messages.
        MessageCacheData.Add(MessageCacheData.Key.FriendGreeting, friendGreetingInfo.Friend);
        HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.FriendGreetingSend);
    }

    #endregion

    #region private methods

    /// <summary>
    /// メッセージ削除
    /// </summary>
    private void DeleteMessage()
    {
        int greetingId = friendGreetingInfo.FriendGreetingId;
        // AddRequest only queues the request; the PostRequest call below sends it, and the
        // callback runs when the response arrives.
        MessageRequestFriendGreetingRequest request = new MessageRequestFriendGreetingRequest(greetingId, 1);
        NetworkManager.Controller.AddRequest(request, delegate(BaseMessage _response)
        {
            MessageRequestFriendGreetingResponse response = _response as MessageRequestFriendGreetingResponse;
            // 正常な場合
            if (response != null && response.Result == ResultCode.SUCCESS) {
                if (menuObj != null) {
                    // Unity's SendMessage calls the receive menu's private RemoveItem by name with
                    // this row's position in the scroll list. The row is removed only after the
                    // server confirms; on failure nothing changes.
                    menuObj.SendMessage("RemoveItem", listItemContainer.Index);
                }
            }
        });
        NetworkManager.Controller.PostRequest();
    }

    #endregion

    #region Debug methods
    /// <summary>ボタンを捏造する事でモンスター詳細確認</summary>
    public void OnImageButton()
    {
        int monsterId = friendGreetingInfo.Friend.Monster.MonsterId;
        int level = friendGreetingInfo.Friend.Monster.Level;
        int exp = friendGreetingInfo.Friend.Monster.Exp;
        int skillLevel = friendGreetingInfo.Friend.Monster.SkillLevel;
        int leaderSkillId = friendGreetingInfo.Friend.Monster.LeaderSkillId;
        int leaderSkillRate = friendGreetingInfo.Friend.Monster.LeaderSkillEffect;

        MonsterDetailDialog.ResponseParameter parameter = new MonsterDetailDialog.ResponseParameter();
        parameter.Button = MonsterDetailDialog.ButtonType.Close;
        parameter.Dialog = MonsterDetailDialog.DialogType.Monster;
        // Builds a client-side copy of the friend's leader monster, with zeros where
        // FriendGreetingSendMenu marks fields as not needed on the client. Update runs on it
        // before it is handed to the dialog.
        MonsterInfo info = new MonsterInfo(new MessageMonsterInfo(0, monsterId, level, exp, skillLevel, 0, leaderSkillId, leaderSkillRate, 0));
        info.Update();
        parameter.MyMonsterInfo = info;
        parameter.CloseButtonCallback = delegate()
        {
        };
        MonsterDetailDialog.Instance.ShowDialog(parameter);
    }
    #endregion
}
