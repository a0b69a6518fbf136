/*
 * Shows the player's friend list in a scroll list. The rows come from a fixed pool of button items
 * created once at start. Opening the menu fetches the list from the server unless the cached
 * response is still valid. CheckUpdateItems then compares that list with the one on screen and
 * rebuilds the rows only when something changed. Friend request results reported through
 * ReceiveRequestFriendResponse remove or refresh rows and recompute the send-greeting-to-all
 * button. They also expire the friend list and received-greeting caches, so the next open
 * refetches. Nested Base gives sub menus a back button that returns here.
 */
using System;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class FriendMenu : EtcMenu.Base {
	public UIScrollList scrollList;
	public UIListItemContainer friendButtonItem;
	public SpriteText friendNum;
	public UIButton sendGreetingForAll;
	/// <summary>
	/// Set true while rows are built when any friend is accepted and has greeting state OK; it
	/// drives sendGreetingForAll.controlIsEnabled.
	/// </summary>
	bool canSendFriendGreetingForAll = false;

	public List<long> sendGreetingFriends = new List<long>();
	public bool CanClearSendGreetingFriends = true;	//一度メニューから遷移しモードが変更すると、次にメニューが表示された際一つ前に見ていた情報に更新する

	/// <summary>
	/// Pooled list items, created once in CallbackAfterStart; UpdateItems reuses them in order
	/// instead of instantiating new ones.
	/// </summary>
	List<UIListItemContainer> btnItemList = new List<UIListItemContainer>();
	/// <summary>
	/// Last list shown. It is null until the first update, and CheckUpdateItems treats null as a
	/// change.
	/// </summary>
	List<MessageFriendInfo> friendInfoList;
	int maxNum;

	GameObject poolListParent;

	/// <summary>
	/// Searches the scene on every access, so it returns null when no FriendMenu exists.
	/// </summary>
	public static FriendMenu Instance
	{
		get
		{
			return FindObjectOfType(typeof(FriendMenu)) as FriendMenu;
		}
	}

	protected override string PlacementTag
	{
		get
		{
			return "friends_menu";
		}
	}

	public override void CallbackAfterStart()
	{
		// Inactive holder for unused pool items, parked at MenuVector.standbyPos under this menu.
		this.poolListParent = new GameObject("PoolList");
		this.poolListParent.transform.parent = transform;
		this.poolListParent.transform.localPosition = MenuVector.standbyPos;

		btnItemList.Clear();
		DataPlayerRankRow rank = DataTableUtility.MaxPlayerRank;
		// The pool size is max_friend of DataTableUtility.MaxPlayerRank; UpdateItems stops adding
		// rows once the friends outnumber it.
		for (int i = 0; i< rank.max_friend; i++) {
			UIListItemContainer item = Instantiate(friendButtonItem, Vector3.zero, Quaternion.identity) as UIListItemContainer;
			FriendButton btn = item.GetComponentInChildren<FriendButton>();
			btn.friendMenu = this;
			btnItemList.Add(item);

			item.transform.parent = poolListParent.transform;
			item.transform.localPosition = Vector3.zero;
		}
	}

	public override void RequestMenuOpen()
	{
		GetFriendList(true);
	}

	private void GetFriendList(bool viewHatsutomoInfo)
	{
		// When the cache is still valid, the stored response is reused with no network call.
		// Otherwise OpenMenu runs inside the callback, so the menu opens after the response
		// arrives, even when Result is not SUCCESS.
		if (MessageCacheData.Expired(MessageCacheData.Key.FriendList)) {
			MessageGetFriendListRequest request = new MessageGetFriendListRequest();
			NetworkManager.Controller.AddRequest(request, (BaseMessage _response) => {
				MessageGetFriendListResponse response = _response as MessageGetFriendListResponse;
				if (response.Result == ResultCode.SUCCESS) {
					// sendGreetingFriends survives one fetch after CanClearSendGreetingFriends is
					// set false; the flag is then reset, so the next fetch clears the list.
					if (CanClearSendGreetingFriends) {
						this.sendGreetingFriends.Clear ();
					} else {
						CanClearSendGreetingFriends = true;
					}

					// Caching the response lets a reopen before expiry skip the request.
					MessageCacheData.Add(MessageCacheData.Key.FriendList, response);

					maxNum = response.MaxFriendNum;
					CheckUpdateItems(response.Friends);
					// Any first-friend entries open a FriendFirstFriend dialog created on this
					// object.
					if (response.FirstFriendInfos.Count > 0) {
						ViewFirstFriendInfo(response.FirstFriendInfos);
					}
				};
				OpenMenu(HomeMenuController.MenuType.Friend);
			});
			NetworkManager.Controller.PostRequest();
		}
		else {
			MessageGetFriendListResponse response = MessageCacheData.Get<MessageGetFriendListResponse>(MessageCacheData.Key.FriendList);
			CheckUpdateItems(response.Friends);
			OpenMenu(HomeMenuController.MenuType.Friend);
		}
	}

	private void ViewFirstFriendInfo(List<MessageFirstFriendInfo> firstFriend) {
		var dialog = GameObjectUtility.CreateWithComponent<FriendFirstFriend>(gameObject);
		dialog.firstFriendInfoList = firstFriend;
	}

	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}

	private void OnHatsutomoButton()
	{
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.FriendHatsutomo);
	}

	private void OnSearchButton()
	{
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.FriendSearch);
	}

	private void OnReceiveButton() {
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.FriendGreetingReceive);
	}

	private void OnSendFriendsAllButton() {
		ParamBank.Put(ParamBank.Key.RetrieveParamBankInBackButton, null);
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.FriendGreetingSendAll);
	}

	public void ReceiveRequestFriendResponse(FriendButton friendButton, int requestType, MessageRequestFriendResponse response)
	{
		if (response.Result == ResultCode.SUCCESS) {
			// For any request type other than accept or request, the row leaves the scroll list
			// and its info leaves friendInfoList. This keeps friendInfoList aligned with a server
			// list that dropped the same friend, so CheckUpdateItems can skip a full rebuild.
			if (requestType != ConstFriend.REQUEST_TYPE_ACCEPT &&
				requestType != ConstFriend.REQUEST_TYPE_REQUEST) {
				// フレンドリストから削除
				scrollList.RemoveItem(friendButton.transform.parent.GetComponent<UIListItemContainer>(), false, true);

				// リストからフレンド情報を削除
				if (friendInfoList != null && friendButton != null && friendInfoList.Contains(friendButton.GetFriendInfo())) {
					friendInfoList.Remove(friendButton.GetFriendInfo());
				}
			}
			scrollList.RepositionItems();

			// 保持情報更新
			CheckUpdateItems(response.Friends);

			// 一括あいさつ有無
			List<MessageFriendInfo> friends = response.Friends;
			// Recomputed here from the response because CheckUpdateItems may skip UpdateItems,
			// which would leave the count text and greeting flag stale.
			canSendFriendGreetingForAll = false;
			friendNum.Text = string.Format(StaticMessage.GetMessage("$_FRIEND_NUM"), friends.Count, this.maxNum);
			foreach (MessageFriendInfo friendInfo in friends) {
				if (friendInfo.State == ConstFriend.STATE_ACCEPTED && friendInfo.Greeting == ConstFriend.GREETING_STATE_OK) {
					canSendFriendGreetingForAll = true;
				}
			}
			sendGreetingForAll.controlIsEnabled = canSendFriendGreetingForAll;
		}
		else {
			CheckUpdateItems(response.Friends);
		}

		if (response.FirstFriendInfos.Count > 0) {
			ViewFirstFriendInfo(response.FirstFriendInfos);
		}

		// Both caches expire whatever the result, so the friend menu and the greeting receive menu
		// refetch next time.
		MessageCacheData.SetExpired(MessageCacheData.Key.FriendList);
		MessageCacheData.SetExpired(MessageCacheData.Key.FriendGreetingRev);
	}

	/// <summary>
	/// Rebuilds only when ParamBank holds an UpdateFriends entry, when no list was shown before,
	/// when the counts differ, or when any index has a different identifier or state. Example: old
	/// [A accepted, B pending] and new [A accepted, B accepted] differ at index 1 by State, so the
	/// rows are rebuilt; a change in Greeting alone does not trigger a rebuild.
	/// </summary>
	public void CheckUpdateItems(List<MessageFriendInfo> friends)
	{
		bool update = false;
		object updateFriends = ParamBank.Retrieve<object>(ParamBank.Key.UpdateFriends, null);

		if (updateFriends != null) {
			update = true;
		}

		if (friendInfoList == null ||
			friendInfoList.Count != friends.Count) {
			update = true;
		}
		else {
			for (int i = 0; i < friendInfoList.Count; ++i) {
				if (friendInfoList[i].UserIdentifier != friends[i].UserIdentifier ||
					friendInfoList[i].State != friends[i].State) {
					update = true;
					break;
				}
			}
		}

		if (update) {
			friendInfoList = friends;
			UpdateItems();
		}
	}

	/// <summary>
	/// Refills the scroll list from friendInfoList using pooled items in order. The scroll position
	/// is saved and restored around ClearList so a rebuild does not move the view.
	/// </summary>
	public void UpdateItems()
	{
		friendNum.Text = string.Format(StaticMessage.GetMessage("$_FRIEND_NUM"), friendInfoList.Count, this.maxNum);

		canSendFriendGreetingForAll = false;

		float pos = scrollList.ScrollPosition;	// スクロール位置記憶しておく
		// Passes false so the pooled items are not destroyed, since btnItemList still owns them.
		scrollList.ClearList(false);

		int cnt = 0;
		foreach (MessageFriendInfo friendInfo in friendInfoList) {
			if (btnItemList.Count <= cnt) {
				// ボタンが足りない場合というのは今のところ存在しないが、一応念のため
				break;
			}

			UIListItemContainer item = btnItemList[cnt];
			item.gameObject.SetActive(true);
			item.gameObject.transform.localPosition = Vector3.zero;

			FriendButton friendButton = item.GetComponentInChildren<FriendButton>();
			friendButton.Setup(friendInfo);

			scrollList.AddItem (item);
			cnt++;

			if (friendInfo.State == ConstFriend.STATE_ACCEPTED && friendInfo.Greeting == ConstFriend.GREETING_STATE_OK) {
				canSendFriendGreetingForAll = true;
			}
		}

		// Pool items left over after the last friend go back under poolListParent at the standby
		// position.
		for (; cnt < btnItemList.Count; ++cnt) {
			UIListItemContainer item = btnItemList[cnt];
			item.gameObject.SetActive(true);
			item.gameObject.transform.parent = poolListParent.transform;
			item.gameObject.transform.localPosition = Vector3.zero;
		}

		scrollList.ScrollPosition = pos;	// スクロール位置元に戻す

		sendGreetingForAll.controlIsEnabled = canSendFriendGreetingForAll;
	}

	/// <summary>
	/// Shared base for friend sub menus; its back button requests the Friend menu.
	/// </summary>
	public abstract class Base : EtcMenu.Base
	{
		public override void OnBackButton()
		{
			// メニュー遷移する前の画面へ
			HomeMenuObserver.RequestMenuBack(HomeMenuController.MenuType.Friend);
		}
	}
}
