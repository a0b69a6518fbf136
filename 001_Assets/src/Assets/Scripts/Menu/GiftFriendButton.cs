/*
 * One row in the friend list for sending a gift card. Setup stores the menu and friend and fills
 * in the name, last login and rank. It hides either the send button or the sent plate, and makes
 * the monster icon on first use. Pressing send passes this friend's id to GiftMenu.SendGiftCard
 * and shows a small modal with the outcome.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// フレンド一覧から選択するボタン
/// </summary>
public class GiftFriendButton : MonoBehaviour
{
    /// <summary>
    /// モンスターアイコン配置オブジェクト
    /// </summary>
    public GameObject monsterIconObj;
    /// <summary>
    /// モンスターアイコンボタン
    /// </summary>
    public MonsterIconButton monsterIconButton;
    /// <summary>
    /// プレイヤー名
    /// </summary>
    public SpriteText playerName;
    /// <summary>
    /// 最終ログイン日
    /// </summary>
    public SpriteText latestLoginDate;
    /// <summary>
    /// ランク
    /// </summary>
    public SpriteText rank;

    /// <summary>
    /// 送信ボタンオブジェクト
    /// </summary>
    public GameObject sendButton;
    /// <summary>
    /// 送信済みプレートオブジェクト
    /// </summary>
    public GameObject sendedPlate;


    /// <summary>
    /// Both are kept from Setup for use by OnSendButton, so Setup must be called before the button
    /// is pressed.
    /// </summary>
    private GiftMenu giftMenu;
    private MessageFriendInfo friendInfo;

    /// <summary>
    /// Created once and reused when Setup is called again on the same row.
    /// </summary>
    private MonsterIconButton icon;

    public void Setup(GiftMenu giftMenu, MessageFriendInfo friendInfo, bool sended)
    {
        this.giftMenu = giftMenu;
        this.friendInfo = friendInfo;

        playerName.Text = friendInfo.Name;
        latestLoginDate.Text = DateTimeUtility.GetLastPlayedAtString(friendInfo.LastLoggedIn);
        rank.Text = StaticMessage.GetMessage("$_RANK_LABEL") + friendInfo.Rank;
        // Hiding is done by zero scale: an already-sent friend loses the send button, and any
        // other friend loses the sent plate.
        if (sended)
        {
            sendButton.transform.localScale = Vector3.zero;
        }
        else
        {
            sendedPlate.transform.localScale = Vector3.zero;
        }

        // Only the first Setup instantiates the icon; later calls just refresh its images.
        if (icon == null)
        {
            icon = Instantiate(monsterIconButton, Vector3.zero, Quaternion.identity) as MonsterIconButton;
            icon.transform.parent = monsterIconObj.transform;
            icon.transform.localPosition = Vector3.zero;
        }
        icon.SetupFriendImages(friendInfo);
    }

    /// <summary>
    /// Sends to a list holding just this friend's id.
    /// </summary>
    private void OnSendButton()
    {
        List<long> ids = new List<long>();
        ids.Add(friendInfo.UserIdentifier);
        giftMenu.SendGiftCard(ids, delegate(MessageSendGiftCardResponse response)
        {
            string modalMessage;
            // A SendNum below 1, such as 0, counts as a failure. Otherwise the success message is
            // formatted with the friend's name.
            if (response.SendNum < 1)
            {
                modalMessage = StaticMessage.GetMessage("$_GIFT_CARD_SEND_FAILED");
            }
            else
            {
                modalMessage = string.Format(StaticMessage.GetMessage("$_GIFT_CARD_SENDED"), friendInfo.Name);
            }
            ModalDialog.Small.Open(new ModalDialog.ResponseParameter(modalMessage));
        });
    }
}
