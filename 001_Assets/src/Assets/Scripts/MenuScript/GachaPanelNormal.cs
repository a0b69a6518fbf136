/*
 * Shows one normal gacha offer paid in friendship coins and turns a click into a roll request. The
 * panel shows either one large button or a split single/multi button, chosen from the player's
 * coin count and the menu's time service mode. UpdateView reads the menu's response, so Setup must
 * set gachaMenu first. A click goes through CheckRollGacha, which clears the menu's canRollGacha
 * flag. RollGacha then checks coins and either confirms a paid roll in a dialog or sends a free
 * one directly through DoRollGacha.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class GachaPanelNormal : MonoBehaviour
{
	public GameObject largeButton;
	public SpriteText largeButtonText;
	public GameObject dualButton;
	public SpriteText dualButtonSingleText;
	public SpriteText dualButtonMultiText;
	public SpriteText dualButtonMultiDoText;
	public SpriteText ownCoinSingleText;
	public SpriteText gachaMessage;

	GachaMenu gachaMenu;
	MessageGachaInfo gacha;
	/// <summary>
	/// Copied from the menu's response in UpdateView and used later to decide whether a roll is
	/// paid.
	/// </summary>
	int serviceType;
	int gachaMessageIndex;

	public void Setup(GachaMenu gachaMenu, MessageGachaInfo gacha)
	{
		this.gachaMenu = gachaMenu;
		this.gacha = gacha;

		UpdateView();
	}

	public void UpdateGachaInfo(MessageGachaInfo gachaInfo)
	{
		gacha = gachaInfo;
	}

	public void UpdateView()
	{
		serviceType = gachaMenu.response.TimeService;
		var friendshipCoin = PlayerDataUtility.PlayerParameter.FriendshipCoin;

		// Only SERVICE_NONE is paid; the service modes show a single free button.
		if (serviceType == ConstGacha.SERVICE_NONE) {
			var multiConut = GetMultiCount(friendshipCoin);

			var coinName = StaticMessage.GetMessage("$_FRIENDSHIP_COIN");
			var priceText = CommonUtils.FormatPrice(gacha.Price, coinName);

			// The button is split only when at least two rolls are affordable. For example, 25
			// coins at price 10 gives 2, so the multi button reads 20 coins for 2 rolls.
			if (1 < multiConut) {
				// ボタンを2分割する
				Hide(largeButton);
				Show(dualButton);

				dualButtonSingleText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), priceText);

				priceText = CommonUtils.FormatPrice(gacha.Price * multiConut, coinName);
				dualButtonMultiText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), priceText);
				dualButtonMultiDoText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_DO_MULTI"), multiConut);
			} else {
				// ボタンを2分割しない
				Hide(dualButton);
				Show(largeButton);

				largeButtonText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), priceText);
			}
		} else {
			// ボタンを2分割しない
			Hide(dualButton);
			Show(largeButton);
			// 通常ボタンのみ
			switch (serviceType)
			{
			case ConstGacha.SERVICE_LUNCH:
				largeButtonText.Text = StaticMessage.GetMessage("$_GACHA_BUTTON_LUNCH");
				break;
			case ConstGacha.SERVICE_DINNER:
				largeButtonText.Text = StaticMessage.GetMessage("$_GACHA_BUTTON_DINNER");
				break;
			case ConstGacha.SERVICE_DAILY:
				largeButtonText.Text = StaticMessage.GetMessage("$_GACHA_BUTTON_DAILY");
				break;
        	}
		}

		ownCoinSingleText.Text = friendshipCoin.ToString();
		// Starting at the last index makes the first ChangeGachaMessage wrap around to message 0.
		gachaMessageIndex = gacha.ExplainList.Count - 1;
	}

	static void Hide(GameObject gameObject)
	{
		gameObject.transform.localScale = Vector3.zero;
	}

	static void Show(GameObject gameObject)
	{
		gameObject.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// The number of affordable rolls, capped at 10, using integer division.
	/// </summary>
	int GetMultiCount(int resNum)
	{
		return Mathf.Min(10, resNum / gacha.Price);
	}

	int GetMultiCount()
	{
		var friendshipCoin = PlayerDataUtility.PlayerParameter.FriendshipCoin;
		return GetMultiCount(friendshipCoin);
	}

	void OnClickLarge()
	{
		CheckRollGacha(1);
	}

    void OnClick()
    {
		CheckRollGacha(1);
    }

	void OnClickMulti()
	{
		var count = GetMultiCount();
		CheckRollGacha(count);
	}

	void CheckRollGacha(int count)
	{
		// The flag is cleared before rolling so that double clicks send only one request.
		if (gachaMenu.canRollGacha)
		{
			gachaMenu.canRollGacha = false;
			RollGacha(count);
		}
	}

	void RollGacha(int count)
	{
		if (gachaMenu.isBusy) {
			return;
		}

		// Service modes cost 0, so the coin check always passes and the roll skips the confirm
		// dialog.
		var price = (serviceType == ConstGacha.SERVICE_NONE) ? gacha.Price : 0;

		if (PlayerDataUtility.PlayerParameter.FriendshipCoin < (price * count))
		{
			var response = new ModalDialog.ResponseParameter(
				StaticMessage.GetMessage("$_GACHA_LACK_FRIENDSHIP_COIN"),
				() => {
					gachaMenu.canRollGacha = true;
				});
			ModalDialog.Small.Open(response);
			return;
		}

		if (0 < price)
		{
			var priceText = CommonUtils.FormatPrice(price * count, CommonUtils.GetItemName(103));
			var confirmMessage = string.Format(StaticMessage.GetMessage("$_GACHA_ROLL_CONFIRM"), priceText);

			var response = new ModalDialog.ResponseParameter(
			ModalDialog.Button.YesNo,
			confirmMessage,
			StaticMessage.GetMessage("$_GACHA_BUTTON_DO"),
			StaticMessage.GetMessage("$_CANCEL"),
			() => {
				gachaMenu.canRollGacha = true;
				DoRollGacha(count, price);
			},
			() => {
				gachaMenu.canRollGacha = true;
			});
			ModalDialog.Small.Open(response);
		}
		else
		{
			DoRollGacha(count, price);
		}
	}

	void DoRollGacha(int count, int price)
	{
		// The last argument here is the total cost of all the rolls, not the unit price.
		var request = new MessageRollGachaRequest(gacha.GachaId, count, 103, serviceType, price * count);
		gachaMenu.SendRollGachaRequest(request, gacha);
	}

	public void ChangeGachaMessage()
	{
		// Advances through ExplainList and returns to the first entry after the last one.
		if (gacha.ExplainList.Count - 1 > gachaMessageIndex)
			gachaMessageIndex++;
		else
			gachaMessageIndex = 0;
		gachaMessage.Text = gacha.ExplainList[gachaMessageIndex];
	}
}
