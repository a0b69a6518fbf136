/*
 * Runs the monster sell screen: the player drags monsters from a paged reserve grid into sell
 * slots, sees the total price, and confirms the sale. The reserve page is drawn from panelStatus,
 * a map from a global slot index to a monster, using CurrentPage and ReservePosNum to select the
 * window shown. Team members are always greyed out and locked, and monsters of rarity 5 or more
 * are too while RareSelectable is false. After a confirmed sale, the sell request and a
 * monster-status refresh are posted together, and the screen resets only when the refresh
 * succeeds.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System.Collections.Generic;

public class MonsterSelloutMenu : MonsterMenuBase
{
	public SpriteText myCoinText;
	public SpriteText sellCoinText;
	public SpriteText monsterNumText;
	public SpriteText pageNumText;
	public SpriteText sortNameText;
	
	public GameObject[] selloutPos;
	public GameObject[] reservePos;
	public GameObject[] blackPanel;
	public UIButton sellButton;
	public UIButton[] pageButton;

	/// <summary>
	/// Total SellPrice of the monsters now in the sell slots. It is recalculated after each drag
	/// and used in the confirmation message.
	/// </summary>
	int previewSellPrice;

	/// <summary>
	/// Loads the saved sort order, puts the view on page 1, computes the page count, sorts all
	/// owned monsters and fills panelStatus before the buttons are laid out.
	/// </summary>
	public override void RequestMenuOpen()
	{
		SortOrder = MenuSettings.SortOrder;
		
		List<MonsterInfo> list = PlayerDataUtility.PlayerData.PlayerMyMonster.AllMember;
		CurrentPage = 1;
		ReservePosNum = reservePos.Length;
		// Rounds up. For example, 25 monsters with 10 reserve slots gives 2, and the remainder of
		// 5 makes MaxPage 3.
		MaxPage = list.Count / ReservePosNum;
		if(list.Count % ReservePosNum > 0)
		{
			MaxPage = ++MaxPage;
		}
		// The page buttons stay disabled when everything fits on one page.
		bool pageable = MaxPage > 1 ? true : false;
		foreach(UIButton button in pageButton)
		{
			button.controlIsEnabled = pageable;
		}
		sellButton.controlIsEnabled = false;
		
		MonsterMenuUtility.Sort(list, SortOrder);
		UpdatePanelStatus(list);
		RareSelectable = true;
		
		SetupMonsterIconButton();
		previewSellPrice = 0;
		UpdateText();
		
		OpenMenu(HomeMenuController.MenuType.MonsterSellout);
	}
	
	/// <summary>
	/// Cancels any drag in progress and saves the sort order back to MenuSettings before passing
	/// control on.
	/// </summary>
	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		MonsterMenuCommon.Instance.CancelDrag();
		MenuSettings.SortOrder = SortOrder;
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}
	
	void UpdateText()
	{
		var playerData = PlayerDataUtility.PlayerData;
		if(playerData  != null)
		{
			PlayerParameter param = playerData.PlayerParameter;
			PlayerMyMonsterInfo myMonster = playerData.PlayerMyMonster;
			
			myCoinText.Text = param.GoldCoinString;
			sellCoinText.Text = previewSellPrice.ToString("#,0");
			// Shows the owned monster count against MonsterBoxMax.
			monsterNumText.Text = GetMonsterNumText(myMonster.MyMonsterInfoList.Count, param.MonsterBoxMax);
			pageNumText.Text = CurrentPage.ToString() + "/" + MaxPage.ToString();
			sortNameText.Text = MonsterMenuSortOrder.GetName(SortOrder);
		}
	}

	/// <summary>
	/// Reads the sell slots. Any favorite blocks the whole sale with an error dialog. A monster of
	/// rarity 5 or more only switches the confirmation to the warning text.
	/// </summary>
	void OnSelloutButton()
	{
		MonsterMenuCommon.Instance.CancelDrag();
		int sellprice = 0;
		bool is_rara_monster = false;
		bool is_favorite_monster = false;
		List<long> sellmonsters = new List<long>();
		List <MonsterInfo> sellmonsterInfos = new List <MonsterInfo> ();
		foreach(GameObject selloutPanel in selloutPos)
		{
			MonsterIconButton button = selloutPanel.GetComponentInChildren<MonsterIconButton>();
			if(null != button)
			{
				if(button.MyMonsterInfo.Rarity >= 5)
				{
					is_rara_monster = true;
				}
				if(button.MyMonsterInfo.IsFavorite)
				{
					is_favorite_monster = true;
				}
				sellprice += button.MyMonsterInfo.SellPrice;
				sellmonsters.Add(button.MyMonsterInfo.Uid);
				sellmonsterInfos.Add (button.MyMonsterInfo);
			}
		}

		// An empty sell area does nothing and shows no dialog.
		if(sellmonsters.Count == 0)
		{
			return;
		}
		else if(is_favorite_monster)
		{
			string message = StaticMessage.GetMessage("$_ERROR_SELL_FAVORITE");
			ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(message);
			ModalDialog.Small.Open(param);
			return;
		}
			
		ModalDialog.ResponseParameter response = new ModalDialog.ResponseParameter();
		response.buttonType = ModalDialog.Button.YesNo;
		if(is_rara_monster)
		{
			// The shown amount is previewSellPrice, while the request sends sellprice recalculated
			// here. Both are sums of SellPrice over the same slots.
			response.text = string.Format(StaticMessage.GetMessage("$_SELL_CONFIRM_WARNING"), previewSellPrice);
		}
		else
		{
			response.text = string.Format(StaticMessage.GetMessage("$_SELL_CONFIRM"), previewSellPrice);
		}
		
		// Both requests are queued and then sent in one PostRequest, so the status refresh goes
		// out together with the sale.
		response.yesButtonCallback = ()=>{
			MessageSellMonstersRequest request = new MessageSellMonstersRequest(sellmonsters, sellprice);
			NetworkManager.Controller.AddRequest(request, (Dorbetor.PELRILIO.DragonFever.Protocol.BaseMessage _response) => {
				MessageSellMonstersResponse response2 = _response as MessageSellMonstersResponse;
				if(null != response2)
				{
					if(response2.Result == ResultCode.SUCCESS)
					{
						// Analytics are logged only for a response of SUCCESS type and result.
						// CallbackAfterSell depends only on the status refresh.
						foreach (MonsterInfo monsterInfo in sellmonsterInfos) 
						{
							AnalyticsManager.MonsterSold(monsterInfo);
						}
					}
				}
			});
			
			PlayerUpdater.AddRequestMonsterStatus((bool success) => {
				if(success)
				{
					CallbackAfterSell();
				}
			});
			NetworkManager.Controller.PostRequest();	
		};
		ModalDialog.Small.Open(response);
	}

	/// <summary>
	/// Clears the sell slots, rebuilds panelStatus from the refreshed monster list, lays out the
	/// reserve page again and zeroes the preview price.
	/// </summary>
	void CallbackAfterSell()
	{
		SeHandler.Instance.Play(3);
		MonsterMenuCommon monsterManager = MonsterMenuCommon.Instance;
		List<GameObject> monsterbuttonList = MonsterMenuUtility.GetMonsterButtonList(selloutPos);
		foreach(GameObject go in monsterbuttonList)
		{
			monsterManager.RevertHierarchy(go);
		}
		List<MonsterInfo> list = PlayerDataUtility.PlayerData.PlayerMyMonster.AllMember;
		OverridePanelStatus(list);
		
		SetupMonsterIconButton();
		previewSellPrice = 0;
		UpdateText();
		sellButton.controlIsEnabled = false;
	}
	
	public override void ApplyDragDropChanged()
	{
		// The sell button is enabled only when the total price is above 0, so slots holding only
		// monsters priced at 0 still leave it disabled.
		previewSellPrice = CalcSelloutValue();
		if(0 < previewSellPrice)
		{
			sellButton.controlIsEnabled = true;
		}
		else
		{
			sellButton.controlIsEnabled = false;
		}
		UpdateText();
	}
	
	/// <summary>
	/// Re-sorts only the monsters not in the sell slots, then redraws the current reserve page.
	/// </summary>
	public override void ReservePageSorted()
	{
		UpdateReserveMonsterList(SortOrder);
		UpdateMonsterIconButton();
		sortNameText.Text = MonsterMenuSortOrder.GetName(SortOrder);
		pageNumText.Text = CurrentPage.ToString() + "/" + MaxPage.ToString();
	}
	
	public override void ReservePageChanged()
	{
		UpdateMonsterIconButton();
		pageNumText.Text = CurrentPage.ToString() + "/" + MaxPage.ToString();
	}
	
	/// <summary>
	/// Moves sell-slot monsters back into the reserve before changing draggability, so no locked
	/// monster is left in a sell slot. The price is then recalculated.
	/// </summary>
	public override void RareSelectChanged(bool selectable)
	{
		RemoveMonsterIconButtonFromFrontPanel();
		SetMonsterIconButtonDraggable(selectable);
		previewSellPrice = CalcSelloutValue();
		UpdateText();
	}
	
	void RemoveMonsterIconButtonFromFrontPanel()
	{
		MonsterMenuCommon monsterManager = MonsterMenuCommon.Instance;
		List<GameObject> monsterbuttonList = 
			MonsterMenuUtility.GetMonsterButtonList(selloutPos, 5);
		List<MonsterInfo> infolist = new List<MonsterInfo>();
		
		foreach(GameObject go in monsterbuttonList)
		{
			MonsterIconButton iconbutton = go.GetComponent<MonsterIconButton>();
			if(null != iconbutton)
			{
				infolist.Add(iconbutton.MyMonsterInfo);
			}
			monsterManager.RevertHierarchy(go);
		}
		
		// Window of panelStatus indices on this page. For page 2 with 10 slots it covers 10 to 19.
		int pageTopPanelStatus = (CurrentPage - 1) * ReservePosNum;
		int pageEndPanelStatus = pageTopPanelStatus + ReservePosNum;
		foreach(MonsterInfo md in infolist)
		{
			// InsertPanelStatus returns the slot index where the monster now sits. A button is
			// created only if that index is on the visible page; for example, index 13 goes into
			// reservePos[3].
			int status = InsertPanelStatus(md);
			if((pageTopPanelStatus <= status) && (status < pageEndPanelStatus))
			{
				GameObject button = monsterManager.FreeButton;
				// If no free button is available, the monster stays in panelStatus but is not
				// drawn.
				if(null != button)
				{
					int index = status - pageTopPanelStatus;
					button.SetActive(true);
					button.transform.parent = reservePos[index].transform;
					button.transform.localPosition = MenuVector.localPos;
					MonsterIconButton iconbutton = button.GetComponent<MonsterIconButton>();
					iconbutton.SetupImages(md);
				}
			}
		}
	}
	
	void SetupMonsterIconButton()
	{
		MonsterMenuCommon monsterManager = MonsterMenuCommon.Instance;
		monsterManager.RevertHierarchy();
		UpdateReserveMonsterIconButton();
	}
	
	void UpdateReserveMonsterList(int sortOrder)
	{
		List<long> idslist = MonsterMenuUtility.GetMonsterUidList(selloutPos);
		List<MonsterInfo> list = PlayerDataUtility.PlayerData.PlayerMyMonster.GetMonsterList(idslist);
		MonsterMenuUtility.Sort(list, sortOrder);
		UpdatePanelStatus(list);
	}
	
	void UpdateMonsterIconButton()
	{
		List<GameObject> monsterbuttonList = MonsterMenuUtility.GetMonsterButtonList(reservePos);
		MonsterMenuCommon monsterManager = MonsterMenuCommon.Instance;
		foreach(GameObject go in monsterbuttonList)
		{
			monsterManager.RevertHierarchy(go);
		}
		
		UpdateReserveMonsterIconButton();
	}
	
	/// <summary>
	/// Hides every black panel, then fills each reserve slot from panelStatus starting at this
	/// page's first index.
	/// </summary>
	void UpdateReserveMonsterIconButton()
	{
		MonsterMenuCommon monsterManager = MonsterMenuCommon.Instance;
		int pageTopPanelStatus = (CurrentPage - 1) * ReservePosNum;
		foreach(GameObject panel in blackPanel)
		{
			panel.SetActive(false);
		}
		for(int i = 0; i < ReservePosNum; ++i)
		{
			if(panelStatus.ContainsKey(pageTopPanelStatus))
			{
				GameObject button = monsterManager.FreeButton;
				if(null != button)
				{
					button.SetActive(true);
					button.transform.parent = reservePos[i].transform;
					button.transform.localPosition = MenuVector.localPos;
					MonsterInfo info = panelStatus[pageTopPanelStatus];
					MonsterIconButton iconbutton = button.GetComponent<MonsterIconButton>();
					iconbutton.SetupSellImages(info);
					// Team members are always locked. The rarity lock applies only to monsters
					// outside the team and only while RareSelectable is false.
					if(info.TeamMember)
					{
						blackPanel[i].SetActive(true);
						iconbutton.SetDraggable(false);
					}
					else if(false == RareSelectable)
					{
						if(5 <= info.Rarity)
						{
							blackPanel[i].SetActive(true);
							iconbutton.SetDraggable(false);
						}
					}
				}
			}
			// The index moves forward even for an empty slot, so slot i always stands for
			// panelStatus index pageTop + i.
			++pageTopPanelStatus;
		}
	}
	
	/// <summary>
	/// Locks or unlocks only non-team monsters. Team members keep the black panel and lock set
	/// earlier.
	/// </summary>
	void SetMonsterIconButtonDraggable(bool selectable)
	{
		for(int i = 0; i < reservePos.Length; ++i)
		{
			GameObject panel = reservePos[i];
			MonsterIconButton iconButton = MonsterMenuUtility.GetMonsterIconButton(panel);
			if(iconButton != null && !iconButton.MyMonsterInfo.TeamMember)
			{
				if((false == selectable) && (5 <= iconButton.MyMonsterInfo.Rarity))
				{
					blackPanel[i].SetActive(true);
					iconButton.SetDraggable(false);
				}
				else
				{
					blackPanel[i].SetActive(false);
					iconButton.SetDraggable(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Adds up SellPrice of every monster now in the sell slots and returns 0 when they are empty.
	/// </summary>
	int CalcSelloutValue()
	{
		int sellprice = 0;
		foreach(GameObject panel in selloutPos)
		{
			MonsterIconButton button = panel.GetComponentInChildren<MonsterIconButton>();
			if(null != button)
			{
				sellprice += button.MyMonsterInfo.SellPrice;
			}
		}
		return sellprice;
	}
}
