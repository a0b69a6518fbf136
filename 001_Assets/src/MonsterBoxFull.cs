/*
 * Dialog shown when the monster box is full, offering to expand the box in the shop, fuse monsters
 * or sell them. Each button closes the dialog and requests the matching home menu. Open fetches
 * shop data first, and OpenWithPricing builds the dialog only when the response is successful.
 */
using System.Linq;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using SpriteText = Dorbetor.PELRILIO.DragonFever.Client.SpriteText;
using UnityEngine;

/// <summary>
/// モンスターボックスオーバーローダーイベント.
/// </summary>
public class MonsterBoxFull
  : BetterDialog
{
    public SpriteText price;
    public SpriteText quantity;

    void OnExpandButton()
    {
        // ショップ画面へ
        Close();
        HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Shop);
    }

    void OnFuseButton()
    {
        // モンスター合成へ
        Close();
        HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MonsterSynthesis);
    }

    void OnSellButton()
    {
        // モンスター売却へ
        Close();
        HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MonsterSellout);
    }

    public static void Open()
    {
        ShopManager.WithShopData(OpenWithPricing);
    }

    private static void OpenWithPricing(
        MessageGetShopItemListResponse shopResponse,
        MessageGetScChargeListResponse scResponse)
    {
        if (shopResponse.Result != ResultCode.SUCCESS)
            return;
        GameObject o = Instantiate(ModalDialogHolder.Instance.monsterBoxFullPrefab) as GameObject;
        var self = o.GetComponentInChildren<MonsterBoxFull>();

        // Expects at least one shop item whose first present is a box expansion, since First
        // throws otherwise; for example, Num 5 shows "+5" beside that item's price.
        var item
            = shopResponse.ShopItems
                          .Where(info => info.PresentGroupInfo.Items.Count > 0 && info.PresentGroupInfo.Items[0].ResType == ConstResourceType.MONSTER_BOX_EXPAND)
                          .First();
        var boxes = item.PresentGroupInfo.Items[0];

        self.quantity.Text = string.Format("+{0}", boxes.Num);
        self.price.Text = CommonUtils.FormatNumber(item.Price);
    }
}
