/*
 * One exchange button for a stamina or guts recovery item. Setup stores the menu and item and
 * shows the name, coin cost and icon. A press plays a sound and asks the menu to buy the item.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

/// <summary>
/// スタミナ/ガッツ回復プレゼント交換ボタン
/// </summary>
public class GiftItemButton : MonoBehaviour
{
    public SpriteText itemName;
    public SpriteText coinNum;
    public SimSprite icon;

    private GiftMenu giftMenu;
    private MessageGiftCoinItemInfo itemInfo;

    public void Setup(GiftMenu giftMenu, MessageGiftCoinItemInfo itemInfo)
    {
        this.giftMenu = giftMenu;
        this.itemInfo = itemInfo;

        itemName.Text = itemInfo.Name;
        coinNum.Text = string.Format(StaticMessage.GetMessage("$_GIFT_COIN_NUM"), itemInfo.CoinNum);

        string iconName;
        // GUTS_KIT and GUTS_MEDICINE show the "guts" icon; any other resource type falls back to
        // "stamina".
        switch (itemInfo.ResourceType)
        {
            case ConstResourceType.GUTS_KIT:
            case ConstResourceType.GUTS_MEDICINE:
                iconName = "guts";
                break;
            default:
                iconName = "stamina";
                break;
        }
        icon.SetStateByName(iconName);
    }

    /// <summary>
    /// ボタン押下時の処理
    /// </summary>
    private void OnItemButton()
    {
        // Relies on Setup having stored giftMenu and itemInfo.
        SeHandler.Instance.Play(14);
        giftMenu.BuyItem(itemInfo);
    }
}
