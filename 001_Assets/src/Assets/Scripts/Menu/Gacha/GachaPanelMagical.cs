/*
 * Shows the magical gacha banner. UpdateView rebuilds its own message list with the time-limit
 * line first and the non-empty explanation strings after it, and shows the rainbow and gold coin
 * balances. ChangeGachaMessage cycles through that list, and the large button loads the magical
 * gacha menu instead of rolling here.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class GachaPanelMagical : MonoBehaviour
{
	public GameObject largeButton;
	public SpriteText largeButtonText;

	public SpriteText ownCoinDualTextRainbowCoin;
	public SpriteText ownCoinDualTextGoldCoin;

	public SpriteText gachaMessage;

	private GachaMenu gachaMenu;
	private string limitText;
	private int gachaMessageIndex;
	private MessageMagicalGachaInfo gacha = new MessageMagicalGachaInfo();
	private List<string> gachaMessageList = new List<string>();
	
	public void Setup(GachaMenu gachaMenu, MessageMagicalGachaInfo gacha)
	{
		this.gachaMenu = gachaMenu;
		this.gacha = gacha;
		UpdateView();
	}
	
	public void UpdateGachaInfo(MessageMagicalGachaInfo gachaInfo)
	{
		gacha = gachaInfo;
	}
	
	public void UpdateView()
	{
		var date = DateTimeUtility.FromUnixTimeToLocalTime (gacha.EndAt);
		limitText = string.Format (StaticMessage.GetMessage ("$_GACHA_TIME_LIMIT"), CommonUtils.FormatDate (date));

		// The list is rebuilt on every UpdateView, so repeated calls don't pile up copies of the
		// limit line.
		gachaMessageList.Clear();
		gachaMessageList.Add(limitText);
		if (gacha != null) {
			foreach(String str in gacha.ExplainList) {
				if(str != string.Empty) {
					gachaMessageList.Add(str);
				}
			}
		}
		
		// Starting at the last index makes the first ChangeGachaMessage show entry 0, the limit
		// line.
		gachaMessageIndex = gachaMessageList.Count - 1;

		ownCoinDualTextRainbowCoin.Text = PlayerDataUtility.PlayerParameter.RainbowCoinString;
		ownCoinDualTextGoldCoin.Text 	= PlayerDataUtility.PlayerParameter.GoldCoinString;
	}
	
	/// <summary>
	/// Uses the same canRollGacha lock as GachaPanel so a double tap requests the load only once.
	/// </summary>
	private void OnClickLarge()
	{
		if (gachaMenu.canRollGacha) {
			gachaMenu.canRollGacha = false;
			goMagicalGachaMenu();
		}
	}
	
	private void goMagicalGachaMenu()
	{
		SceneLoader.Instance.RequestLoadLevel (HomeMenuController.MenuType.GachaMagical);
		// The lock is released as soon as the load is requested.
		gachaMenu.canRollGacha = true;
	}

	public void ChangeGachaMessage()
	{
		if (gachaMessageList.Count - 1 > gachaMessageIndex) {
			gachaMessageIndex++;
		} else {
			gachaMessageIndex = 0;
		}
		gachaMessage.Text = gachaMessageList[gachaMessageIndex];
	}
}
