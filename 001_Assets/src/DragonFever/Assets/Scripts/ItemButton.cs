/*
 * Shows one shop item bought with rainbow coins and runs its purchase flow. Setup stores the item,
 * its first present entry and the shop list, then fills in the price, the count and the icon. A
 * click passes the busy checks, plays a sound and goes to HandleOnClick. HandleOnClick checks the
 * coin balance and asks for confirmation. After ShopMenu.BuyItem succeeds, it raises the cached
 * counts in the shop list and tells the handler. Subclasses can replace HandleOnClick and still
 * keep the busy check in OnClick.
 */
using System.Linq;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

/// <summary>
/// Handles the buttons for purchasing shop items
/// </summary>
public class ItemButton : MonoBehaviour
{
    public SpriteText priceLabel;
    public SpriteText itemNumLabel;
    public SimSprite icon;

    /// <summary>
    /// Item shown by this button; its price is checked against the player's coins, and its
    /// ShopItemId is sent on purchase.
    /// </summary>
    private MessageShopItemInfo itemInfo;
    /// <summary>
    /// First entry of the item's present group; its type picks the icon and the purchase branch,
    /// and its Num is the amount added on success.
    /// </summary>
    private MessageResourceInfo resInfo;
    /// <summary>
    /// Same list object the caller passed in; purchases raise its counts in place, so later dialogs
    /// start from the new totals.
    /// </summary>
    private MessageGetShopItemListResponse shopItemList;
    protected ShopButtonHandler shopButtonHandler;

    /// <summary>
    /// Static, so one flag covers every item button, subclasses included; while it is true, clicks
    /// are ignored.
    /// </summary>
    public static bool IsBusy { get; set; }

    public void Setup(MessageShopItemInfo itemInfo, MessageGetShopItemListResponse shopItemList, ShopButtonHandler handler)
    {
        this.itemInfo = itemInfo;
        // Requires at least one present item; an empty Items list makes this index throw.
        resInfo = itemInfo.PresentGroupInfo.Items[0];
        this.shopItemList = shopItemList;
        shopButtonHandler = handler;

        SetPrice(CommonUtils.FormatPrice(itemInfo.Price, "$_RAINBOW_COIN"));
        itemNumLabel.Text = CommonUtils.FormatNumber(resInfo.Num);
        var iconState = 0;
        // Maps the resource type to an icon state; types not listed keep state 0, and type 304
        // also replaces the count label with a formatted message.
        switch (resInfo.ResType)
        {
            case 100:
                iconState = 0;
                break;
            case 201:
                iconState = 1;
                break;
            case 202:
                iconState = 2;
                break;
            case 200:
                iconState = 3;
                break;
            case 304:
                iconState = 4;
                itemNumLabel.Text = string.Format(StaticMessage.GetMessage("$_ITEM_NUM_MONSTER_BOX"), resInfo.Num);
                break;
        }
        SetIconState(iconState);
    }

    private void OnClick()
    {
        // Either the menu-wide flag or the static button flag blocks the click, so a second tap
        // during a purchase does nothing.
        if (ShopMenu.isBusy || IsBusy)
            return;

        SeHandler.Instance.Play(14);

        HandleOnClick();
    }

    protected virtual void HandleOnClick()
    {
        // The coin check runs before any dialog; with too few coins the handler is told and
        // nothing is bought.
        if (PlayerDataUtility.PlayerParameter.RainbowCoin < itemInfo.Price)
        {
            shopButtonHandler.LackOfRainbowCoin();
            return;
        }

        if (resInfo.ResType == ConstResourceType.MONSTER_BOX_EXPAND)
        {
            // The confirmation shows the current box size and the size after purchase; for
            // example, 100 with Num 5 shows 100 and 105.
            var num = shopItemList.MonsterBoxNum;
            var text = string.Format(
                StaticMessage.GetMessage("$_SHOP_BUY_MSG_MONSTER_BOX")
                , num, num + resInfo.Num
                , CommonUtils.FormatPrice(itemInfo.Price, "$_RAINBOW_COIN"));
            var response = new ModalDialog.ResponseParameter(text, delegate
            {
                ShopMenu.BuyItem(itemInfo.ShopItemId, delegate
                {
                    ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_SHOP_BUY_RESULT_MSG_MONSTER_BOX")));
                    // The cached size is raised locally, so the next confirmation starts from the
                    // new size.
                    shopItemList.MonsterBoxNum += resInfo.Num;
                    shopButtonHandler.BuyItem(resInfo.Num);
                    ShopMenu.Instance.UpdateResourceNum();
                });
            }, null);
            ModalDialog.Small.Open(response);
            return;
        }

        string name;
        // Without a display name no confirmation text can be built, so the purchase stops after
        // logging.
        if (!CommonUtils.TryGetPresentViewName(itemInfo.PresentGroupInfo, out name))
        {
            Debug.LogError("ERROR.");
            return;
        }

        var text2 = string.Format(StaticMessage.GetMessage("$_SHOP_BUY_MSG"), name, CommonUtils.FormatPrice(itemInfo.Price, "$_RAINBOW_COIN"));
        var response2 = new ModalDialog.ResponseParameter(text2, delegate
        {
            ShopMenu.BuyItem(itemInfo.ShopItemId, delegate
            {
                ModalDialog.Small.Open(new ModalDialog.ResponseParameter(string.Format(StaticMessage.GetMessage("$_SHOP_BUY_RESULT_MSG"), name)));
                // First() throws if the list holds no resource of this type; otherwise the
                // matching count is raised by the bought amount.
                shopItemList.Resources.Where(res => res.ResType == resInfo.ResType).First().Num += resInfo.Num;
                shopButtonHandler.BuyItem(resInfo.Num);
                ShopMenu.Instance.UpdateResourceNum();
                AnalyticsManager.ConsumablePurchaseCompleted(resInfo.ResType, resInfo.Num, itemInfo.Price);
            });
        }, null);
        ModalDialog.Small.Open(response2);
    }

    protected void SetIconState(int state)
    {
        // Only the upper bound is clamped: a state past the last index uses the last one, so 7
        // with 5 states becomes 4.
        var count = icon.states.Length - 1;
        if (state > count)
        {
            state = count;
        }
        icon.defaultState = state;
        icon.SetState(state);
    }

    protected void SetPrice(string amount)
    {
        // An empty price hides the label entirely instead of showing blank text.
        if (string.IsNullOrEmpty(amount))
        {
            priceLabel.gameObject.SetActive(false);
            return;
        }

        priceLabel.gameObject.SetActive(true);
        priceLabel.Text = amount;
    }
}
