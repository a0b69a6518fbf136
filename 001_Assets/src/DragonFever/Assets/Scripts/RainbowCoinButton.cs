/*
 * Turns an item button into a real-money offer for rainbow coins, with an optional bonus present,
 * a badge and an expiry countdown. SetupRainbowCoin fills the labels from the store's product info
 * and from the offer. Update then refreshes the countdown and alternates the bonus sprite. A tap,
 * or a confirmed bonus dialog, runs HandleStartPurchase, which sets the static busy flag and
 * disables the bottom shortcuts. It then refuses an expired offer, asks the native store to buy
 * the product, or reports that payments are unavailable. The cancel, error and dialog callbacks
 * clear the busy flag again.
 */
using System;
using System.Text;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

/// <summary>
/// Handles the buttons for purchasing rainbow coins
/// </summary>
public class RainbowCoinButton : ItemButton
{
    /// <summary>
    /// Setup indexes that get a badge when the offer has no bonus: index 3 shows badge state 0, and
    /// index 7 shows state 1.
    /// </summary>
    private const int MOST_POPULAR_INDEX = 3;
    private const int BEST_VALUE_INDEX = 7;
    /// <summary>
    /// Seconds that each bonus sprite state stays before it switches.
    /// </summary>
    private const float BONUS_SWITCH_INTERVAL = 2.0f;

    public SpriteText[] name;
    public SpriteText description;
    public SpriteText buyLabel;
    public GameObject bonus;
    public SimSprite bonusSprite;

    public SimSprite badge;

    public SpriteText expirationDateText;
    public GameObject expirationDate;

    /// <summary>
    /// Current bonus sprite state, 0 or 1, together with the time left until it flips.
    /// </summary>
    private int bonusSwitchState = 0;
    private float bonusSwitchTime = 0.5f;

    private MessageScChargeInfo scChargeInfo;
    private int itemIndex;
    /// <summary>
    /// End of the offer in local time; it stays at zero ticks for offers without expiry, and the
    /// countdown skips those.
    /// </summary>
    private DateTime expirationDateTime;
    /// <summary>
    /// Set by the countdown once the remaining time reaches zero; it stops further countdown
    /// updates and makes a purchase attempt show the expired dialog.
    /// </summary>
    private Boolean expired;

    private void Update()
    {
        // The countdown runs each frame only for limited offers that have not yet ended.
        if (scChargeInfo != null && scChargeInfo.ExpiresIn > 0 && !expired)
        {
            UpdateExpirationDateTimeText();
        }

        if (HasBonus())
        {
            bonusSwitchTime -= Time.deltaTime;
            if (bonusSwitchTime <= 0.0f)
            {
                // Flipping between 0 and 1 also restarts the timer, so the states alternate every
                // 2 seconds: 0, then 1, then 0 again.
                SetBonusIconState(1 - bonusSwitchState);
            }
        }
    }

    /// <summary>
    ///購入キャンセル時のメソッド
    /// </summary>
    protected void HandleBillingCancel()
    {
        // レインボーコインの購入処理をキャンセルあるいは異常終了
        ItemButton.IsBusy = false;  // 購入処理終了、ボタンを押下可能状態にする
        HomeMenuObserver.ShortcutEnable(); // 画面下部のボタンを押下可能状態にする
    }

    /// <summary>
    /// 購入エラー時のメソッド
    /// </summary>
    protected void HandleBillingError()
    {
        ModalDialog.Small.Open(
            new ModalDialog.ResponseParameter(
                StaticMessage.GetMessage("$_BILLING_ERROR_ANDROID")));
        // The error path goes through the cancel path, so the busy flag and the shortcuts are
        // reset the same way.
        HandleBillingCancel();
    }

    private void HandleStartPurchase()
    {
        ItemButton.IsBusy = true;  // 購入処理開始、ボタンを押下不可能状態にする
        HomeMenuObserver.ShortcutDisable(); // 画面下部のボタンを押下不可能状態にする

        // An offer that ended while the screen was open is refused; closing the dialog marks the
        // cached offer data as expired and moves back to the return panel.
        if (scChargeInfo.ExpiresIn > 0 && expired)
        {
            ModalDialog.Small.Open(
                new ModalDialog.ResponseParameter(
                    StaticMessage.GetMessage("$_SHOP_BUY_COIN_BUNDLE_EXPIRED"),
                    delegate
                    {
                        ItemButton.IsBusy = false;
                        MessageCacheData.SetExpired(MessageCacheData.Key.ScCharge);
                        this.shopButtonHandler.MoveReturnPanel();
                    }));
            return;
        }
        // The store reports its result through callbacks: success goes to
        // ShopButtonHandler.Instance.BuySc, and error and cancel go to the methods above.
        if (Binding.Instance.CanMakePayments())
        {
            NativeObserver.Instance.BuyProduct(this.scChargeInfo.ProductId,
                new NativeObserver.PurchaseSuccessCallback(ShopButtonHandler.Instance.BuySc),
                new Action(this.HandleBillingError),
                new Action(this.HandleBillingCancel)
                );
        }
        else
        {
            ModalDialog.Small.Open(
                new ModalDialog.ResponseParameter(
                    StaticMessage.GetMessage("$_SHOP_BUY_COIN_FAILURE"),
                    delegate
                    {
                        // The failure is reported to analytics only when the dialog is closed.
                        AnalyticsManager.InAppPurchase(null, scChargeInfo.ProductId, AnalyticsManager.Status.ERROR);
                        ItemButton.IsBusy = false;
                        this.shopButtonHandler.MoveReturnPanel();
                    }));
        }
    }

    public void SetupRainbowCoin(MessageScChargeInfo scChargeInfo, ShopButtonHandler handler, int index)
    {
        this.scChargeInfo = scChargeInfo;
        this.shopButtonHandler = handler;
        itemIndex = index;

        // Title, description and price come from the store's product info; an empty title falls
        // back to the coin amount, and an empty price hides the price label.
        SetName(Binding.Instance.GetProductInfoTitle(scChargeInfo.ProductId));
        SetDescription(Binding.Instance.GetProductInfoDescription(scChargeInfo.ProductId));
        buyLabel.Text = string.Format(StaticMessage.GetMessage("$_SHOP_BUY_COINS"), CommonUtils.FormatNumber(scChargeInfo.ScNum));

        // The bonus sprite starts at state 0 with a full interval, which replaces the initial 0.5
        // second timer.
        var hasBonus = HasBonus();
        if (hasBonus)
        {
            SetBonusIconState(0);
        }
        bonus.SetActive(hasBonus);

        SetPrice(Binding.Instance.GetProductInfoPrice(scChargeInfo.ProductId));

        if (scChargeInfo.ExpiresIn > 0)
        {
            expirationDate.gameObject.SetActive(true);
            // The remaining time becomes a fixed end time, so the countdown can be recomputed each
            // frame.
            expirationDateTime = DateTimeUtility.LocalTimeAtEnd(scChargeInfo.ExpiresIn);
            UpdateExpirationDateTimeText();
        }
        else
        {
            expirationDate.gameObject.SetActive(false);
        }

        // The icon follows the offer index and is clamped to the last icon state.
        SetIconState(index);
        SetBadge();
    }

    private void SetBonusIconState(int state)
    {
        bonusSwitchState = state;
        bonusSwitchTime = BONUS_SWITCH_INTERVAL;
        bonusSprite.SetState(bonusSwitchState);
    }

    private void UpdateExpirationDateTimeText()
    {
        // Zero ticks means no end time was set, so nothing is shown or updated.
        if (expirationDateTime.Ticks > 0L)
        {
            var remainedTimespan = DateTimeUtility.TimeSpanFromStartToEnd(expirationDateTime);
            expirationDateText.Text = DateTimeUtility.ToDateTimeString(remainedTimespan);
            // A remaining time of zero or less marks the offer as ended, which stops Update from
            // calling this again.
            expired = remainedTimespan.Ticks <= 0L;
        }
    }

    /// <summary>
    /// 購入時に呼ばれるメソッド
    /// </summary>
    public void OnBonusClick()
    {
        // Only offers with a bonus react, and the same busy checks as a normal click apply.
        if (HasBonus() == false || ShopMenu.isBusy || IsBusy)
            return;

        ItemButton.IsBusy = true;  // プレゼント受け取り処理開始、ボタンを押下不可能状態にする

        var stringBuilder = new StringBuilder();
        // The dialog text is built in order: the coin amount, then the present contents, then the
        // closing text.
        stringBuilder.AppendFormat(
            StaticMessage.GetMessage("$_SHOP_PRESENT_PRESALE1"), CommonUtils.FormatPrice(scChargeInfo.ScNum, "$_RAINBOW_COIN"));
        PresentUtils.FormatContents(scChargeInfo.Present, stringBuilder);
        stringBuilder.Append(StaticMessage.GetMessage("$_SHOP_PRESENT_PRESALE2"));
        // Yes starts the purchase with the busy flag still set; No only clears the flag.
        var parameter = new ModalDialog.ResponseParameter(ModalDialog.Button.YesNo, stringBuilder.ToString(),
            StaticMessage.GetMessage("$_SHOP_BUY"), StaticMessage.GetMessage("$_CANCEL"),
            new ModalDialog.ResponseCallback(HandleStartPurchase),
            delegate {
                ItemButton.IsBusy = false;    // 購入時に表示されるウィンドウを閉じたため、ボタンを押下可能状態にする
            }
        );
        ModalDialog.Small.Open(parameter);
        SeHandler.Instance.Play(14);
    }

    protected override void HandleOnClick()
    {
        // Plays the click animation on the parent, then skips the base coin-balance check and goes
        // straight to the store purchase.
        this.gameObject.transform.parent.gameObject.animation.Play("ButtonClick");
        HandleStartPurchase();
    }

    private bool HasBadge()
    {
        // A bonus takes precedence: offers at the badge indexes lose their badge when they carry a
        // present.
        return (itemIndex == MOST_POPULAR_INDEX || itemIndex == BEST_VALUE_INDEX) && !HasBonus();
    }

    private bool HasBonus()
    {
        return scChargeInfo != null && PresentUtils.HasPresent(scChargeInfo.Present);
    }

    protected void SetBadge()
    {
        if (HasBadge())
        {
            // BEST_VALUE_INDEX uses badge state 1, and MOST_POPULAR_INDEX uses state 0.
            var state = itemIndex == BEST_VALUE_INDEX ? 1 : 0;
            badge.SetState(state);
        }
        else
        {
            badge.gameObject.SetActive(false);
        }
    }

    private void SetDescription(string description)
    {
        if (!string.IsNullOrEmpty(description))
        {
            // The description gets a narrower width when a bonus or a badge is shown: 148 instead
            // of 228.
            this.description.SetMaxWidth(HasBonus() || HasBadge() ? 148 : 228);
            this.description.Text = description;
        }
        else
        {
            this.description.Text = string.Empty;
        }
    }

    /// <summary>
    /// 表示項目名を設定
    /// </summary>
    /// <param name='name'>
    /// ゲーム内で表示する項目名
    /// </param>
    protected void SetName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            // Without a store title, the name falls back to the formatted coin amount.
            name = CommonUtils.FormatPrice(scChargeInfo.ScNum, "$_COINS");
        }

        // Every label in the array receives the same text.
        foreach (SpriteText spriteText in this.name)
        {
            spriteText.Text = name;
        }
    }
}
