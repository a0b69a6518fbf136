/*
 * Builds one category entry of the shop's return panel and forwards its taps. Setup records the
 * handler and the category. It then fills in the name, the count text and the icon from the
 * handler's cached resources, shop items or coin offers. OnButton plays a sound and calls the
 * category's method on the handler's game object through Unity's SendMessage. The handler
 * therefore needs a method with exactly that name.
 */
using System.Linq;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System.Collections.Generic;

/// <summary>
/// Handles the item buttons in the ReturnPanel
/// </summary>
public class ItemCategoryButton : MonoBehaviour
{
    /// <summary>
    /// Each value selects one branch in Setup and one message in OnButton, so a new value needs a
    /// case in both.
    /// </summary>
    public enum ShopCategory
    {
        RainbowCoin,
        Stamina,
        Guts,
        Revival,
        Expand,
        SpecialPack,
        ApplifierBonus,
    };

    public SpriteText ItemName;
    public SpriteText Num;
    public SimSprite Icon;

    private ShopButtonHandler shopButtonHandler;
    private ShopCategory category;
    /// <summary>
    /// Optional marker for bonus offers; it is touched only when assigned.
    /// </summary>
    public SimSprite bonus;

    private void Start()
    {
    }

    public void Setup(ShopButtonHandler handler, ShopCategory category)
    {
        shopButtonHandler = handler;
        this.category = category;

        // Medicine counts are read from this list; First() throws when a type is missing, so the
        // list must hold each medicine type shown.
        List<MessageResourceInfo> shopResources = handler.ShopResources;
        switch (category)
        {
        case ShopCategory.Guts:
            ItemName.Text = StaticMessage.GetMessage("$_GUTS_MEDICINE");
            Num.Text = string.Format(StaticMessage.GetMessage("$_SHOP_NUM_MSG"),
                shopResources.Where(res => res.ResType == ConstResourceType.GUTS_MEDICINE).First().Num);
            Icon.SetState(1);
            break;

        case ShopCategory.SpecialPack:
            this.ItemName.Text = StaticMessage.GetMessage("$_CAMPAIGN_PACK");
            // Packs set no count and no icon state, so the icon keeps whatever state it already
            // had.
            this.Num.Text = string.Empty;
            break;

        case ShopCategory.RainbowCoin:
            ItemName.Text = StaticMessage.GetMessage("$_RAINBOW_COINS");
            Num.Text = string.Empty;
            if (bonus != null)
            {
                var hasBonus = false;
                // The marker shows when at least one coin offer carries a present with a positive
                // group id; the loop stops at the first such offer.
                foreach (var scChargeInfo in shopButtonHandler.ScChargeInfos ) {
                    if ( scChargeInfo.Present != null && scChargeInfo.Present.PresentGroupId > 0) {
                        hasBonus = true;
                        break;
                    }
                }
                bonus.gameObject.SetActive(hasBonus);
            }
            break;

        case ShopCategory.Stamina:
            ItemName.Text = StaticMessage.GetMessage("$_STAMINA_MEDICINE");
            Num.Text = string.Format(StaticMessage.GetMessage("$_SHOP_NUM_MSG"),
                shopResources.Where(res => res.ResType == ConstResourceType.STAMINA_MEDICINE).First().Num);
            Icon.SetState(0);
            break;

        case ShopCategory.Revival:
            ItemName.Text = StaticMessage.GetMessage("$_REVIVAL_MEDICINE");
            Num.Text = string.Format(StaticMessage.GetMessage("$_SHOP_NUM_MSG"),
                shopResources.Where(res => res.ResType == ConstResourceType.REVIVAL_MEDICINE).First().Num);
            Icon.SetState(2);
            break;

        case ShopCategory.Expand:
            // Picks the first shop item whose first present is a box expansion; the Count check
            // avoids indexing an empty list, and First() throws if no such item exists.
            var expandItemInfo = handler.ShopItems
                .Where(info => info.PresentGroupInfo.Items.Count > 0 && info.PresentGroupInfo.Items[0].ResType == ConstResourceType.MONSTER_BOX_EXPAND).First();
            var expandResInfo = expandItemInfo.PresentGroupInfo.Items[0];
            // The name shows the expansion amount, and the count slot shows the price instead of a
            // count.
            ItemName.Text = string.Format(StaticMessage.GetMessage("$_MONSTER_BOX"), expandResInfo.Num);
            Num.Text = CommonUtils.FormatPrice(expandItemInfo.Price, "$_RAINBOW_COIN");
            Icon.SetState(3);
            break;

        case ShopCategory.ApplifierBonus:
            ItemName.Text = StaticMessage.GetMessage("$_APPLIFIER_SHOP_ITEMNAME");
            Num.Text = StaticMessage.GetMessage("$_APPLIFIER_SHOP_NUMTEXT");
            Icon.SetState(4);
            break;
        }
    }

    private void OnButton()
    {
        SeHandler.Instance.Play(14);

        // Each category calls a differently named method; the names are plain strings, so the
        // compiler does not catch a renamed receiver, and the mismatch only shows when the game
        // runs.
        switch (category)
        {
            case ShopCategory.Guts:
                shopButtonHandler.SendMessage("OnGutsButton");
                break;
            case ShopCategory.SpecialPack:
                // This spelling must match the receiver's method name exactly.
                this.shopButtonHandler.SendMessage("OnCampainPackButton");
                break;
            case ShopCategory.RainbowCoin:
                shopButtonHandler.SendMessage("OnRainbowCoinButton");
                break;
            case ShopCategory.Stamina:
                shopButtonHandler.SendMessage("OnStaminaButton");
                break;
            case ShopCategory.Revival:
                shopButtonHandler.SendMessage("OnRevivalButton");
                break;
            case ShopCategory.Expand:
                shopButtonHandler.SendMessage("OnMonsterBoxButton");
                break;
            case ShopCategory.ApplifierBonus:
                shopButtonHandler.SendMessage("OnApplifierBonusButton");
                break;
        }
    }
}
