/*
 * Shows the player's present box in pages of five rows. RequestMenuOpen fetches the present list,
 * wraps each entry in a PresentItemView, works out the page count and shows page 1.
 * UpdatePresentItemList refills the scroll list from a pool of five row containers that
 * InitComponents creates once. Receiving one present or all of them goes through
 * RequestReceiveItem, which queues a receive request and a full status refresh and posts them
 * together. The receive response marks views as received, builds a colored result message and
 * chains dialogs for completed gift cards and thrown resources.
 */
using System;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using System.Linq;


public class PresentBoxMenu : MenuBase
{
	public UIPanel itemListPanel;
	public UIScrollList scrollList;
	public UIListItemContainer presentBoxItem;
	public UIButton3D buttonNext;
	public UIButton3D buttonPrev;
	public UIButton3D receiveAllButton;
	public SimpleAtlasSprite receiveAllButtonImage;

	/// <summary>
	/// Parent object for the pooled row containers, parked at MenuVector.standbyPos while not in
	/// the list.
	/// </summary>
	private GameObject presentItemPoolList;
	/// <summary>
	/// Exactly PageRowSize reusable rows. Each page refill reassigns them to the current slice of
	/// presentItemViewList.
	/// </summary>
	private UIListItemContainer[] presentBoxItemArray;
	/// <summary>
	/// Every present fetched for the menu, across all pages, in server order.
	/// </summary>
	private List<PresentItemView> presentItemViewList = new List<PresentItemView>();

	/// <summary>
	/// 1-based page index, kept in the range 1..pageMaxNum by the paging methods.
	/// </summary>
	private int pageCurrentNum;
	private int pageMaxNum;

	private const int PageRowSize = 5;

	private bool isInitialized = false;
	/// <summary>
	/// Set while a receive request is outstanding. Only the status-refresh callback clears it.
	/// </summary>
	private bool receiveWaitFlag = false;

	private string GetItemIconTypeFromItemType(int itemType)
	{
		DataItemRow dataItemRow = DataTableUtility.GetItemRow(itemType);
		return dataItemRow.icon_file_name;
	}

	private void RequestReceiveItem(List<int> presentIDList)
	{
		// A second receive request while one is pending is dropped, not queued.
		if (receiveWaitFlag == true)
		{
			return;
		}
		receiveWaitFlag = true;

		var request = new MessageReceivePresentRequest(presentIDList);
		NetworkManager.Controller.AddRequest(request, response => {
				MessageReceivePresentResponse deliverHistoryResponse = response as MessageReceivePresentResponse;
				if (deliverHistoryResponse.Result == ResultCode.SUCCESS)
				{
					
					string mes = string.Empty;
					mes += StaticMessage.GetMessage("$_RECEIVE_PRESENT_COMPLETE");
					mes += CommonUtils.NewLine();
					// Opens a color tag around the list of received items; the "[#]" below closes
					// it.
					mes += "[#FF007A]";

					foreach (var presentID in presentIDList)
					{
						// Looks up the view by id. Ids not present in the list are logged and
						// skipped.
						PresentItemView view = presentItemViewList.Where(present => { return present.presentID == presentID; }).FirstOrDefault();
						if (view == null)
						{
							Debug.LogError("Invalid presetnID:" + presentID);
							continue;
						}
						// 賞味期限が切れてたら何もしない
						if (deliverHistoryResponse.GiftTimeoutPresentIds.Contains(presentID))
						{
							presentItemViewList.Remove(view);
							continue;
						}

						view.isReceived = true;

						if (view.isMonster == true)
						{
							AnalyticsManager.BenefitMonsterGranted(view.resType, view.receiveNum, AnalyticsManager.BenefitSource.PRESENT);

							// When a single monster is received, the monster detail dialog
							// replaces the result message. The list is refreshed and the handler
							// returns, skipping the message, gift-card and thrown-resource
							// dialogs.
							if (presentIDList.Count == 1)
							{
								MonsterDetailDialog.Instance.ShowDialog(view.monsterInfo);
								UpdatePresentItemList(pageCurrentNum, scrollPositionBack: true);

								return;
							}
							else
							{
								mes += CommonUtils.NewLine();
								// Example: 3 copies use the quantity-and-name format, while 1 copy
								// shows just the name.
								if (view.receiveNum > 1)
									mes += CommonUtils.FormatQtyAndName(view.receiveNum, view.itemName);
								else
									mes += view.itemName;
							}
						}
						else
						{
							// Gift-card items are left out of this message and of analytics here;
							// the GiftCards loop below adds them.
							if (view.isGiftCard)
							{  
								// ギフト券付加の場合は別で表示。
								continue;
							}

							mes += CommonUtils.NewLine() + CommonUtils.FormatPrice(view.receiveNum, view.resType);

							AnalyticsManager.BenefitGranted(view.resType, view.receiveNum, AnalyticsManager.BenefitSource.PRESENT);
						}
					}
					
					foreach (MessageGiftCardInfo giftInfo in deliverHistoryResponse.GiftCards)
					{  // ギフト券（prpfile内ギフト券受け取りではない方）
						mes += CommonUtils.NewLine() + CommonUtils.FormatQtyAndName(giftInfo.Num, giftInfo.Name);
						mes += CommonUtils.NewLine() +CommonUtils.FormatPrice(giftInfo.Num, "$_GIFT_COIN");

						AnalyticsManager.LogEvent(
							"PRESENT_GIFTCARD",
							new Dictionary<string, string>() { { giftInfo.Name, giftInfo.Num.ToString() } }
						);
					}

					mes += "[#]";

					// With one requested id, a timeout replaces the whole message. With several, a
					// notice is appended after a blank line.
					if (deliverHistoryResponse.GiftTimeoutPresentIds.Count > 0)
					{
						if (presentIDList.Count == 1)
						{
							mes = StaticMessage.GetMessage("$_GIFT_PRESENT_TIMEOUT_MESSAGE1");
						}
						else
						{
							mes += CommonUtils.NewLine(2) + StaticMessage.GetMessage("$_GIFT_PRESENT_TIMEOUT_MESSAGE2");
						}
					}

					if (mes != null)
					{
						// Lists each entry of ThrowResources, choosing the coin or item wording by
						// CommonUtils.IsUnitMai on its resource type. Nothing opens when the list
						// is empty.
						ModalDialog.ResponseCallback throwDialog = () =>
						{
							if (deliverHistoryResponse.ThrowResources.Count > 0)
							{
								string mes2 = StaticMessage.GetMessage("$_THROW_PRESENT") + CommonUtils.NewLine();
								foreach (var info in deliverHistoryResponse.ThrowResources)
								{
									string mesKey = CommonUtils.IsUnitMai(info.ResType) ? "$_RECEIVE_PRESENT_RECEIVED_COIN" : "$_RECEIVE_PRESENT_RECEIVED_ITEM";
									mes2 += string.Format(StaticMessage.GetMessage(mesKey), CommonUtils.GetItemName(info.ResType), info.Num) + CommonUtils.NewLine();
								}
								ModalDialog.Small.Open(new ModalDialog.ResponseParameter(mes2));
							}
						};
						// The callback passed here marks the received rows and handles gift-card
						// completion. It looks views up again because timed-out ones may have been
						// removed.
						ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(mes, () =>
						{
							// ゴールドやアイテムの受け取り
							foreach (var presentID in presentIDList)
							{
								var qPresent = presentItemViewList.Where((PresentItemView view) => { return view.presentID == presentID; });
								if (qPresent != null && qPresent.Count() > 0)
								{
									qPresent.First().receiveButton.SetStateReceived();
								}
							}

							// Gift券処理
							if (deliverHistoryResponse.GiftCompletePresent.Count > 0)
							{  // １件しか来ないはずだけど、複数来る可能性もあるのでfor
								// Only the first completed gift present names the item in the
								// dialog, but all of them are added to the list below. The
								// thrown-resource dialog is chained after this dialog.
								var completePresent = deliverHistoryResponse.GiftCompletePresent[0];
								string item;
								if (!CommonUtils.TryGetItemOrMonsterName(completePresent.Item.ResType, completePresent.Monster.MonsterId, out item))
								{
									item = string.Empty;
									Debug.LogError("Can't get Present Item Name:" + completePresent.PresentId);
								}
								ModalDialog.Small.Open(new ModalDialog.ResponseParameter(
									string.Format(StaticMessage.GetMessage("$_GIFT_CARD_COMPLETED"), item),
									throwDialog));

								// プレゼントリスト更新
								foreach (MessagePresentInfo present in deliverHistoryResponse.GiftCompletePresent)
								{
									PresentItemView view = CreatePresentItemView(present);
									presentItemViewList.Add(view);
								}
								UpdatePresentItemList(pageCurrentNum, scrollPositionBack: true);
							}
						});
						// Without a completed gift card, the thrown-resource dialog is attached to
						// the yes button of the result dialog instead.
						if (deliverHistoryResponse.GiftCompletePresent.Count == 0)
						{  // Gift券がない場合はリザルトの表示時に賞味期限切れ表示
							param.yesButtonCallback = throwDialog;
						}
						param.yesButtonText = StaticMessage.GetMessage("$_DECIDE");
						ModalDialog.Small.Open(param);

						// プレゼントリスト更新
						UpdatePresentItemList(pageCurrentNum, scrollPositionBack: true);
					}
				}
			});
			
		// The status refresh is queued into the same post. Its callback clears the wait flag
		// whatever the success value, which reopens receiving.
		PlayerUpdater.AddRequestAllStatus(success =>
		{
			receiveWaitFlag = false;
		});
			
		NetworkManager.Controller.PostRequest();
	}

	private void InitComponents()
	{
		// Runs only once per component, so reopening the menu reuses the same pool.
		if (isInitialized == true)
		{
			return;
		}
		isInitialized = true;

		presentItemPoolList = new GameObject("ListItemPoolList");
		presentItemPoolList.transform.parent = gameObject.transform;

		presentBoxItemArray = new UIListItemContainer[PageRowSize];
		for (int i = 0; i < PageRowSize; i++)
		{
			// Each row is cloned from the template prefab and parented under the pool object.
			UIListItemContainer button = Instantiate(presentBoxItem, Vector3.zero, Quaternion.identity) as UIListItemContainer;
			presentBoxItemArray[i] = button;
			button.transform.parent = presentItemPoolList.transform;
		}

		presentItemPoolList.transform.localPosition = MenuVector.standbyPos;
	}

	private PresentItemView CreatePresentItemView(MessagePresentInfo presentInfo)
	{
		PresentItemView view = new PresentItemView();

		// A present counts as a monster when its MonsterId is positive. A monster gets receiveNum
		// 1 and uses the monster id as resType; items take their own resType and count.
		view.isMonster = (0 < presentInfo.Monster.MonsterId);
		view.isGiftCard = (presentInfo.Item.ResType == ConstResourceType.GIFT_CARD);
		view.monsterInfo = presentInfo.Monster;

		if (!CommonUtils.TryGetItemOrMonsterName(presentInfo.Item.ResType, presentInfo.Monster.MonsterId, out view.itemName))
		{
			Debug.LogError("Can't get Present Item Name:" + presentInfo.Item.ResType + ", " + presentInfo.Monster.MonsterId);
		}
		view.caption = presentInfo.Detail;

		if (view.isMonster == true)
		{
			view.receiveNum = 1;
			view.resType = presentInfo.Monster.MonsterId;
		}
		else
		{
			view.resType = presentInfo.Item.ResType;
			view.receiveNum = presentInfo.Item.Num;
		}
		view.isReceived = false;
		view.presentID = presentInfo.PresentId;

		return view;
	}

	private void UpdatePresentItemList(int pageNum, bool scrollPositionBack)
	{
		// Page numbers wrap around. Example: with pageMaxNum 3, page 4 becomes 1 and page 0
		// becomes 3.
		if (pageNum > pageMaxNum)
		{
			pageNum = 1;
		}
			
		if (pageNum < 1)
		{
			pageNum = pageMaxNum;
		}

		// Example: page 2 covers indices 5..9; with 7 presents endIndex is clipped to 6, so two
		// rows are shown. With no presents the page stays 1, endIndex becomes -1 and no row is
		// added.
		int startIndex = (pageNum - 1) * PageRowSize;
		int endIndex = pageNum * PageRowSize - 1;
		int allNum = presentItemViewList.Count -1;
		if (endIndex > allNum)
		{
			endIndex = allNum;
		}

		// The scroll position is read before ClearList so it can be restored when
		// scrollPositionBack is true.
		float scrollPosition = scrollList.ScrollPosition;
		bool reveiveAllEnable = false;
		
		scrollList.ClearList(false);
		
		int listItemIndex = 0;
		for (int presentItemIndex = startIndex; presentItemIndex <= endIndex; presentItemIndex++, listItemIndex++)
		{
			var listItemButton = presentBoxItemArray[listItemIndex];
			listItemButton.gameObject.SetActive(true);
			PresentListItem presentListItem = listItemButton.GetComponentInChildren<PresentListItem>();
			
			// The view keeps its row so that later receive callbacks can call SetStateReceived on
			// it.
			presentItemViewList[presentItemIndex].receiveButton = presentListItem;
			presentListItem.Setup(this, presentItemViewList[presentItemIndex]);
			if (presentItemViewList[presentItemIndex].isReceived == true)
			{
				presentListItem.SetStateReceived();
			}
			
			scrollList.AddItem(presentBoxItemArray [listItemIndex]);
		}
		
		// Receive-all is enabled if any present on any page is still unreceived, not only those on
		// the current page.
		foreach (PresentItemView item in presentItemViewList)
		{
			reveiveAllEnable = (item.isReceived == false) ? true : reveiveAllEnable;
		}
		
		if (scrollPositionBack == true)
			scrollList.ScrollPosition = scrollPosition;
		else
			scrollList.ScrollPosition = 0;

		ChangeReceiveAllButtonStatue(reveiveAllEnable);

		// ここまで到達したということは、全receiveしたってこと。
		if (!reveiveAllEnable)
		{
			// With nothing left to receive, bit 5 of the cached News status flags is cleared.
			var status = MessageCacheData.Get<MessageGetStatusResponse>(MessageCacheData.Key.News);
			if (status != null)
			{
				status.Flags = BitUtility.Reset(status.Flags, 5);
			}
		}
	}

	public override void RequestMenuOpen()
	{
		InitComponents();
		// Old views are discarded before the fetch, so the list only holds the new response.
		presentItemViewList.Clear();

		// Banner input stays blocked until the response arrives, and is released whether or not it
		// succeeded.
		BannerBase.InputBlock = true;
		NetworkManager.Controller.AddRequest(new MessageGetPresentListRequest(), _response =>
			{
				MessageGetPresentListResponse response = _response as MessageGetPresentListResponse;
				if (response.Result == ResultCode.SUCCESS)
				{
					List<MessagePresentInfo> msgProvideItemList = response.Presents;

					foreach (MessagePresentInfo item in msgProvideItemList)
					{
						PresentItemView view = CreatePresentItemView(item);
						presentItemViewList.Add(view);
					}

					// Ceiling division. Example: 12 presents give 12 / 5 = 2, plus 1 for the
					// remainder, for 3 pages.
					pageMaxNum = presentItemViewList.Count / PageRowSize;
					if (presentItemViewList.Count % PageRowSize > 0)
					{
						++pageMaxNum;
					}

					if (pageMaxNum > 1)
					{
						buttonNext.gameObject.SetActive(true);
						buttonPrev.gameObject.SetActive(true);
					}
					else
					{
						buttonNext.gameObject.SetActive(false);
						buttonPrev.gameObject.SetActive(false);
					}
					pageCurrentNum = 1;
					UpdatePresentItemList(pageCurrentNum, scrollPositionBack: false);

					// The menu only opens when the list fetch succeeds.
					OpenMenu(HomeMenuController.MenuType.PresentBox);
				}

			BannerBase.InputBlock = false;
		});
		NetworkManager.Controller.PostRequest();
	}

	/// <summary>
	/// Collects every unreceived id across all pages. Nothing is sent when none remain.
	/// </summary>
	public void OnRequestReceiveItemAll()
	{
		List<int> presentIDList = new List<int>();
		foreach (PresentItemView item in presentItemViewList)
		{
			if (item.isReceived == false)
			{
				presentIDList.Add(item.presentID); 
			}
		}

		if (0 < presentIDList.Count)
		{
			RequestReceiveItem(presentIDList);
		}
	}

	public void OnRequestReceiveItem(PresentListItem presentButton, int presentID)
	{
		List<int> presentIDList = new List<int>();
		presentIDList.Add(presentID);
		
		RequestReceiveItem(presentIDList);
	}

	public void OnNextPage()
	{
		// Wraps from the last page to the first. pageCurrentNum is updated only after the list is
		// redrawn.
		int nextNum = pageCurrentNum + 1;
		if (nextNum > pageMaxNum)
		{
			nextNum = 1;
		}
		UpdatePresentItemList(nextNum, scrollPositionBack: false);
		pageCurrentNum = nextNum;
		
		itemListPanel.BringIn();
	}
	
	public void OnPrevPage()
	{
		int prevNum = pageCurrentNum - 1;
		if (prevNum < 1)
		{
			prevNum = pageMaxNum;
		}
		UpdatePresentItemList(prevNum, scrollPositionBack: false);
		pageCurrentNum = prevNum;
		
		// The backward move uses the "Bring In Back" transition, while the forward move uses
		// BringIn.
		itemListPanel.StartTransition("Bring In Back");
	}

	/// <summary>
	/// Image state 0 shows the enabled look and state 1 the disabled look, in step with
	/// controlIsEnabled.
	/// </summary>
	private void ChangeReceiveAllButtonStatue(bool control)
	{
		receiveAllButton.controlIsEnabled = control;
		if (control)
		{
			receiveAllButtonImage.SetState(0);
		}
		else
		{
			receiveAllButtonImage.SetState(1);
		}
	}
}
