/*
 * Fills one friend-list row from a MessageFriendInfo and handles its buttons. Setup stores the
 * info and shows only the buttons that fit the friendship state. Each action button sends a
 * numbered request through FriendUtils unless FriendUtils.IsBusy is set. The response either just
 * disables the request button, or redraws the state and hands the result to the owning FriendMenu.
 * A tap near the monster image opens that monster's detail dialog.
 */
using System;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using SRPG;

/// <summary>
/// フレンドボタン.
/// </summary>
public class FriendButton : MonoBehaviour
{
	/// <summary>フレンドパネルスクリプト.</summary>
	public FriendMenu friendMenu;
	/// <summary>新着アイコン.</summary>
	public UIButton newIcon;
	/// <summary>初心者アイコン.</summary>
	public UIButton beginnerIcon;
	/// <summary>申請中アイコン.</summary>
	public SimSprite applyIcon;
	/// <summary>承認ボタン.</summary>
	public UIButton acceptButton;
	/// <summary>拒否ボタン.</summary>
	public UIButton refuseButton;
	/// <summary>申請取消ボタン.</summary>
	public UIButton cancelButton;
	/// <summary>解除ボタン.</summary>
	public UIButton deleteButton;
	/// <summary>挨拶ボタン.</summary>
	public UIButton greetingButton;
	/// <summary>申請する.</summary>
	public UIButton requestButton;

	/// <summary>背景ボタン.</summary>
	public UIButton bgButton;
	/// <summary>プレイヤー名.</summary>
	public SpriteText playerName;
	/// <summary>プレイヤーランク.</summary>
	public SpriteText playerRank;
	/// <summary>最終ログイン日.</summary>
	public SpriteText latestLoginDate;
	/// <summary>モンスター画像.</summary>
	public SimpleSprite monsterImage;
	/// <summary>
	/// Set only inside Setup's monsterImage check, so it is untouched when no image is assigned.
	/// </summary>
	public SpriteText monsterLevelText;
	/// <summary>リクエスト種別.</summary>
	int requestType;
	/// <summary>フレンドの情報.</summary>
	MessageFriendInfo friendInfo;

	void Start()
	{
		if (bgButton != null)
		{
			// The tap handler tw is attached only when a background button is assigned.
			bgButton.AddInputDelegate(this.tw);
		}
	}

	/// <summary>
	/// 設定
	/// </summary>
	/// <param name="info">Info.</param>
	public void Setup(MessageFriendInfo info)
	{
		// The one-argument form shows the last login date, not the first-friend label.
		Setup(info, false);
	}

	/// <summary>
	/// 初友設定
	/// </summary>
	/// <param name="info">Info.</param>
	public void Setup(MessageFriendInfo info, bool hatsutomo)
	{
		friendInfo = info;
		// friendInfo is stored first because SetupButtonState reads it through
		// CanSendFriendGreeting for accepted friends.
		SetupButtonState(info.State);
		// 初心者の場合はアイコンを表示
		if (info.InitFriend == 0)
		{
			// A zero InitFriend hides the beginner icon; any other value shows it.
			beginnerIcon.transform.localScale = Vector3.zero;
		}
		else
		{
			beginnerIcon.transform.localScale = Vector3.one;
		}
		// プレイヤー名
		playerName.Text = info.Name;
		// プレイヤーランク
		playerRank.Text = StaticMessage.GetMessage("$_RANK_LABEL") + info.Rank;
		// 初友は別処理
		if (hatsutomo)
		{
			latestLoginDate.Text = StaticMessage.GetMessage("$_HATSUTOMO_COLLECT");
		}
		else
		{
			// 最終ログイン日
			latestLoginDate.Text = DateTimeUtility.GetLastPlayedAtString(info.LastLoggedIn);
		}
		// モンスター画像
		if (monsterImage != null)
		{
			// The monster row's icon number picks both the material and the icon's lower-left
			// pixel within it.
			var monsterIconRow = DataTableUtility.GetMonsterData(info.Monster.MonsterId);
			monsterImage.SetMaterial(ResidentModule.Instance.MaterialBank.GetMonsterIconMaterial(monsterIconRow.icon_no));
			monsterImage.SetLowerLeftPixel(MonsterMenuUtility.LowerLeftPixel(monsterIconRow.icon_no));
			// The format turns level 1234 into "Lv:1,234", with the group separator taken from the
			// current culture.
			monsterLevelText.Text = info.Monster.Level.ToString("Lv:#,0");
		}
	}

	/// <summary>
	/// ボタンをステールごとに切り替える
	/// </summary>
	/// <param name="state">State.</param>
	void SetupButtonState(int state)
	{
		// ボタンステートを無効にしておく
		newIcon.transform.localScale = Vector3.zero;
		applyIcon.transform.localScale = Vector3.zero;
		acceptButton.transform.localScale = Vector3.zero;
		refuseButton.transform.localScale = Vector3.zero;
		cancelButton.transform.localScale = Vector3.zero;
		deleteButton.transform.localScale = Vector3.zero;
		greetingButton.transform.localScale = Vector3.zero;
		requestButton.transform.localScale = Vector3.zero;

		// Every state starts with all the icons and buttons above hidden; STATE_SELF and unknown
		// states leave them all hidden.
		switch (state)
		{
			// フレンド
			case ConstFriend.STATE_ACCEPTED:
				deleteButton.transform.localScale = Vector3.one;
				greetingButton.transform.localScale = Vector3.one;
				// For accepted friends the greeting button is visible but enabled only when
				// CanSendFriendGreeting allows it.
				greetingButton.controlIsEnabled = CanSendFriendGreeting(friendInfo);
				break;
			// 申請して承認待ち
			case ConstFriend.STATE_SEND_REQUEST:
				applyIcon.transform.localScale = Vector3.one;
				cancelButton.transform.localScale = Vector3.one;
				break;
			// 申請中の人からお前を承認する承認待ち
			case ConstFriend.STATE_RECV_REQUEST:
				newIcon.transform.localScale = Vector3.one;
				acceptButton.transform.localScale = Vector3.one;
				refuseButton.transform.localScale = Vector3.one;
				break;
			// 拒否された
			case ConstFriend.STATE_RECV_READ:
				acceptButton.transform.localScale = Vector3.one;
				refuseButton.transform.localScale = Vector3.one;
				break;
			// お前が拒否をした案件
			case ConstFriend.STATE_NONE:
				requestButton.transform.localScale = Vector3.one;
				break;
			// 関係なし
			case ConstFriend.STATE_SELF:
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// フレンド登録時にあいさつを送ることが可能であるか（パネル表示直後は送信済みにしフリックで送信可能も可にする）
	/// </summary>
	/// <returns>true:OK/false:NG</returns>
	private bool CanSendFriendGreeting(MessageFriendInfo info)
	{
		// あいさつ送信不許可
		if (info.Greeting == 0)
		{
			return false;
		}

		// A friend whose identifier is already in the menu's sendGreetingFriends collection can't
		// be greeted again from this row.
		if (friendMenu.sendGreetingFriends.Contains(info.UserIdentifier))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 承認ボタンが押された時
	/// </summary>
	void OnAcceptButton()
	{
		if (FriendUtils.IsBusy)
		{
			return;
		}

		// Request types are 1 from OnRequestButton, 2 accept, 3 refuse, 4 cancel and 5 delete;
		// OnRequestFriendResponse reads the stored value when the response arrives.
		requestType = 2;
		FriendUtils.SendRequest(requestType, "$_FRIEND_ACCEPT", "$_FRIEND_ACCEPTED", friendInfo.Name, friendInfo.UserIdentifier, OnRequestFriendResponse);
	}

	/// <summary>
	/// 拒否ボタンが押された時
	/// </summary>
	void OnRefuseButton()
	{
		if (FriendUtils.IsBusy)
		{
			return;
		}

		requestType = 3;
		FriendUtils.SendRequest(requestType, "$_FRIEND_REFUSE", "$_FRIEND_REFUSED", friendInfo.Name, friendInfo.UserIdentifier, OnRequestFriendResponse);
	}

	/// <summary>
	/// キャンセルボタンが押された時.
	/// </summary>
	void OnCancelButton()
	{
		if (FriendUtils.IsBusy)
		{
			return;
		}

		requestType = 4;
		FriendUtils.SendRequest(requestType, "$_FRIEND_CANCEL", "$_FRIEND_CANCELED", friendInfo.Name, friendInfo.UserIdentifier, OnRequestFriendResponse);
	}

	/// <summary>
	/// 解除ボタンが押された時.
	/// </summary>
	void OnDeleteButton()
	{
		if (FriendUtils.IsBusy)
		{
			return;
		}

		requestType = 5;
		FriendUtils.SendRequest(requestType, "$_FRIEND_DELETE", "$_FRIEND_DELETED", friendInfo.Name, friendInfo.UserIdentifier, OnRequestFriendResponse);
	}

	/// <summary>
	/// 挨拶ボタンが押された時のコールバック
	/// </summary>
	void OnGreetingButton()
	{
		if (FriendUtils.IsBusy)
		{
			return;
		}
		// Stores null under RetrieveParamBankInBackButton and caches the friend info under
		// FriendGreeting before the greeting menu is requested.
		ParamBank.Put(ParamBank.Key.RetrieveParamBankInBackButton, null);
		MessageCacheData.Add(MessageCacheData.Key.FriendGreeting, friendInfo);

		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.FriendGreetingSend);
	}

	/// <summary>
	/// フレンド申請ボタンクリック時のコールバック
	/// </summary>
	void OnRequestButton()
	{
		if (FriendUtils.IsBusy)
		{
			return;
		}

		requestType = 1;

		FriendUtils.SendRequest(requestType, "$_FRIEND_REQUEST_SEND", "$_FRIEND_REQUEST_SENDED", friendInfo.Name, friendInfo.UserIdentifier, OnRequestFriendResponse);
	}

	/// <summary>
	/// リクエストフレンド完了後のコールバック
	/// </summary>
	/// <param name="response"></param>
	void OnRequestFriendResponse(MessageRequestFriendResponse response)
	{
		// 申請ボタンの場合は、申請ボタンを消すだけ
		if (requestType == 1)
		{
			// For type 1 only the request button is disabled; the row keeps its state and the menu
			// isn't notified.
			requestButton.controlIsEnabled = false;
		}
		// それ以外
		else
		{
			// Other types redraw the buttons from the state in the response, then pass the row,
			// type and response to FriendMenu.
			SetupButtonState(response.State);
			friendMenu.ReceiveRequestFriendResponse(this, requestType, response);
		}
	}

	/// <summary>
	/// フレンド情報を取得する
	/// </summary>
	/// <returns></returns>
	public MessageFriendInfo GetFriendInfo()
	{
		return friendInfo;
	}

	#region モンスター詳細
	/// <summary>
	/// タップ処理
	/// </summary>
	/// <param name="ptr"></param>
	private void tw(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) 
		{
			Vector3 length = ptr.hitInfo.point - this.monsterImage.transform.position; 
			// Squared distance in x and y from the monster image, so a tap must land within 50
			// units: an offset of (30, 30) gives 1800 and opens the dialog, while (30, 40) gives
			// exactly 2500 and does not.
			float pos = length.x * length.x + length.y * length.y;
			if (pos < 2500f)
			{
				MonsterDetailDialog
					.Instance
					.ShowDialog(friendInfo.Monster);
			}
		}
	}
	#endregion
}
