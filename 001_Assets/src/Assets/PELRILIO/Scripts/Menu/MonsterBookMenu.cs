/*
 * Shows a paged monster collection book: book ids filtered by attribute, species and rarity are
 * laid out one page at a time, owned entries get an icon button and unowned ones a numbered
 * placeholder. Opening loads the owned list from MessageCacheData or, when the cache has expired,
 * from the server, then restores the saved filters, rebuilds the id list and fills the page. The
 * filter dialogs write each choice back to MenuSettings, reset to page 1 and refill, and the page
 * buttons wrap around.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MonsterBookMenu : MenuBase
{
    public SpriteText monsterNumText = null;
	public SpriteText pageNumText = null;

	public GameObject[] reservePos = null;
	public GameObject[] questionObj = null;
	public SpriteText[] questionID = null;

	public SpriteText focusAttributeText = null;
	public SpriteText focusSpeciesText = null;
	public SpriteText focusRarityText = null;
	public UIButton[] pageButton = null;

	private int focusAttribute = 0;
	private int focusSpecies = 0;
	private int focusRarity = 0;

	private int currentPage = 0;
	private int maxPage = 0;

	/// <summary>
	/// Owned monster book ids from the server response. UpdateText and SetupMonsterIconButton read
	/// it, so both open paths assign it before InitFocus runs.
	/// </summary>
	private MessageGetMonsterCollectionsResponse messageResponse;

	private List<int> BookIds = null;

	//----------------------------------------------------

	public override void CallbackAfterStart()
	{
		// Only builds the id list here; text and icons wait for RequestMenuOpen, because
		// messageResponse is still unset.
		BookIds = new List<int>();
        UpdateBookIds();
	}

	public override void RequestMenuOpen()
	{
		if (MessageCacheData.Expired(MessageCacheData.Key.Book))
		{
			MessageGetMonsterCollectionsRequest req = new MessageGetMonsterCollectionsRequest();
			NetworkManager.Controller.AddRequest(req, new ServerConnection.ResponseCallback((BaseMessage _response) => {
				MessageGetMonsterCollectionsResponse data = _response as MessageGetMonsterCollectionsResponse;
				// On a failed or mismatched response nothing is cached and the menu stays closed.
				if (data != null && data.Result == ResultCode.SUCCESS)
				{
					MessageCacheData.Add(MessageCacheData.Key.Book, data);
					messageResponse = data;
					InitFocus();
					SetupMonsterIconButton();
					OpenMenu(HomeMenuController.MenuType.MonsterBook);

				}
			}));

			NetworkManager.Controller.PostRequest();
		}
		else
		{
			messageResponse = MessageCacheData.Get<MessageGetMonsterCollectionsResponse>(MessageCacheData.Key.Book);
			InitFocus();
			SetupMonsterIconButton();
			OpenMenu(HomeMenuController.MenuType.MonsterBook);
		}
	}

	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}

	// private methods

	private void UpdateText()
	{
		int mosterCnt = 0;
		foreach (int bookId in messageResponse.Monsters)
		{
			if (BookIds.Contains(bookId))
			{
				mosterCnt++;
			}
		}
		// For example, 1234 owned of 1500 shows "1,234/1,500"; each matching entry of Monsters is
		// counted.
		monsterNumText.Text = mosterCnt.ToString("#,0") + "/" + BookIds.Count.ToString("#,0");
		pageNumText.Text = currentPage.ToString() + "/" + maxPage.ToString();
	}

	private void UpdateBookIds()
	{
		BookIds.Clear();
		// The fetched list replaces BookIds, so the Clear above acts on the previous list.
		BookIds = DataTableUtility.GetBookIdList(focusAttribute, focusSpecies, focusRarity);

		BookIds.Sort((x, y) => { return(x - y);});
		// Ceiling of ids per page: 25 ids with 10 slots gives 2, plus 1 for the remainder, so 3
		// pages; no ids gives 0.
		maxPage = (int)(BookIds.Count / reservePos.Length);
		maxPage = (BookIds.Count % reservePos.Length > 0) ? maxPage += 1 : maxPage;
	}

	private void OnNextButton()
	{
		currentPage++;
		// Wraps from the last page back to 1.
		if(currentPage > maxPage)
		{
			currentPage = 1;
		}

		SetupMonsterIconButton();
		pageNumText.Text = currentPage.ToString() + "/" + maxPage.ToString();
	}

	private void OnPrevButton()
	{
		currentPage--;
		if(currentPage < 1)
		{
			currentPage = maxPage;
		}

		SetupMonsterIconButton();
		pageNumText.Text = currentPage.ToString() + "/" + maxPage.ToString();
	}

	private void OnFocusAttribute()
	{
		SeHandler.Instance.Play(SeID.Cancel);
		MonsterFocusDialog.Instance.Open(new MonsterFocusDialog.ResponseParameter(focusAttribute, MonsterFocusDialog.Focus.Attribute, FocusAttribute));
	}

	private void OnFocusSpecies()
	{
		SeHandler.Instance.Play(SeID.Cancel);
		MonsterFocusDialog.Instance.Open(new MonsterFocusDialog.ResponseParameter(focusSpecies, MonsterFocusDialog.Focus.Species, FocusSpecies));
	}

	private void OnFocusRarity()
	{
		SeHandler.Instance.Play(SeID.Cancel);
		MonsterFocusDialog.Instance.Open(new MonsterFocusDialog.ResponseParameter(focusRarity, MonsterFocusDialog.Focus.Rarity, FocusRarity));
	}

	private void FocusAttribute(int selectedItem)
	{
		if (selectedItem != focusAttribute)
		{
			// Stored in MenuSettings so that InitFocus restores it the next time the book opens.
			MenuSettings.FocusAttribute = focusAttribute = selectedItem;
			focusAttributeText.Text = MonsterViewName.Attribute(focusAttribute);
			UpdateFocus();
			SetupMonsterIconButton();
		}
	}

	private void FocusSpecies(int selectedItem)
	{
		if (selectedItem != focusSpecies)
		{
			MenuSettings.FocusSpecies = focusSpecies = selectedItem;
			focusSpeciesText.Text = MonsterViewName.Species(focusSpecies);
			UpdateFocus();
			SetupMonsterIconButton();
		}
	}

	private void FocusRarity(int selectedItem)
	{
		if (selectedItem != focusRarity)
		{
			MenuSettings.FocusRarity = focusRarity = selectedItem;
			focusRarityText.Text = MonsterViewName.Rarity(focusRarity);
			UpdateFocus();
			SetupMonsterIconButton();
		}
	}

	private void InitFocus()
	{
		focusAttribute = MenuSettings.FocusAttribute;
		focusSpecies = MenuSettings.FocusSpecies;
		focusRarity = MenuSettings.FocusRarity;
		UpdateFocus();

		focusAttributeText.Text = MonsterViewName.Attribute(focusAttribute);
		focusSpeciesText.Text = MonsterViewName.Species(focusSpecies);
		focusRarityText.Text = MonsterViewName.Rarity(focusRarity);
	}

	private void UpdateFocus()
	{

		UpdateBookIds();
		currentPage = 1;

		// Paging is disabled when everything fits on one page or there are no ids.
		foreach(UIButton uiButton in pageButton)
		{
			uiButton.controlIsEnabled = (maxPage > 1);
		}
		UpdateText();
	}

	private void UpdateMyTeamInfo()
	{
	}

	private void SetupMonsterIconButton()
	{
		MonsterMenuCommon t = MonsterMenuCommon.Instance;
		
		t.RevertHierarchy();
		
		// Page 3 with 10 slots and 25 ids gives idx 20 and max 25, filling slots 0 to 4 with ids
		// 20 to 24.
		int idx= (currentPage - 1) * reservePos.Length;
		int max= Mathf.Min(BookIds.Count , idx+ reservePos.Length);

		int resIdx= 0;
		while (idx < max)
		{
			int bookId = BookIds[idx];
			if (messageResponse.Monsters.Contains(bookId))
			{
				GameObject g = t.FreeButton;
	
				if (g != null)
				{
					g.SetActive(true);
					g.transform.parent = reservePos[resIdx].transform;
					g.transform.localPosition = MenuVector.localPos;
					g.SendMessage("SetupBookImages", DataTableUtility.GetMonsterDataByBookId(bookId));
				}
				// If no free button is available, the slot stays empty with its placeholder
				// hidden.
				questionObj[resIdx].SetActive(false);
			}
			else
			{
				questionObj[resIdx].SetActive(true);
				// Padded to three digits, so id 7 shows "007".
				questionID[resIdx].Text = bookId.ToString("000");
			}
			idx++;
			resIdx++;
		}
		
		// Slots past the last id on a short page get no placeholder.
		for (; resIdx < reservePos.Length; resIdx++)
		{
			questionObj[resIdx].SetActive(false);
		}
	}
}
