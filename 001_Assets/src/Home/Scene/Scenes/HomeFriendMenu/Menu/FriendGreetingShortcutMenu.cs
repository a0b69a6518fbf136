/*
 * Shows the greeting shortcut list from a pool of up to 20 list items, built on first open.
 * RequestMenuOpen uses the greeting messages cached in MessageCacheData while they have not
 * expired. Otherwise it fetches them, caches a successful reply, then fills and opens the menu; a
 * failed fetch leaves the menu unopened. Close requests are accepted at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class FriendGreetingShortcutMenu : MenuBase {
	public UnityEngine.Object listItemPrefab;
	public Transform listItemRoot;
	public UIScrollList scrollList;
	public SpriteText descText;
	private List<GenericPair<GameObject, FriendGreetingShortcutListItem>> listItem;
	private bool isInitialized = false;
	/// <summary>
	/// Caps the number of rows: messages beyond this count are not shown.
	/// </summary>
	private readonly int LIST_ITEM_MAX = 20;

	/// <summary>
	/// Builds the pool once, each instance parented under listItemRoot at its origin; later opens
	/// reuse the same instances.
	/// </summary>
	private void InitComponents() {
		if (isInitialized) {
			return;
		}
		isInitialized = true;
		listItem = new List<GenericPair<GameObject, FriendGreetingShortcutListItem>>();
		for (int i = 0; i < LIST_ITEM_MAX; ++i) {
			GameObject go = Instantiate(listItemPrefab) as GameObject;
			go.transform.parent = listItemRoot;
			go.transform.localPosition = Vector3.zero;
			FriendGreetingShortcutListItem item = go.GetComponentInChildren<FriendGreetingShortcutListItem>();
			listItem.Add(new GenericPair<GameObject, FriendGreetingShortcutListItem>(go, item));
		}
	}

	public override void RequestMenuOpen() {
		InitComponents();

		if (MessageCacheData.Expired(MessageCacheData.Key.FriendGreetingMsg)) {
			NetworkManager.Controller.AddRequest(new MessageGetFriendGreetingMessagesRequest(), delegate (BaseMessage _response) {
				var response = _response as MessageGetFriendGreetingMessagesResponse;
				if (response != null && response.Result == ResultCode.SUCCESS) {
					MessageCacheData.Add(MessageCacheData.Key.FriendGreetingMsg, response);
					Setup(response);
					OpenMenu(HomeMenuController.MenuType.FriendGreetingShortcut);
				}
			});
			// The menu opens inside the callback, not after this call returns.
			NetworkManager.Controller.PostRequest();
		}
		else {
			Setup(MessageCacheData.Get<MessageGetFriendGreetingMessagesResponse>(MessageCacheData.Key.FriendGreetingMsg));
			OpenMenu(HomeMenuController.MenuType.FriendGreetingShortcut);
		}
	}

	public override void RequestMenuClose(HomeMenuController.ResponseParameter param) {
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}

	private void Setup(MessageGetFriendGreetingMessagesResponse response) {
		// For example, 25 messages give 20 rows and 5 messages give 5. The scroll list is rebuilt
		// only when its row count differs from the message count, but the rows are refilled on
		// every call.
		int arrayCount = Mathf.Min(listItem.Count, response.Messages.Count);
		if (scrollList.Count != response.Messages.Count) {
			scrollList.ClearList(false);
			for (int i = 0; i < arrayCount; ++i) {
				scrollList.AddItem(listItem[i].A);
			}
		}
		for (int i = 0; i < arrayCount; ++i) {
			listItem[i].B.Setup(response.Messages[i]);
		}
		descText.Text = StaticMessage.GetMessage("$_FRIENDGREETING_ALL_DESC");
		// Returns to the first row each time the list is filled.
		scrollList.ScrollToItem(0, 0f);
	}
}
