/*
 * Drives the shop's two-panel flow: a category panel (itemSelect) and a detail panel (returnMenu)
 * whose scroll list is rebuilt for the chosen category. Each category handler records the resource
 * type, name key, held count and message key, fills the detail header through OnReturnMenuButton,
 * and then fills itemList with item, campaign pack or RainbowCoin buttons built from the responses
 * stored by SetShopItemList and SetScChargeList. The RainbowCoin path first asks NativeObserver
 * for product info and builds buttons only when that answer arrives, guarded by
 * NativeObserver.IsBusy and a 20-second timeout coroutine. MoveReturnPanel reverses the panel
 * transition and rebuilds the category list from MessageCacheData.
 */
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System.Linq;
using UnityEngine;

public class ShopButtonHandler : MonoBehaviour
{
    // The panel with return menu elements.
    public UIPanel returnMenu;

    // The panel with item selecting elements.
    public UIPanel itemSelect;

    // The title text of item to return in returnMenu.
    public SpriteText returnMenuTitle;

    // The num text of item to return in returnMenu.
    public SpriteText returnMenuNum;

    // Item scroll list object.
    public UIScrollList itemList;

    // Scroll bar object of item list.
    public ScrollBar itemScrollBar;

    // Item scroll button prefab.
    public UIListItemContainer itemButtonPrefab;

    // Special pack button prefab.
    public UIListItemContainer specialPackButtonPrefab;

    // RainbowCoin purchase button prefab.
    public UIListItemContainer rainbowCoinPrefab;

    // Message box in Main Panel.
    public SpriteText messageBox;

    // Response of shopItemList.
    MessageGetShopItemListResponse shopItemList;

    // Response of scChargeList.
    MessageGetScChargeListResponse scChargeList;

    // Resource type of returnMenu.
    int resType;

    // Item name key of returnMenu.
    string itemNameKey;

    // Item number of returnMenu.
    int itemNum;

    // Message box key.
    string messageBoxKey;

    // Only a property to access from other script.
    public List<MessageResourceInfo> ShopResources{
        // Reads through the stored response, so accessing this before SetShopItemList has run
        // throws, because shopItemList is still null.
        get{return this.shopItemList.Resources;}
    }

    // Only a property to access from other script.
    public List<MessageShopItemInfo> ShopItems{
        get{return this.shopItemList.ShopItems;}
    }

    // Only a property to access from other script.
    public List<MessageScChargeInfo> ScChargeInfos{
        get{return this.scChargeList.ScChargeInfos;}
    }

    // An instance of ShopButtonHandler class.
    static public ShopButtonHandler Instance;

    void Update(){
        // The list is repositioned on every frame in which returnMenu is transitioning, and is
        // left alone otherwise.
        if(this.returnMenu.IsTransitioning)
            this.itemList.RepositionItems();
    }

    // Sets seller which you will buy item from or you do charge SC.
    public void SetShopItemList(MessageGetShopItemListResponse shopItemList){
        // ShopResources, ShopItems, InitializeItemList and the category handlers all read this
        // response, so it must be set before any category button is used.
        this.shopItemList = shopItemList;
    }

    // Sets seller which you will buy SC from.
    public void SetScChargeList(MessageGetScChargeListResponse scChargeList){
        this.scChargeList = scChargeList;
    }

    /// <summary>
    /// Redraws the header with the saved type and keys and adds the purchased amount to the shown
    /// count, e.g. 3 held plus buyNum 5 shows 8. The item list itself is not rebuilt.
    /// </summary>
    public void BuyItem(int buyNum){
        OnReturnMenuButton(this.resType, this.itemNameKey, this.itemNum + buyNum, this.messageBoxKey);
    }

    public void BuySc(int buyScNum){
        // Clears ItemButton's busy flag and expires the News cache, then goes through
        // WithShopData. The item lists are refreshed only when both results succeed.
        ItemButton.IsBusy = false;
        MessageCacheData.SetExpired(MessageCacheData.Key.News);
        ShopManager.WithShopData(delegate(MessageGetShopItemListResponse shopItems, MessageGetScChargeListResponse scItems) {
            if (shopItems.Result == ResultCode.SUCCESS && scItems.Result == ResultCode.SUCCESS)
                ShopMenu.Instance.SetupItemLists(shopItems, scItems);
            // Runs whether or not the refresh succeeded, and hands MoveReturnPanel over as the
            // completion callback.
            UniRateObserver.Instance.InAppPurchaseCompleted(this.MoveReturnPanel);
        });
    }

    // Called when item to return is selected and returnPanel will open.
    void OnReturnMenuButton(int resType, string itemNameKey, int itemNum, string messageBoxKey){
        // These four fields are kept so that BuyItem can redraw the same header later with an
        // updated count.
        this.resType = resType;
        this.itemNameKey = itemNameKey;
        this.itemNum = itemNum;
        this.messageBoxKey = messageBoxKey;
        // Monster box counts use their own format string with the raw number, while every other
        // type goes through CommonUtils.FormatNumber.
        if(resType == ConstResourceType.MONSTER_BOX_EXPAND){
            this.returnMenuTitle.Text = StaticMessage.GetMessage(itemNameKey);
            this.returnMenuNum.Text = string.Format(StaticMessage.GetMessage("$_SHOP_NUM_MSG_MONSTER_BOX_2"), itemNum);
        }else{
            this.returnMenuTitle.Text = StaticMessage.GetMessage(itemNameKey);
            this.returnMenuNum.Text = string.Format(StaticMessage.GetMessage("$_SHOP_NUM_MSG"), CommonUtils.FormatNumber(itemNum));
        }
        this.messageBox.Text = StaticMessage.GetMessage(messageBoxKey);
        this.itemSelect.Dismiss();
        this.returnMenu.BringIn();
    }

    // Called to initialize item list. 
    void InitializeItemList(int resType){
        // The scroll position is captured before ClearList and restored at the end, so rebuilding
        // the list keeps the user's place.
        float scrollPosition = this.itemList.ScrollPosition;
        this.itemList.ClearList(true);
        if(resType == ConstResourceType.RAINBOW_COIN){
            int index = 0;
            foreach(MessageScChargeInfo scChargeInfo in this.scChargeList.ScChargeInfos){
                // Charges for which Binding returns a null or empty price get no button.
                if(!string.IsNullOrEmpty(Binding.Instance.GetProductInfoPrice(scChargeInfo.ProductId))){
                    int buttonNum;
                   
                    // For on-sale RainbowCoin button.
                    if(scChargeInfo.ExpiresIn > 0)
                       buttonNum = 1;
                    else
                       buttonNum = index++;   
 
                    // For normal RainbowCoin button.
                    UIListItemContainer rainbowCoinContainer = Instantiate(this.rainbowCoinPrefab, Vector3.zero, Quaternion.identity) as UIListItemContainer;
                    rainbowCoinContainer.GetComponentInChildren<RainbowCoinButton>().SetupRainbowCoin(scChargeInfo, this, buttonNum);
                    this.itemList.AddItem(rainbowCoinContainer);
                }
            }
        }else{
            // For item button.
            foreach(MessageShopItemInfo shopItemInfo in this.shopItemList.ShopItems){
                // Filters on the resource type of the first present item, so every shop item must
                // have at least one entry in PresentGroupInfo.Items or the indexing throws.
                if(shopItemInfo.PresentGroupInfo.Items[0].ResType != resType)
                    continue;
                UIListItemContainer itemButtonContainer = Instantiate(this.itemButtonPrefab, Vector3.zero, Quaternion.identity) as UIListItemContainer;
                ItemButton itemButton = itemButtonContainer.GetComponentInChildren<ItemButton>();
                itemButton.Setup(shopItemInfo, this.shopItemList, this);
                this.itemList.AddItem(itemButtonContainer);
            }
        }
        this.itemList.ScrollPosition = scrollPosition;
        // The scroll bar is set up again after every rebuild because the list length may have
        // changed.
        this.itemScrollBar.Setup(this.itemList, ScrollBar.scrollBarType.Menu);
    }

    // Called when RainbowCoin button is selected.
    void OnRainbowCoinButton(){
        SeHandler.Instance.Play((int)SeID.Decide);
        int resType = ConstResourceType.RAINBOW_COIN;
        int itemNum = 0;
        PlayerParameter playerParameter = PlayerDataUtility.PlayerParameter;
        if(playerParameter != null)
            itemNum = playerParameter.RainbowCoin;
        OnReturnMenuButton(resType, "$_RAINBOW_COINS", itemNum, "$_SHOP_MSG_RAINBOW_COIN");

        // Get product ids from scChargeList then call RequestProductsInfo
        // to make IAP assets as much as these ids.
        List<string> productIds = new List<string>(from scChargeInfo in this.scChargeList.ScChargeInfos select scChargeInfo.ProductId);
        // The list stays empty while the product request is pending, and buttons appear only on
        // ProductsRequestCompleted.
        this.itemList.ClearList(true);
        NativeObserver.Instance.RequestProductsInfo(productIds, delegate(NativeObserver.IAPResult result) {
            if(!NativeObserver.IsBusy)
                return; // Maybe received after timeout because RequestProductsInfo is already returned something before timeout.
            // Stops the coroutine by the same string name it was started with, as Unity requires
            // for string-started coroutines. Clearing IsBusy turns any later timeout check into a
            // no-op.
            StopCoroutine("WatchProdRequestTimeout");
            NativeObserver.IsBusy = false;
            switch(result){
            case NativeObserver.IAPResult.ProductsRequestCompleted:
                this.InitializeItemList(resType);
                break;

            // Purchase results arriving here are ignored, and only product info completion
            // rebuilds the list.
            case NativeObserver.IAPResult.PaymentTransactionPurchased:
                break;

            case NativeObserver.IAPResult.PaymentTransactionFailed:
                break;
            }
        });
        // Both the callback and WatchProdRequestTimeout test this flag, so whichever runs first
        // clears it and the other does nothing.
        NativeObserver.IsBusy = true;
        StartCoroutine("WatchProdRequestTimeout", 20f);
    }

    IEnumerator WatchProdRequestTimeout(float seconds){
        yield return (new WaitForSeconds(seconds));
        // If no product answer cleared IsBusy within the wait, a connection error is shown whose
        // confirmation returns to the Home menu.
        if(NativeObserver.IsBusy){
            NativeObserver.IsBusy = false;

            ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_SYSTEM_ERROR_CONNECTION"), delegate() {
                HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Home);
            }));
        }
    }

    // Called when campaign pack button is selected.
    void OnCampainPackButton(){
        resType = -1; // Invalid resource type to forbid OnReturnPanelButton.
        itemNameKey = "$_CAMPAIGN_PACK";
        messageBoxKey = "$_SHOP_MSG_CAMPAIGN";
        // Unlike OnReturnMenuButton, this leaves itemNum unchanged, and the header count is set
        // below from the on-sale state.
        returnMenuTitle.Text = StaticMessage.GetMessage(itemNameKey);
        messageBox.Text = StaticMessage.GetMessage(messageBoxKey);
        itemSelect.Dismiss();
        float scrollPosition = itemList.ScrollPosition;
        itemList.ClearList(true);
        bool hasOnSale = false;
        foreach(MessageCampaignShopItemInfo campaignPackInfo in MessageCacheData.ShopListItems.CampaignShopItems){
            // Packs whose BoughtNum has reached Num are skipped, e.g. Num 3 with BoughtNum 3 gives
            // no button. BuyCampaignItem writes 999999 on a sold-out answer, which hits this
            // filter.
            if(campaignPackInfo.Num <= campaignPackInfo.BoughtNum)
                continue;
            UIListItemContainer specialPackButtonContainer = Instantiate(specialPackButtonPrefab, Vector3.zero, Quaternion.identity) as UIListItemContainer;
            SpecialPackButton specialPackButton = specialPackButtonContainer.GetComponentInChildren<SpecialPackButton>();
            // Becomes true once any listed pack has DiscountNum above BoughtNum, e.g. DiscountNum
            // 2 with BoughtNum 1.
            if(campaignPackInfo.DiscountNum > campaignPackInfo.BoughtNum && !hasOnSale)
                hasOnSale = true;
            specialPackButton.Setup(campaignPackInfo, this.shopItemList);
            itemList.AddItem(specialPackButtonContainer);
        }
        if(hasOnSale)
            returnMenuNum.Text = StaticMessage.GetMessage("$_SHOP_CAMPAIGN_MSG");
        else
            returnMenuNum.Text = string.Empty;
        itemList.ScrollPosition = scrollPosition;
        // When no pack remains, this returns to the category panel instead of showing an empty
        // list.
        if(itemList.Count == 0)
            MoveReturnPanel();
        else
            returnMenu.BringIn();
    }

    // Called when stamina medicine button is selected.
    void OnStaminaButton(){
        int resType = ConstResourceType.STAMINA_MEDICINE;
        // First() throws when Resources holds no entry of this type, so the response must include
        // every medicine type; the guts and revival handlers below rely on the same thing.
        int itemNum = (from res in this.shopItemList.Resources where res.ResType == resType select res).First().Num;
        OnReturnMenuButton(resType, "$_STAMINA_MEDICINE", itemNum, "$_SHOP_MSG_STAMINA_MEDICINE");
        // The header is set first, and then the list is built for the same type.
        InitializeItemList(resType);
    }

    // Called when guts medicine button is selected.
    void OnGutsButton(){
        int resType = ConstResourceType.GUTS_MEDICINE;
        int itemNum = (from res in this.shopItemList.Resources where res.ResType == resType select res).First().Num;
        OnReturnMenuButton(resType, "$_GUTS_MEDICINE", itemNum, "$_SHOP_MSG_GUTS_MEDICINE");
        InitializeItemList(resType);
    }

    void OnRevivalButton(){
        int resType = ConstResourceType.REVIVAL_MEDICINE;
        int itemNum = (from res in this.shopItemList.Resources where res.ResType == resType select res).First().Num;
        OnReturnMenuButton(resType, "$_REVIVAL_MEDICINE", itemNum, "$_SHOP_MSG_REVIVAL_MEDICINE");
        InitializeItemList(resType);
    }

    void OnMonsterBoxButton(){
        // ShopMenu.BuyItem keeps isBusy raised while a purchase request is pending, and taps are
        // ignored during that time.
        if(ShopMenu.isBusy)
            return;
        SeHandler.Instance.Play((int)SeID.Decide);
        int resType = ConstResourceType.MONSTER_BOX_EXPAND;
        // This query checks Items.Count before indexing, but First() still throws if there is no
        // monster box item.
        MessageShopItemInfo itemInfo = (from info in shopItemList.ShopItems where (info.PresentGroupInfo.Items.Count > 0 && info.PresentGroupInfo.Items[0].ResType == resType) select info).First();
        MessageResourceInfo resInfo = itemInfo.PresentGroupInfo.Items[0];
        // Held RainbowCoin is compared with the price before any confirmation, and a shortfall
        // routes to LackOfRainbowCoin.
        if(PlayerDataUtility.PlayerParameter.RainbowCoin < itemInfo.Price){
            LackOfRainbowCoin();
            return;
        }
        int monsterBoxNum = this.shopItemList.MonsterBoxNum;
        // For example, MonsterBoxNum 100 with resInfo.Num 5 asks to go from 100 to 105.
        string message = string.Format(StaticMessage.GetMessage("$_SHOP_BUY_MSG_MONSTER_BOX"), monsterBoxNum, monsterBoxNum + resInfo.Num, CommonUtils.FormatPrice(itemInfo.Price, "$_RAINBOW_COIN"));
        ModalDialog.ResponseParameter responseParameter = new ModalDialog.ResponseParameter(message, delegate() {
            ShopMenu.BuyItem(itemInfo.ShopItemId, delegate() {
                ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_SHOP_BUY_RESULT_MSG_MONSTER_BOX")));
                // MonsterBoxNum is raised locally after a successful purchase, so the next
                // confirmation shows the new count without a refetch.
                this.shopItemList.MonsterBoxNum += resInfo.Num;
                ShopMenu.Instance.UpdateResourceNum();
                AnalyticsManager.ConsumablePurchaseCompleted(resInfo.ResType, resInfo.Num, itemInfo.Price);
            });
        }, null);
        ModalDialog.Small.Open(responseParameter);
    }

    void OnApplifierBonusButton(){
        if(ShopMenu.isBusy)
            return;
        // When ShowOfferWithReward returns false, an unavailable dialog is shown instead.
        if(!ApplifierObserver.Instance.ShowOfferWithReward())
            ModalDialog.Small.Open(new ModalDialog.ResponseParameter(string.Format(StaticMessage.GetMessage("$_APPLIFIER_UNAVAILABLE"))));
    }

    void OnReturnButton(){
        SeHandler.Instance.Play((int)SeID.Decide);
        MoveReturnPanel();
    }

    /// <summary>
    /// Reached from the return button, from BuySc and from an empty campaign list. It rebuilds the
    /// categories from MessageCacheData.ShopListItems rather than from the handler's stored
    /// response.
    /// </summary>
    public void MoveReturnPanel(){
        ShopMenu.Instance.SetCategoryList(MessageCacheData.ShopListItems);
        this.messageBox.Text = StaticMessage.GetMessage("$_SHOP_WELCOME");
        this.itemSelect.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
        this.returnMenu.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
    }

    // Called when this panel needed to initialize.
    public void OnBringIn(){
        // Re-enables the returnMenu buttons hidden by OnDismiss and puts itemSelect at the origin.
        // It then parks returnMenu 800 units to the right and restores its scale.
        this.returnMenu.gameObject.BroadcastMessage("Hide", false);
        this.itemSelect.gameObject.transform.localPosition = Vector3.zero;
        this.returnMenu.gameObject.transform.localPosition = new Vector3(800, 0, 0);
        this.returnMenu.transform.localScale = Vector3.one;
        this.messageBox.Text = StaticMessage.GetMessage("$_SHOP_WELCOME");
    }

    // For UIPanel.
    public void OnDismiss(){
        // UIButtons must be deactivated to stop their sound callback.
        this.returnMenu.gameObject.BroadcastMessage("Hide", true);
        // A zero scale hides returnMenu until OnBringIn sets it back to one.
        this.returnMenu.transform.localScale = Vector3.zero;
    }

    // Called when you want to buy item but it lacks RainbowCoin.
    public void LackOfRainbowCoin(){
        // The key string is passed as given, and confirming starts RainbowCoinList.
        ModalDialog.Small.Open(new ModalDialog.ResponseParameter("$_GACHA_LACK_RAINBOW_COIN", delegate() {
            StartCoroutine(RainbowCoinList());
        }, null));
    }

    // If buy rainbow coin from item shop.
    public void LackOfRainbowCoinWithItemDesc(string item_desc){
        // Prefixes the item description to the localized shortage message.
        string message = item_desc + StaticMessage.GetMessage("$_GACHA_LACK_RAINBOW_COIN");
        ModalDialog.Small.Open(new ModalDialog.ResponseParameter(message, delegate() {
            StartCoroutine(RainbowCoinList());
        }, null));
    }
        
    // Called to open RainbowCoinList following LackOfRainbowCoin.
    IEnumerator RainbowCoinList(){
        OnRainbowCoinButton();
        // Unity waits one frame on a plain yielded value, so the list emptied by
        // OnRainbowCoinButton is repositioned on the next frame.
        yield return (true);
        this.itemList.RepositionItems();
    }

    void Awake(){
        // Each Awake overwrites Instance, so the most recent one wins.
        Instance = this;
    }
}
