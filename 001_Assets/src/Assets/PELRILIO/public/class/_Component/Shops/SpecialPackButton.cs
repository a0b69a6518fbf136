/*
 * Shows one campaign pack in the shop and runs its purchase. Setup fills the labels and fixes the
 * price to charge, either the discounted or the regular one. OnButton then reuses that same price
 * for the coin check, the confirmation text, the buy request and the analytics split. Start must
 * have found the shop button handler first, because the shortage notice and the refresh after a
 * purchase both go through it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using UnityEngine;

using Dorbetor.PELRILIO.DragonFever.Protocol;

public class SpecialPackButton : MonoBehaviour
{

	public SpriteText PackName;
	public SpriteText LimitTime;
	public SpriteText PriceLabel;

	public SpriteText Discount;
	public SpriteText Rest;


	private ShopButtonHandler shopButtonHandler;

	private MessageCampaignShopItemInfo CampaignInfo;

	private List<MessageResourceInfo> resInfos;

	private MessageGetShopItemListResponse shopItemList;

	private int price;
	/// <summary>
	/// Looks up the handler once by object name. OnButton depends on it, so the scene needs an
	/// object with that name carrying a ShopButtonHandler.
	/// </summary>
	private void Start()
	{
		GameObject button_hander = GameObject.Find("ButtonHander");
		shopButtonHandler = button_hander.GetComponent<ShopButtonHandler>();
	}

	public void Setup(MessageCampaignShopItemInfo CampaignInfo, MessageGetShopItemListResponse shopItemList)
	{
		this.CampaignInfo = CampaignInfo;
		resInfos = CampaignInfo.PresentGroupInfo.Items;
		this.shopItemList = shopItemList;

		// The discount applies while fewer packs have been bought than DiscountNum allows. For
		// example, DiscountNum 1 and BoughtNum 0 charges DiscountPrice, and after one purchase
		// BoughtNum 1 switches to Price. The badge is shown or hidden through its scale, not its
		// activation.
		if (CampaignInfo.DiscountNum > CampaignInfo.BoughtNum)
		{
			price = CampaignInfo.DiscountPrice;
			Discount.transform.localScale = Vector3.one;
			Rest.Text = string.Format(StaticMessage.GetMessage("$_SHOP_CAMPAIGN_BUYABLE_NUM"),
				CampaignInfo.Num);
		}
		else
		{
			price = CampaignInfo.Price;
			Discount.transform.localScale = Vector3.zero;
			Rest.Text = string.Format(StaticMessage.GetMessage("$_SHOP_CAMPAIGN_REST"),
				CampaignInfo.Num - CampaignInfo.BoughtNum);
		}

		DateTime endDate = DateTimeUtility.FromUnixTimeToLocalTime(CampaignInfo.EndedAt);

		PackName.Text = CampaignInfo.Name;
		LimitTime.Text = string.Format(StaticMessage.GetMessage("$_CAMPAIGN_LIMIT_TIME"), CommonUtils.FormatDate(endDate));
		PriceLabel.Text = CommonUtils.FormatPrice(price, "$_RAINBOW_COIN");
	}

	private void OnButton()
	{
		if (ShopMenu.isBusy)
		{
			return;
		}

		List<string> itemNames = CommonUtils.TryGetCampaignItemsViewName(CampaignInfo.PresentGroupInfo);
		if (itemNames.Count <= 0) { Debug.LogError("ERROR."); return; }
		StringBuilder sb = new StringBuilder();
		foreach (string itemName in itemNames)
		{
			if (sb.Length > 0) { sb.Append(CommonUtils.NewLine()); }
			sb.Append(itemName);
		}

		// With too few coins the player gets the shortage flow, which carries the pack contents,
		// instead of the confirmation dialog.
		if (PlayerDataUtility.PlayerParameter.RainbowCoin < price)
		{
			string itemDescWithButton = string.Format(
				StaticMessage.GetMessage("$_SHOP_DESC_CAMPPACK"),
				sb.ToString());
			shopButtonHandler.SendMessage("LackOfRainbowCoinWithItemDesc", itemDescWithButton);
			return;
		}

		// 購入メッセージ
		string set_name = sb.ToString();
		var msg = string.Format(
		    StaticMessage.GetMessage("$_SHOP_BUY_MSG"),
				set_name,
		    CommonUtils.FormatPrice(price, "$_RAINBOW_COIN"));
		ModalDialog.ResponseParameter response_param = new ModalDialog.ResponseParameter(msg,
		new ModalDialog.ResponseCallback(() =>
		{
			ShopMenu.BuyCampaignItem(
				CampaignInfo.ItemType,
				CampaignInfo.CampaignShopItemId,
				price,
			new ShopMenu.RequestShopItemBuyResponseCallbackOk(() =>
			{
				// 「○○を購入しました」
				ModalDialog.Small.Open(new ModalDialog.ResponseParameter(
				    string.Format(StaticMessage.GetMessage("$_SHOP_BUY_RESULT_MSG"), set_name)));

				// 最小限のローカルデータ操作: アイテム個数を足し込むのみ
				// AP,経験値は反映しない
				float total_num = 0;
				// total_num is a float so that price / total_num below divides without truncation.
				foreach (var res in resInfos)
				{
					total_num += res.Num;
				}

				foreach (var res in resInfos)
				{
					var item = res;
					// Only the first stock entry with a matching resource type is increased. A
					// type with no entry is left out of the local list.
					var stack_items = shopItemList.Resources.Where((stock) => { return stock.ResType == item.ResType; });
					if (stack_items.Count() > 0)
					{
						stack_items.First().Num += item.Num;
					}
					try
					{
						// Each resource gets a share of the price in proportion to its count:
						// price 300 with counts 10 and 20 gives 100 and 200. The try keeps one
						// failed analytics call from stopping the rest of the loop.
						AnalyticsManager.ConsumablePurchaseCompleted(res.ResType, res.Num, (int)Math.Round((double)(price / total_num * res.Num), 0));
					}
					catch (Exception err)
					{
						Debug.LogError("Error recording purchase of consumable: " + err.Message);
					}
				}

				shopButtonHandler.SendMessage("OnCampainPackButton");
				ShopMenu.Instance.UpdateResourceNum();
				if (CampaignInfo.ItemType == 2)
				{
					var informationMenu = InformationMenu.Instance;
					if (informationMenu != null)
					{
						informationMenu.BuySalesBeginnerPack();
					}
				}
			}),
			new ShopMenu.RequestShopItemBuyResponseTimeOut(() =>
			{
				// On timeout the local stock is left alone, but the shop still refreshes through
				// the handler and the resource display.
				shopButtonHandler.SendMessage("OnCampainPackButton");
				ShopMenu.Instance.UpdateResourceNum();
			}));
		}), null);
		ModalDialog.Small.Open(response_param);
	}
}
