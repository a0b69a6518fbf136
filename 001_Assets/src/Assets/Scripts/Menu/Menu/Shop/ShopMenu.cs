/*
 * Hosts the shop menu: opening it fetches both shop lists through ShopManager, hands them to
 * ShopButtonHandler and builds the category scroll list. Bring-in and dismiss are forwarded to the
 * handler. The static BuyItem and BuyCampaignItem queue a purchase along with player-status
 * requests and post them together. They keep the static isBusy flag raised until the answer
 * arrives, and the handler checks that flag to ignore taps.
 */
using UnityEngine;
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System.Linq;
using System.Collections.Generic;

public class ShopMenu : MenuBase
{
    // Category scroll button container prefab for list.
    public UIListItemContainer scButton;

    // Item scroll button container prefab for list.
    public UIListItemContainer itemButton;

    // Category scroll list object.
    public UIScrollList scrollList;

    // Scroll bar object of item scroll list.
    public ScrollBar scrollBar;

    // ShopButtonHandler instance. 
    public ShopButtonHandler shopButtonHandler;

    // Flag for while purchasing item.
    public static bool isBusy = false;

    // An instance of ShopMenu Class.
    public static ShopMenu Instance{
        get{
            // Looks up the object by name on every access and returns null when no active object
            // is named ShopMenu.
            GameObject go = GameObject.Find("ShopMenu");
            return (go != null) ? go.GetComponent<ShopMenu>() : null;
        }
        private set{}
    }

    // JsonKey of Shop UI.
    protected override string PlacementTag{
        get { return "shop_menu"; }
    }

    // Delegate for RequestShopItemBuy responses.
    public delegate void RequestShopItemBuyResponseCallbackOk();
    public delegate void RequestShopItemBuyResponseTimeOut();

    public override void CallbackAfterStart(){}
    
    // Set Items on ItemShop.
    public void SetupItemLists(MessageGetShopItemListResponse shopItems, MessageGetScChargeListResponse scItems){
        // Both responses are pushed into the handler before the categories are rebuilt, so the
        // handler already holds the new data.
        isBusy = false;
        UpdateResourceNum();
        this.shopButtonHandler.SetShopItemList(shopItems);
        this.shopButtonHandler.SetScChargeList(scItems);
        SetCategoryList(shopItems);
    }

    // Request shop item list and open ShopMenu.
    public override void RequestMenuOpen() {
        ShopManager.WithShopData((MessageGetShopItemListResponse shopItems, MessageGetScChargeListResponse scItems) => {
            // If either request fails, the menu simply does not open and no message is shown.
            if (shopItems.Result != ResultCode.SUCCESS || scItems.Result != ResultCode.SUCCESS)
                return;
            SetupItemLists(shopItems, scItems);
            this.OpenMenu(HomeMenuController.MenuType.Shop);
        });
    }

    // Called when you buy out all remaining campaign packs.
    void CampaignPackAllBought(){
        UpdateResourceNum();
        SetCategoryList(MessageCacheData.ShopListItems);
        // Uses the cached ShopListItems, which BuyCampaignItem updates in place.
        this.shopButtonHandler.SetShopItemList(MessageCacheData.ShopListItems);
        OpenMenu(HomeMenuController.MenuType.Shop);
    }

    // Update resource number in top column.
    public void UpdateResourceNum(){}

    // Called to close ShopMenu.
    public override void RequestMenuClose(HomeMenuController.ResponseParameter param) {
        // Closes at once and passes Ok along with the requested next menu.
        param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
    }

    // After scrollbar group laid off by side, reposition returnMenu panel.
    public override void CallbackBeforeBringIn() {
        this.shopButtonHandler.OnBringIn();
    }

    public override void CallbackBeforeDismiss() {
        this.shopButtonHandler.OnDismiss();
    }
        
    // Called when you buy item.
    public static void BuyItem(int shopItemId, RequestShopItemBuyResponseCallbackOk callback){
        // isBusy stays raised until the response arrives, and input is blocked for half a second.
        isBusy = true;
        InputBlocker.Instance.TimerLock(0.5f);
        NetworkManager.Controller.AddRequest(new MessageBuyShopItemRequest(shopItemId), (BaseMessage _response) =>
        {
            MessageBuyShopItemResponse response = _response as MessageBuyShopItemResponse;
            // The callback runs only on success, while isBusy is cleared on every response.
            if(response.Result == ResultCode.SUCCESS)
                callback();
            isBusy = false;
            
        });
        // Player parameter and resource requests are queued after the purchase and go out in the
        // same post.
        PlayerUpdater.AddParameterAndResources();
        NetworkManager.Controller.PostRequest();
    }

    // Called when you buy campagin pack.
    public static void BuyCampaignItem(int itemType, int shopItemId, int price, RequestShopItemBuyResponseCallbackOk callback, RequestShopItemBuyResponseTimeOut timeout){
        isBusy = true;
        InputBlocker.Instance.TimerLock(0.5f);
        NetworkManager.Controller.AddRequest(new MessageBuyCampaignShopItemRequest(itemType, shopItemId, price), (BaseMessage _response) => {
            MessageBuyCampaignShopItemResponse response = _response as MessageBuyCampaignShopItemResponse;
            if(response.Result == ResultCode.SUCCESS){
                (from res in MessageCacheData.ShopListItems.CampaignShopItems where(res.CampaignShopItemId == shopItemId && res.ItemType == itemType) select res).First().BoughtNum = response.BuyNum;
                callback();
            }else if(response.Result == ConstResultCode.BUY_CAMPAIGN_SHOP_ITEM_OVER){
                (from res in MessageCacheData.ShopListItems.CampaignShopItems where(res.CampaignShopItemId == shopItemId && res.ItemType == itemType) select res).First().BoughtNum = 999999;
                timeout();
            }else if(response.Result == ConstResultCode.BUY_CAMPAIGN_SHOP_ITEM_TIMEOUT){
                timeout();
            }
            isBusy = false;
        });
        PlayerUpdater.AddRequestAllStatus(); 
        NetworkManager.Controller.PostRequest();
    }

    // Make buttons list in category scroll list.
    public void SetCategoryList(MessageGetShopItemListResponse response){
        float scrollPosition = this.scrollList.ScrollPosition;
        // The scroll position is saved here and restored after rebuilding.
        this.scrollList.ClearList(true);

        // RainbowCoin purchase button.
        UIListItemContainer rainbowCoinContainer = Instantiate(scButton, Vector3.zero, Quaternion.identity) as UIListItemContainer;
        ItemCategoryButton rainbowCoin = rainbowCoinContainer.GetComponentInChildren<ItemCategoryButton>();
        rainbowCoin.Setup(this.shopButtonHandler, ItemCategoryButton.ShopCategory.RainbowCoin);
        this.scrollList.AddItem(rainbowCoinContainer);

        // Common buttons.
        List<ItemCategoryButton.ShopCategory> categories = new List<ItemCategoryButton.ShopCategory>()
        {
            ItemCategoryButton.ShopCategory.Stamina,
            ItemCategoryButton.ShopCategory.Guts,
            ItemCategoryButton.ShopCategory.Revival,
            ItemCategoryButton.ShopCategory.Expand,
        };

        // ApplifierBonus is appended last, and only when an offer is available at build time.
        if (ApplifierObserver.Instance.HasOfferAvailable())
        {
            categories.Add(ItemCategoryButton.ShopCategory.ApplifierBonus);
        }

        foreach (ItemCategoryButton.ShopCategory category in categories)
        {
            UIListItemContainer itemButtonContainer = Instantiate(itemButton, Vector3.zero, Quaternion.identity) as UIListItemContainer;
            ItemCategoryButton itemCategoryButton = itemButtonContainer.GetComponentInChildren<ItemCategoryButton>();
            itemCategoryButton.Setup(this.shopButtonHandler, category);
            this.scrollList.AddItem(itemButtonContainer);
        }

        this.scrollList.ScrollPosition = scrollPosition;
        this.scrollBar.Setup(this.scrollList, ScrollBar.scrollBarType.Menu);
    }
}
