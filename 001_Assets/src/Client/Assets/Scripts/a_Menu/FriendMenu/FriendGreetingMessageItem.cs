/*
 * Represents one selectable greeting template in the send menus and sends it either to a single
 * friend or to all friends. A menu calls Setup with the template and the target mode, and OnButton
 * then opens a confirmation that posts the matching request on yes. On success a result dialog
 * appears. Closing it records the greeted user ids in FriendMenu, expires the friend and
 * received-greeting caches, and moves to the menu stored under the back-button key.
 * userIdentifiers carries the recipients from Setup, or from the all-friends response, to that
 * last step.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// 挨拶メッセージの1項目.
/// </summary>
public class FriendGreetingMessageItem : MonoBehaviour {
    # region Serialize Bind Properties
    /// <summary>挨拶文</summary>
    public SpriteText greetingMessage;
    #endregion

    #region private members
    /// <summary>
    /// Used only to fill the confirmation and result texts in single-friend mode.
    /// </summary>
    private string friendName;
    /// <summary>
    /// Holds exactly one id after Setup. After a successful send to all, it is replaced by the ids
    /// the server returns.
    /// </summary>
    private List<long> userIdentifiers = new List<long>();
    private int greetingMessageId;
    private bool isSendForAll;
    #endregion

    #region MonoBehaviour methods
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
    #endregion
    
    # region public methods
    /// <summary>
    /// リストデータのセットアップ.
    /// </summary>
    /// <param name="info">挨拶情報</param>
    /// <param name="isAll">全フレンド送信フラグ</param>
    public void Setup(MessageFriendGreetingMessage info, bool isAll)
    {
        // This overload is for sending to all. The name "all" and id 0 are never used to address
        // the request, because SendMessageForAll takes its recipients from the response.
        Setup(info, isAll, "all", 0);
    }

    /// <summary>
    /// リストデータのセットアップ.
    /// </summary>
    /// <param name="info">挨拶情報</param>
    /// <param name="isAll">全フレンド送信フラグ</param>
    /// <param name="name">誰宛かの名前</param>
    /// <param name="uid">user id</param>
    public void Setup(MessageFriendGreetingMessage info, bool isAll, string name, long uid)
    {
        greetingMessage.Text = info.Message;
        greetingMessageId = info.Id;
        friendName = name;
        // Cleared first so that re-running Setup on a pooled row drops the recipient from an
        // earlier use.
        userIdentifiers.Clear();
        userIdentifiers.Add(uid);
        isSendForAll = isAll;
    }
    #endregion

    #region UI Event response
    /// <summary>送信ボタン</summary>
    public void OnButton()
    {
        // モーダルダイアログ表示
        ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter();
        param.buttonType = ModalDialog.Button.YesNo;
        param.yesButtonText = StaticMessage.GetMessage("$_FRIEND_BTN_SEND");
        param.noButtonText = StaticMessage.GetMessage("$_FRIEND_BTN_BACK");

        // 全員ハージ時はいボタンを変える
        param.noButtonCallback = delegate() {};
        // The mode chosen in Setup decides both the confirmation text and which request the yes
        // button posts. The single-friend text is formatted with the friend name and the message;
        // the all-friends text uses only the message.
        if (isSendForAll) {
            param.text = string.Format(StaticMessage.GetMessage("$_FRIENDGREETING_ALL_CONFIRM"), greetingMessage.Text);
            param.yesButtonCallback = delegate() {
                SendMessageForAll();
            };
        } else {
            param.text = string.Format(StaticMessage.GetMessage("$_FRIENDGREETING_CONFIRM"), friendName, greetingMessage.Text);
            param.yesButtonCallback = delegate() {
                SendMessage();
            };
        }
        ModalDialog.Small.Open(param);
    }
    #endregion

    #region private methods
    /// <summary>
    /// メッセージ送信API
    /// </summary>
    private void SendMessage()
    {
        // Guards the [0] access below. After Setup the list always holds one entry.
        if (userIdentifiers.Count > 0) {
            // API:フレンドに挨拶する
            MessageSetFriendGreetingRequest request = new MessageSetFriendGreetingRequest(userIdentifiers[0], greetingMessageId);
            NetworkManager.Controller.AddRequest(request, delegate(BaseMessage _response)
            {
                MessageSetFriendGreetingResponse response = _response as MessageSetFriendGreetingResponse;
                // 正常な場合
                if (response != null && response.Result == ResultCode.SUCCESS) {
                    // A GetBonus of 1 selects the bonus text and any other value the plain success
                    // text. A failed or missing response shows no dialog.
                    RequestResultDialog(response.GetBonus == 1);
                }
            });
            NetworkManager.Controller.PostRequest();
        }
    }

    /// <summary>
    /// 全員分メッセージ送信API
    /// </summary>
    private void SendMessageForAll()
    {
        // API:フレンド全員に挨拶する
        MessageSetFriendGreetingAllRequest request = new MessageSetFriendGreetingAllRequest(this.greetingMessageId);
        NetworkManager.Controller.AddRequest(request, delegate(BaseMessage _response)
        {
            MessageSetFriendGreetingAllResponse response = _response as MessageSetFriendGreetingAllResponse;
            // 正常な場合
            if (response != null && response.Result == ResultCode.SUCCESS) {
                // Replaces the id 0 that Setup added with the real recipients, so that closing the
                // result dialog marks each greeted friend as sent.
                this.userIdentifiers.Clear();
                foreach (long num in response.UserIdentifiers) {
                    this.userIdentifiers.Add(num);
                }
                RequestResultDialog(response.GetBonus == 1);
            }
        });
        NetworkManager.Controller.PostRequest();
    }

    /// <summary>
    /// 送信結果ダイアログ
    /// </summary>
    /// <param name="gotBouns"></param>
    private void RequestResultDialog(bool gotBouns)
    {
        ModalDialogSNS.ResponseParameterSNS parameter = new ModalDialogSNS.ResponseParameterSNS();
        parameter.buttonType = ModalDialog.Button.Yes;
        parameter.alignmentType = SpriteText.Alignment_Type.Center;
        // Picks one of four texts by mode and then by bonus. Only the single-friend texts are
        // formatted with the friend name.
        if (isSendForAll) {
            if (gotBouns) {
                parameter.text = string.Format(StaticMessage.GetMessage("$_FRIENDGREETING_ALL_GOT_BONUS"));
            } else {
                parameter.text = string.Format(StaticMessage.GetMessage("$_FRIENDGREETING_ALL_RESULT_OK"));
            }
        } else {
            if (gotBouns) {
                parameter.text = string.Format(StaticMessage.GetMessage("$_FRIENDGREETING_GOT_BONUS"), friendName);
            } else {
                parameter.text = string.Format(StaticMessage.GetMessage("$_FRIENDGREETING_RESULT_OK"), friendName);
            }
        }
        // はいが押された場合
        parameter.yesButtonCallback = delegate() {
            // フレンド画面が残っている場合のみ送信済み情報に入れる
            FriendMenu friendMenu = FriendMenu.Instance;
            // When FriendMenu.Instance is null, the sent ids are not recorded, but the cache
            // expiry and navigation below still run.
            if (friendMenu != null) {
                foreach (long num in userIdentifiers) {
                    // The Contains check keeps sendGreetingFriends free of duplicates when the
                    // same friend is greeted again.
                    if (!friendMenu.sendGreetingFriends.Contains(num)) {
                        friendMenu.sendGreetingFriends.Add(num);
                    }
                }
                // Set to false on every successful close while FriendMenu exists, even when no new
                // id was added.
                friendMenu.CanClearSendGreetingFriends = false;
            }
            // Expiring these caches makes the friend list and the received-greeting menu fetch
            // again on their next open, so their reply buttons reflect this send.
            MessageCacheData.SetExpired(MessageCacheData.Key.FriendList);
            MessageCacheData.SetExpired(MessageCacheData.Key.FriendGreetingRev);
            // Falls back to the friend menu when nothing was stored. A reply from the received
            // list stores the receive menu here, so that flow returns to the received list.
            HomeMenuController.MenuType nextMenu = ParamBank.Retrieve<HomeMenuController.MenuType>(ParamBank.Key.RetrieveParamBankInBackButton, HomeMenuController.MenuType.Friend);
            // フレンド再取得
            ParamBank.Put(ParamBank.Key.UpdateFriends, new object());
            HomeMenuObserver.RequestMenu(nextMenu);
        };
        // コールバックを設定してダイアログを開く.
        ModalDialog.SNS.Open(parameter);
    }
    #endregion
}
