/*
 * Shows one gacha chosen by a type number from ParamBank and runs its roll flow. RequestMenuOpen
 * reads the gacha list or box gacha list from MessageCacheData or the server, and InitGachaInfo
 * picks the entry of that type, turning box entries into a MessageGachaInfo. Setup stores it in
 * Gacha with a serviceType, then UpdateView lays out captions, prices, buttons and owned currency
 * while SetupMonsters starts the pickup display and the timed coroutines. A click goes through
 * CheckRollGacha, RollGacha and a confirm dialog to DoRollGacha, which saves the request in
 * requestParamBak before the base class coroutine runs. SendRollGachaRequest then queues the roll,
 * a list refresh and a status refresh, and canRollGacha and isBusy keep rolls from overlapping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// Gacha detail panel on top of GachaMenuBase; it supplies the menu open and close handling, the
/// ResourceType and Price the base class reads, and the request coroutine that performs a roll.
/// </summary>
public class GachaPanelMenu : GachaMenuBase {

	/// <summary>
	/// Values of one confirmed roll: how many pulls, which resource pays, which service applies and
	/// the total price. DoRollGacha builds a new one per roll, and SendRollGachaRequest and the
	/// overridden properties read it back.
	/// </summary>
	public class RequestParameter {

		public RequestParameter() {
			Count		= 0;
			ResourceType = 0;
			ServiceType	 = 0;
			Price		 = 0;
		}

		public RequestParameter(int count, int resourceType, int serviceType, int price) {
			Count		 = count;
			ResourceType = resourceType;
			ServiceType	 = serviceType;
			Price		 = price;
		}

		public int Count { get; set; }

		public int ResourceType { get; set; }

		public int ServiceType { get; set; }

		public int Price { get; set; }
	}

	/// <summary>
	/// Outcome of the latest roll, filled in by the roll callbacks. Monsters starts as an empty
	/// list, so it is never null before the first response arrives.
	/// </summary>
	public class ResponseParameter {

		public ResponseParameter() {
			Result = 0;
			Monsters = new List<MessageMonsterInfo>();
		}

		public int Result { get; set; }

		public List<MessageMonsterInfo> Monsters { get; set; }
	}

    public SimpleAtlasSprite	caption;
	
	public MessageGachaInfo		Gacha			{ get; private set; }
	public SpriteText			titleText;

	public GameObject			gachaCount;
	public SpriteText			gachaCountText;

	public GameObject			gift;
	public SpriteText			giftText;

	public SpriteText			monsterNameText;
	public SpriteText			monsterParameterText;	

	public GameObject			largeButton;
	public SpriteText			largeButtonText;
	public SpriteText			largeButtonDoText;

	public GameObject			dualButton;
	public SpriteText			dualButtonSingleText;
	public SpriteText			dualButtonMultiText;
	public SpriteText			dualButtonMultiDoText;

	public GameObject			ownCoinDual;
	public SimpleAtlasSprite	ownCoinDualImage;
	public SpriteText			ownCoinDualTextRainbowCoin;
	public SpriteText			ownCoinDualTextPremiumTicket;

	public GameObject			ownCoinSingle;
	public SimpleAtlasSprite	ownCoinSingleImage;
	public SpriteText			ownCoinSingleText;

	public SpriteText			gachaMessage;

	public GameObject			monsterSupplyButton;
	/// <summary>
	/// Service kind in effect for the next roll. Setup takes it from FirstService or TimeService,
	/// OnClickMulti can overwrite it just before a multi roll, and the list refreshes after a roll
	/// reset it.
	/// </summary>
	public int 					serviceType;

	public GachaPickupMonster gachaPickupMonster;

	/// <summary>
	/// Set by every UpdateView branch from the gacha type and the player's holdings; RollGacha uses
	/// it to pick the price rule, the balance check and the dialog.
	/// </summary>
	private int				resourceType;
	private string			limitText;		
	/// <summary>
	/// UpdateView sets this to the last index, so the first ChangeGachaMessage call wraps it to 0
	/// and the rotation starts with the first message.
	/// </summary>
	private int				gachaMessageIndex		= 0;

	public RequestParameter requestParamBak { get; private set; }
	private ResponseParameter responseParamBak = new ResponseParameter();

	/// <summary>
	/// Supply button flag for the box gacha, updated from the box list, each box roll response and
	/// a successful supply request.
	/// </summary>
	private int				supplyButtonEnable;
	/// <summary>
	/// Monster ids and per-monster counts of the current box gacha, kept in step with
	/// MessageCacheData; GetBoxSpecialGachaMultiCount sums the counts.
	/// </summary>
	private List<int>		boxGachaIdList			= new List<int>();
	private List<int>		boxGachaCounts			= new List<int>();	

	/// <summary>
	/// Roll gate: CheckRollGacha clears it, and every dialog callback, each early return for a full
	/// monster box and the end of a roll set it back to true.
	/// </summary>
	private bool			canRollGacha			= true;
	/// <summary>
	/// True from the start of SendRollGachaRequest until the monster status callback finishes;
	/// RollGacha returns at once while it is set.
	/// </summary>
	private bool			isBusy				= false;

	public override void RequestMenuOpen() {
		// The type defaults to 0 when ParamBank holds nothing, and 0 reaches the default branch,
		// so nothing is loaded and the menu is not opened.
		int type = ParamBank.Peek<int>(ParamBank.Key.GachaPanelInfo, 0);

		// Only one of these two locals gets filled for a given type; the other is passed to
		// InitGachaInfo as null, and the lambdas capture both.
		MessageGetGachaListResponse response = null;
		MessageGetBoxGachaListResponse boxResponse = null;
		switch(type) {
			//通常
			case 1:
			//プレミアム
			case 2:
			//豪華
			case 3:
			//伝説
			case 4:
			//デラックス煌きのガチャ
			case 6:
				// With an expired cache the list is fetched first, and InitGachaInfo runs only
				// from the success callback; a failed fetch leaves the menu unopened.
				if(MessageCacheData.Expired(MessageCacheData.Key.Gacha)) {
					var request = new MessageGetGachaListRequest();
					NetworkManager.Controller.AddRequest(request, (response2) => {
						var gachaResponse = response2 as MessageGetGachaListResponse;
						if(gachaResponse.Result == ResultCode.SUCCESS) {
							MessageCacheData.Add(MessageCacheData.Key.Gacha, gachaResponse);
							response = gachaResponse;
							InitGachaInfo(type, response, boxResponse);
						}
					});
					NetworkManager.Controller.PostRequest();
				} else {
					// A valid cache skips the network, and the panel is set up synchronously.
					response = MessageCacheData.Get<MessageGetGachaListResponse>(MessageCacheData.Key.Gacha);
					InitGachaInfo(type, response, boxResponse);
				}
				break;
			// Types other than 1, 2, 3, 4, 6, 8 and 9 end up here; in C# the position of the
			// default label among the cases does not change which case is chosen.
			default:
				break;
			//モンスタースペシャルガチャ
			case 8:
			//幸運の煌きのガチャ
			case 9:
				// Box gachas use their own list and their own cache key, but they follow the same
				// expire, fetch and cache steps as the normal list above.
				if(MessageCacheData.Expired(MessageCacheData.Key.BoxGacha)) {
					var request = new MessageGetBoxGachaListRequest();
					NetworkManager.Controller.AddRequest(request, (response2) => {
						var gachaResponse = response2 as MessageGetBoxGachaListResponse;
						if(gachaResponse.Result == ResultCode.SUCCESS) {
							MessageCacheData.Add(MessageCacheData.Key.BoxGacha, gachaResponse);
							boxResponse = gachaResponse;
							InitGachaInfo(type, response, boxResponse);
						}
					});
					NetworkManager.Controller.PostRequest();
				} else {
					boxResponse = MessageCacheData.Get<MessageGetBoxGachaListResponse>(MessageCacheData.Key.BoxGacha);
					InitGachaInfo(type, response, boxResponse);
				}
				break;
				
		}

	
	}
	
	public override void RequestMenuClose(HomeMenuController.ResponseParameter param) {
		// Stops the blinking gift panel before telling the controller the close is done, so the
		// coroutine does not keep toggling a closed panel.
		StopCoroutine("GiftPanelAnimation");
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}

	/// <summary>
	/// Finds the first entry whose GachaType equals the requested type in whichever list was given;
	/// either lookup yields null when no entry matches.
	/// </summary>
	private void InitGachaInfo(int type, MessageGetGachaListResponse response, MessageGetBoxGachaListResponse boxResponse) {
		MessageGachaInfo gacha = null;
		MessageBoxGachaInfo boxGacha = null;

		if(response != null) {
			gacha = response.Gachas.Where(delegate (MessageGachaInfo info) {return info.GachaType == type; }).FirstOrDefault();
		}
		if(boxResponse!=null) {
			boxGacha = boxResponse.BoxGachas.Where(delegate (MessageBoxGachaInfo info) { return info.GachaType == type; }).FirstOrDefault();
		}

		switch(type) {
			//プレミアムチケットガチャ
			case 2:
				if(response != null) {
					// The premium gacha is the only type here set up with the list's FirstService
					// value as its serviceType.
					Setup(gacha, response.FirstService);
				}
				break;
			//無料ガチャ
			case ConstGacha.TYPE_NORMAL:
				if(response != null) {
					// The normal gacha takes TimeService, which UpdateView and RollGacha use to
					// tell a free timed roll from a paid friendship coin roll.
					Setup(gacha, response.TimeService);
				}
				break;
				
			//モンスタースペシャルガチャ,
			//幸運の煌きのガチャ
			case 8:
			case 9:
				// With no matching box entry nothing is set up, but OpenMenu below still runs.
				if(boxGacha == null) {
					break;
				}

				// Wraps the box entry in the common MessageGachaInfo shape so that UpdateView, the
				// rolling code and HasGachaPresent can handle both kinds the same way; the fields
				// the box entry lacks get fixed values and an empty present group.
				gacha = new MessageGachaInfo(boxGacha.GachaId, boxGacha.GachaType, 0, boxGacha.Price, -1, 0, new MessagePresentGroupInfo(),
							boxGacha.PickupMonsters, boxGacha.EndAt, boxGacha.ExplainList, 0, false);

				// The ids and counts are kept both here and in MessageCacheData under this gacha
				// id, where OnMonsterListButton's list screen can look them up.
				boxGachaIdList = boxGacha.GachaMonsters.ConvertAll(x => x.MonsterId);
				boxGachaCounts = boxGacha.MonsterCounts;
				MessageCacheData.SetGachaMonsterInfo(boxGacha.GachaId, boxGachaIdList);
				MessageCacheData.SetGachaMonsterCount(boxGacha.GachaId, boxGachaCounts);

				//Initialize Gacha Data
				Setup(gacha, 0);

				//Supply Button for mon spe gacha only
				if(type == 8) {
					// Only the monster special box gacha (type 8) has a supply button, so only it
					// reads and applies the flag.
					supplyButtonEnable = boxGacha.SupplyButtonEnable;
					UpdateSupplyMonsterButton(supplyButtonEnable);
				}
				break;

			//通常,豪華,伝説,デラックス煌きのガチャ
			default:
				Setup(gacha, 0);
				break;
		}
		// Every type that reaches InitGachaInfo opens the panel, including the cases above that
		// skip Setup.
		OpenMenu(HomeMenuController.MenuType.GachaPanel);
	}

	/// <summary>
	/// Gacha and serviceType must be assigned before UpdateView, because every branch there reads
	/// them; SetupMonsters comes after and restarts the coroutines for the new data.
	/// </summary>
	private void Setup(MessageGachaInfo gacha, int type) {
		this.Gacha = gacha;
		this.serviceType = type;
		UpdateView();
		SetupMonsters();
	}

	private void UpdateSupplyMonsterButton(int type) {
		// Only the exact enable value gives the active sprite state 0 and a clickable button; any
		// other value shows state 1 and disables the button.
		if(type == ConstGacha.SUPPLY_BUTTON_ENABLE) { 
			monsterSupplyButton.GetComponent<SimpleAtlasSprite>().SetState(0);
			monsterSupplyButton.GetComponent<UIButton3D>().controlIsEnabled = true;
		} else {
			monsterSupplyButton.GetComponent<SimpleAtlasSprite>().SetState(1);
			monsterSupplyButton.GetComponent<UIButton3D>().controlIsEnabled = false;
		}
	}

	private void UpdateGachaInfo(MessageGachaInfo gachaInfo) {
		this.Gacha = gachaInfo;
	}

	private void UpdateView() {
		// Gacha is null when the requested type was not found; the view then keeps whatever it
		// showed before.
		if (this.Gacha == null) {
			return;
		}

		// The server's end time arrives as Unix time and is turned into local time before it is
		// formatted into the limit text.
		DateTime endTime = DateTimeUtility.FromUnixTimeToLocalTime(this.Gacha.EndAt);
		limitText = string.Format(StaticMessage.GetMessage("$_GACHA_TIME_LIMIT"), CommonUtils.FormatDate(endTime));

		// Each call first shows every optional element, and the type branches below then hide what
		// does not apply, so a re-render after a roll starts from a known state.
		Show(gachaCount);
		Show(largeButton);
		Show(dualButton);
		Show(ownCoinSingle);
		Show(ownCoinDual);
		Hide(monsterSupplyButton);

		switch (this.Gacha.GachaType) {
			//プレミアムチケットガチャ
			case ConstGacha.TYPE_PREMIUM:
				SetGachaCaption("caption_premium");
				titleText.Text	= StaticMessage.GetMessage("$_GACHA_TITLE_PREMIUM");
				Hide(gachaCount);
				Hide(dualButton);
				// Payment order for premium: a held gacha ticket comes first, then the first-time
				// service price, then the normal rainbow coin price.
				if (PlayerDataUtility.PlayerParameter.GachaTicket > 0) {
					resourceType = ConstResourceType.GACHA_TICKET;
					var ticket = CommonUtils.FormatPrice(1, "$_GACHA_TICKET");
					largeButtonText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), ticket);
				} else if (this.serviceType == ConstGacha.SERVICE_PREMIUM_FIRST) {
					resourceType = ConstResourceType.RAINBOW_COIN;
					var price = CommonUtils.FormatPrice(this.Gacha.FirstPrice, "$_RAINBOW_COIN");
					largeButtonText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_FIRST"), price);
				} else {
					resourceType = ConstResourceType.RAINBOW_COIN;
					var price = CommonUtils.FormatPrice(this.Gacha.Price, "$_RAINBOW_COIN");
					largeButtonText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price);
				}
				largeButtonDoText.Text	= StaticMessage.GetMessage("$_GACHA_BUTTON_DO");
				Hide(ownCoinSingle);
				SetTicketImage(ConstGacha.TYPE_PREMIUM);															//ガチャチケット画像
				ownCoinDualTextRainbowCoin.Text	= PlayerDataUtility.PlayerParameter.RainbowCoinString;						//虹コイン所持数
				ownCoinDualTextPremiumTicket.Text	= PlayerDataUtility.PlayerParameter.GachaTicket.ToString();	//ガチャチケット所持数
				break;
			//豪華ガチャ
			case ConstGacha.TYPE_BIG:
				SetGachaCaption("caption_big");
				titleText.Text	= StaticMessage.GetMessage("$_GACHA_TITLE_BIG");
				Hide(gachaCount);
				Hide(dualButton);
				resourceType = ConstResourceType.RAINBOW_COIN;
				// The big gacha always pulls BigSummonCount monsters at once; for example, Price
				// 50 and BigSummonCount 10 show a price of 500.
				var num = this.Gacha.BigSummonCount;
				var price2 = CommonUtils.FormatPrice(this.Gacha.Price * num, "$_RAINBOW_COIN");
				largeButtonText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price2);
				largeButtonDoText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_DO_MULTI"), num);
				Hide(ownCoinDual);
				SetCoinImage(ConstGacha.TYPE_BIG);															//虹コイン画像
				ownCoinSingleText.Text	= PlayerDataUtility.PlayerParameter.RainbowCoinString;							//虹コイン所持数
				break;
			//伝説ガチャ
			case ConstGacha.TYPE_SPECIAL:
				SetGachaCaption("caption_special");
				titleText.Text	= StaticMessage.GetMessage("$_GACHA_TITLE_SPECIAL");
				// Prepends the end date text to the gacha's own ExplainList, so the rotating
				// message begins with the time limit; empty entries are then removed.
				Gacha.ExplainList.Insert(0,limitText);
				this.RemoveEmptyMessage();
				Hide(gachaCount);
				var purpleCoin = PlayerDataUtility.PlayerParameter.PurpleCoin;											//伝説コイン所持数
				// The dual single and multi buttons appear only when the player can afford more
				// than one pull. For example, 25 purple coins at Price 5 give min(10, 5) = 5, so
				// the multi button shows 25 coins and a count of 5.
				int gachaMaxCount = this.GetGachaMultiCount(this.Gacha.GachaType);											//Set max count of multi gacha
				resourceType = ConstResourceType.PURPLE_COIN;
				var name = StaticMessage.GetMessage("$_PURPLE_COIN");
				if (1 < gachaMaxCount) {
					Hide(largeButton);
					var price3						= CommonUtils.FormatPrice(this.Gacha.Price, name);
					dualButtonSingleText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price3);
					price3 = CommonUtils.FormatPrice(this.Gacha.Price * gachaMaxCount, name);
					dualButtonMultiText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price3);
					dualButtonMultiDoText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_DO_MULTI"), gachaMaxCount);
				} else {
					Hide(dualButton);
					var price4						= CommonUtils.FormatPrice(this.Gacha.Price, name);
					largeButtonText.Text		= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price4);
					largeButtonDoText.Text		= StaticMessage.GetMessage("$_GACHA_BUTTON_DO");
				}
				Hide(ownCoinDual);
				SetCoinImage(ConstGacha.TYPE_SPECIAL);															//伝説コイン画像
				ownCoinSingleText.Text	= purpleCoin.ToString();														//伝説コイン所持数
				break;
			//モンスタースペシャルガチャ
			case ConstGacha.TYPE_BOX_SPECIAL:
				SetGachaCaption("caption_event");
				titleText.Text	= StaticMessage.GetMessage("$_GACHA_TITLE_BOX_SPECIAL");
				Gacha.ExplainList.Insert(0,limitText);
				this.RemoveEmptyMessage();
				Hide(gachaCount);
				Show(monsterSupplyButton);

				var monsMedal = PlayerDataUtility.PlayerParameter.PurpleCoin;											//伝説コイン所持数
				// The box cap also depends on the stock left in boxGachaCounts, so the multi count
				// can be lower than the player's purple coins allow.
				int monsMedalMaxCount = this.GetBoxSpecialGachaMultiCount(monsMedal);											//Set max count of multi gacha
				resourceType = ConstResourceType.PURPLE_COIN;
				var medalName = StaticMessage.GetMessage("$_PURPLE_COIN");
				if (1 < monsMedalMaxCount) {
					Hide(largeButton);
					string monsMedalPrice = CommonUtils.FormatPrice(this.Gacha.Price, medalName);
					this.dualButtonSingleText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), monsMedalPrice);
					monsMedalPrice = CommonUtils.FormatPrice(this.Gacha.Price * monsMedalMaxCount, medalName);
					this.dualButtonMultiText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), monsMedalPrice);
					this.dualButtonMultiDoText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_DO_MULTI"), monsMedalMaxCount);
				} else {
					Hide(dualButton);
					string monsMedalPrice = CommonUtils.FormatPrice(this.Gacha.Price, medalName);
					largeButtonText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), monsMedalPrice);
					largeButtonDoText.Text = StaticMessage.GetMessage("$_GACHA_BUTTON_DO");
				}
				Hide(ownCoinDual);
				SetCoinImage(ConstGacha.TYPE_SPECIAL);															//伝説コイン画像
				ownCoinSingleText.Text = monsMedal.ToString();														//伝説コイン所持数
				break;
			//無料ガチャ
			case ConstGacha.TYPE_NORMAL:
				SetGachaCaption("caption_normal");
				titleText.Text	= StaticMessage.GetMessage("$_GACHA_TITLE_NORMAL");
				Hide(gachaCount);
				var friendCoin = PlayerDataUtility.PlayerParameter.FriendshipCoin;										//友情コイン所持数
				this.resourceType = ConstResourceType.FRIENDSHIP_COIN;
				// SERVICE_NONE means a paid friendship coin roll; any other service value is a
				// free roll labelled by its service, and a value outside the three listed ones
				// leaves the large button text unchanged.
				if (this.serviceType == ConstGacha.SERVICE_NONE) {															//友情コインガチャ
					int friendMaxCount = this.GetGachaMultiCount(ConstGacha.TYPE_NORMAL);											//Set max count of multi gacha
					var name2 = StaticMessage.GetMessage("$_FRIENDSHIP_COIN");

					string friendPrice = CommonUtils.FormatPrice(this.Gacha.Price, name2);
					if (1 < friendMaxCount) {
						Hide(largeButton);
						dualButtonSingleText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), friendPrice);
						friendPrice = CommonUtils.FormatPrice(this.Gacha.Price * friendMaxCount, name2);
						dualButtonMultiText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), friendPrice);
						dualButtonMultiDoText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_DO_MULTI"), friendMaxCount);
					} else {
						Hide(dualButton);
						largeButtonText.Text		= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), friendPrice);
						largeButtonDoText.Text		= StaticMessage.GetMessage("$_GACHA_BUTTON_DO");
					}
				} else {																				//無料ガチャ
					Hide(dualButton);
					largeButtonDoText.Text		= StaticMessage.GetMessage("$_GACHA_BUTTON_DO");
					switch(this.serviceType) {
						case ConstGacha.SERVICE_LUNCH:
							largeButtonText.Text	= StaticMessage.GetMessage("$_GACHA_BUTTON_LUNCH");
							break;
						case ConstGacha.SERVICE_DINNER:
							largeButtonText.Text	= StaticMessage.GetMessage("$_GACHA_BUTTON_DINNER");
							break;
						case ConstGacha.SERVICE_DAILY:
							largeButtonText.Text	= StaticMessage.GetMessage("$_GACHA_BUTTON_DAILY");
							break;

					}
				}
				Hide(ownCoinDual);
				SetCoinImage(ConstGacha.TYPE_NORMAL);															//友情コイン画像
				ownCoinSingleText.Text	= friendCoin.ToString();														//友情コイン所持数
				break;
			//デラックス煌きのガチャ
			case ConstGacha.TYPE_DELUXE:
				SetGachaCaption("caption_deluxe");
				titleText.Text	= StaticMessage.GetMessage("$_GACHA_TITLE_DELUXE");
				Gacha.ExplainList.Insert(0,limitText);
				this.RemoveEmptyMessage();
				// A negative RollRest hides the remaining roll counter; zero or more is shown.
				if (Gacha.RollRest >= 0) {
					gachaCountText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_COUNT"), Gacha.RollRest);
				} else {
					Hide(gachaCount);
				}
				if (PlayerDataUtility.PlayerParameter.DeluxeTicket > 0) {							//デラックスガチャチケット
					resourceType			= ConstResourceType.DELUXE_TICKET;
					// The ticket label is the message text with the digit 1 appended, because one
					// ticket pays for one pull.
					string ticket		= StaticMessage.GetMessage("$_DELUXE_GACHA_TICKET")
										+ 1;
					Hide(dualButton);
					largeButtonText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), ticket);
					largeButtonDoText.Text	= StaticMessage.GetMessage("$_GACHA_BUTTON_DO");
				} else {
					var rainbowCoin			= PlayerDataUtility.PlayerParameter.RainbowCoin;					//ITS所持数
					// The remaining roll count caps the multi count; RollGacha later charges the
					// same discounted total that is shown here.
					var deluxeMaxCount		= this.GetDeluxeGachaMultiCount(rainbowCoin, this.Gacha.RollRest);		//Set max count of multi gacha
					resourceType			= ConstResourceType.RAINBOW_COIN;
					var rainbowName			= StaticMessage.GetMessage("$_RAINBOW_COIN");
					if (1 < deluxeMaxCount) {
						Hide(largeButton);
						var price			= CommonUtils.FormatPrice(Gacha.Price, rainbowName);
						dualButtonSingleText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price);
																																//Using LuckyPackage, one additional monster. One ITS free cost.
						if (1 == this.Gacha.LuckyPackage) {
							price				= CommonUtils.FormatPrice(this.Gacha.Price * (deluxeMaxCount - 1), rainbowName);
						} else {
							price				= CommonUtils.FormatPrice(Gacha.Price * deluxeMaxCount, rainbowName);
						}
						dualButtonMultiText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price);
						dualButtonMultiDoText.Text	= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_DO_MULTI"), deluxeMaxCount);
					} else {
						Hide(dualButton);
						var price					= CommonUtils.FormatPrice(this.Gacha.Price, rainbowName);
						largeButtonText.Text		= string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price);
						largeButtonDoText.Text		= StaticMessage.GetMessage("$_GACHA_BUTTON_DO");
					}
				}
				Hide(ownCoinSingle);
				SetTicketImage(ConstGacha.TYPE_DELUXE);														//デラックスガチャチケット画像
				ownCoinDualTextRainbowCoin.Text		= PlayerDataUtility.PlayerParameter.RainbowCoinString;				//虹コイン所持数
				ownCoinDualTextPremiumTicket.Text	= PlayerDataUtility.PlayerParameter.DeluxeTicket.ToString();		//デラックスガチャチケット所持数
				break;
			//幸運の煌きのガチャ
			case ConstGacha.TYPE_BOX_DELUXE:
				SetGachaCaption("caption_miracle");
				titleText.Text	= StaticMessage.GetMessage("$_GACHA_TITLE_BOX_DELUXE");
				Gacha.ExplainList.Insert(0, limitText);
				this.RemoveEmptyMessage();
				Hide(this.gachaCount);
				Hide(dualButton);
				resourceType = ConstResourceType.RAINBOW_COIN;
				string price5 = CommonUtils.FormatPrice(this.Gacha.Price, "$_RAINBOW_COIN");
				this.largeButtonText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price5);
				this.largeButtonDoText.Text = StaticMessage.GetMessage("$_GACHA_BUTTON_DO");
				Hide(ownCoinDual);
				SetCoinImage(ConstGacha.TYPE_BOX_DELUXE);														//虹コイン画像
				ownCoinSingleText.Text = PlayerDataUtility.PlayerParameter.RainbowCoinString;                           //虹コイン所持数
				break;
			//対象のガチャタイプが無い場合、処理を通らなくする
			default:
				break;
		}
		// Builds one line per present item whose resource type has a name, separates the lines
		// with newlines, and wraps them in the footer message.
		if(HasGachaPresent()) {
			var presentName		= string.Empty;
			for (int i = 0; i < Gacha.Gift.Items.Count; i++) {
				var present		= Gacha.Gift.Items[i];
				string itemName;
				if (CommonUtils.TryGetItemName(present.ResType, out itemName)) {
					if (i != 0) {
						presentName	+= CommonUtils.NewLine();
					}
					presentName		+= CommonUtils.FormatPrice(present.Num, present.ResType);
				}
			}
			presentName				= string.Format(StaticMessage.GetMessage("$_GACHA_PRESENT_FOOTER"), presentName);
			giftText.Text			= presentName;
		}
		else {
			Hide(gift.gameObject);
		}
		// Reset after any insert or removal above, so the index always points at the last entry of
		// the current list.
		gachaMessageIndex = Gacha.ExplainList.Count - 1;
	}

	private void SetupMonsters() {
		if(Gacha == null) {
			return;
		}

		// The pickup monster widget fills in the name and parameter texts itself from the gacha's
		// pickup list.
		gachaPickupMonster.Setup(Gacha.PickupMonsters, monsterNameText, monsterParameterText);

		// Stopping both coroutines by name before starting them again keeps a repeated Setup from
		// running two copies, which would blink the gift twice as fast or rotate messages twice as
		// often.
		StopCoroutine("GiftPanelAnimation");
		StopCoroutine("ShowExplainText");
		if(HasGachaPresent()) {
			StartCoroutine("GiftPanelAnimation");
		}
		// The message rotation starts only when there is at least one entry, so ChangeGachaMessage
		// never indexes an empty list.
		if (Gacha.ExplainList.Count > 0) {
			StartCoroutine("ShowExplainText");
		}
	}

	private static void Hide(GameObject gameObject) {
		gameObject.SetActive(false);
	}

	private static void Show(GameObject gameObject) {
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Only type 1 (friendship coin) and type 4 (purple coin) read a balance; every other type
	/// keeps resNum at 0 and gets 0. Integer division rounds down: 1234 coins at Price 200 give
	/// min(10, 6) = 6.
	/// </summary>
	private int GetGachaMultiCount(int gachaType) {
		var resNum		= 0;
		var maxCount	= 0;
		if(gachaType == 1) {
			resNum = PlayerDataUtility.PlayerParameter.FriendshipCoin;
		}
		else if (gachaType == 4)
		{
			resNum = PlayerDataUtility.PlayerParameter.PurpleCoin;
		}
		maxCount = Mathf.Min(10, resNum/Gacha.Price);
		return maxCount;
	}
	/// <summary>
	/// Adds up the remaining stock of every box monster, but any entry of -1 turns off the stock
	/// cap. For example, counts {3, 2} with 100 coins at Price 10 give min(10, 5) = 5, then min(5,
	/// 10) = 5; counts {3, -1} keep the cap at 10.
	/// </summary>
	private int GetBoxSpecialGachaMultiCount(int resNum) {
		int gachaMaxCount = 10;

		int remainingMonsters = 0;
		bool isInfinite = true;
		foreach (int num in boxGachaCounts) {
			if (num == -1) {
				isInfinite = false;
				continue;
			}
			remainingMonsters += num;
		}

		if (isInfinite) {
			gachaMaxCount = Mathf.Min(gachaMaxCount, remainingMonsters);
		}

		return Mathf.Min(gachaMaxCount, resNum / this.Gacha.Price);
	}

	/// <summary>
	/// A lucky package makes one pull free, so one Price is added to the budget first, and a limit
	/// of -1 means no roll limit. For example, 45 coins at Price 5 with the package give 50 / 5 =
	/// 10, and RollRest 3 lowers that to 3.
	/// </summary>
	private int GetDeluxeGachaMultiCount(int resNum, int limit) {
		int gachaMaxCount = 10;

		if(this.Gacha.LuckyPackage == 1)
		{
			resNum		+= this.Gacha.Price;
		}

		if(limit != -1) {
			gachaMaxCount = Mathf.Min(gachaMaxCount, limit);
		}

		return Mathf.Min(gachaMaxCount, resNum/this.Gacha.Price);
	}

	/// <summary>
	/// Toggles the gift panel every second, one second hidden and one second shown, until
	/// SetupMonsters or RequestMenuClose stops it.
	/// </summary>
	private IEnumerator GiftPanelAnimation() {
		while(true) {
			yield return new WaitForSeconds(1.0f);
			Hide(gift);
			yield return new WaitForSeconds(1.0f);
			Show(gift);
		}
	}

	/// <summary>
	/// The first message change happens at once, and after that the message changes every five
	/// seconds.
	/// </summary>
	private IEnumerator ShowExplainText() {
		while(true) {
			ChangeGachaMessage();
			yield return new WaitForSeconds(5.0f);
		}
	}

	private void OnClickLarge() {
		// The large button pulls BigSummonCount monsters only for the big gacha; every other type
		// it is shown for rolls once.
		int maxCount = this.Gacha.GachaType == ConstGacha.TYPE_BIG ? this.Gacha.BigSummonCount : 1;
		CheckRollGacha(maxCount);
	}

	private void OnClick() {
		CheckRollGacha(1);
	}

	/// <summary>
	/// The multi count is recomputed at click time from the current balance rather than taken from
	/// the button label; for any type not listed it stays 0.
	/// </summary>
	private void OnClickMulti() {
		int gachaMaxCount = 0;
		//部分ガチャのマルチの処理
		switch (Gacha.GachaType)
		{
			//友情コインガチャ
			case 1:
				gachaMaxCount = GetGachaMultiCount(1);
				break;
			//伝説ガチャ
			case 4:
				gachaMaxCount = GetGachaMultiCount(4);
				break;
			//モンスタースペシャルガチャ
			case 8:
				gachaMaxCount = GetBoxSpecialGachaMultiCount(PlayerDataUtility.PlayerParameter.PurpleCoin);
				// Before the multi roll, these cases overwrite serviceType with fixed values, and
				// DoRollGacha then copies that value into the request.
				serviceType = 6;
				break;
			//デラックス煌きのガチャ
			case 6:
				var rainbowCoin			= PlayerDataUtility.PlayerParameter.RainbowCoin;					//ITS所持数
				gachaMaxCount		= this.GetDeluxeGachaMultiCount(rainbowCoin, this.Gacha.RollRest);		//Set max count of multi gacha
				if (Gacha.RollRest > 0) {
					serviceType = 5;
				}
				break;
				
		}
		CheckRollGacha(gachaMaxCount);
	}

	/// <summary>
	/// The gate is cleared before RollGacha so that a second tap cannot open a second dialog; each
	/// path that finishes or cancels sets it back.
	/// </summary>
	private void CheckRollGacha(int count) {
		if (this.canRollGacha) {
			this.canRollGacha = false;
			RollGacha(count);
		}
	}

	private void RollGacha(int count) {	
		// While a roll request is still running, the gate stays closed until the monster status
		// callback of that roll reopens it.
		if(this.isBusy) {
			return;
		}

		// The big and premium gachas skip the free monster slot check; the other types need at
		// least one free slot, and without it the gate reopens and nothing is sent.
		if(Gacha.GachaType != ConstGacha.TYPE_BIG && Gacha.GachaType != ConstGacha.TYPE_PREMIUM)
		{
			if(MonsterTeamUtility.CheckMonsterSlotsAvailable(1)==false)
			{
				canRollGacha = true;
				return;
			}
		}

		// Price rules: tickets cost one each, the premium first-time service uses FirstPrice, and
		// a normal gacha with a service other than 0 is free.
		int price = this.Gacha.Price;
		var isFriendshipDiscount = false;
		if (this.resourceType == ConstResourceType.GACHA_TICKET || this.resourceType == ConstResourceType.DELUXE_TICKET) {
			price = 1;
		} else if (this.serviceType == ConstGacha.SERVICE_PREMIUM_FIRST) {
			price = this.Gacha.FirstPrice; 
		}
		if (this.Gacha.GachaType == ConstGacha.TYPE_NORMAL && this.serviceType != 0) {
			price = 0;
			isFriendshipDiscount = true;
		}

		// For example, a deluxe roll at Price 5, count 10 and LuckyPackage 1 costs 50 − 5 = 45,
		// the same amount the multi button showed.
		int totalPrice = (price * count);
		//Multiではラッキーパッケージを利用可能時は、一個を除いた金額を払う
		if (this.Gacha.GachaType == ConstGacha.TYPE_DELUXE && count != 1 &&(this.Gacha.LuckyPackage == 1))
		{
			totalPrice = totalPrice - price;
		}

		// A free normal roll skips the balance check entirely; otherwise a balance below
		// totalPrice opens a shortage dialog instead of rolling.
		if(PlayerDataUtility.PlayerParameter.GetNumResources(resourceType) < totalPrice && !isFriendshipDiscount) {
			switch (this.resourceType) {
				//虹コイン
				case ConstResourceType.RAINBOW_COIN:
					ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(ModalDialog.Button.YesNo,
																							StaticMessage.GetMessage("$_GACHA_LACK_RAINBOW_COIN"),
																							StaticMessage.GetMessage("$_GACHA_BUY"), StaticMessage.GetMessage("$_CANCEL"),
					() =>
					{
						canRollGacha				= true;
						HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Shop);
					},
					() =>
					{
						canRollGacha				= true;
					});
					ModalDialog.Small.Open(param);
					break;
				//友情コイン
				case ConstResourceType.FRIENDSHIP_COIN:
					ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_GACHA_LACK_FRIENDSHIP_COIN"), 
					() => 
					{
						canRollGacha				= true;
					}));
					break;
				//伝説コイン
				case ConstResourceType.PURPLE_COIN:
					ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_GACHA_LACK_PURPLE_COIN"), 
					() => 
					{
						canRollGacha				= true;
					}));
					break;
				// Any other resource type, tickets included, only logs the type here.
				default:
					Debug.Log("Resource Type Error:" + resourceType);
					break;
			}
			return;
		}
		string message;
		// Paid rolls always ask for confirmation with the total and its item name; DoRollGacha
		// runs only from the Yes callback.
		switch (this.resourceType) {
			//虹コイン・伝説コイン・ガチャチケット
			case ConstResourceType.RAINBOW_COIN:
			case ConstResourceType.PURPLE_COIN:
			case ConstResourceType.GACHA_TICKET:
			case ConstResourceType.DELUXE_TICKET:
				message				= string.Format(StaticMessage.GetMessage("$_GACHA_ROLL_CONFIRM"), 
												CommonUtils.FormatPrice(totalPrice, CommonUtils.GetItemName(this.resourceType)));
				ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(ModalDialog.Button.YesNo,
																						message,
																						StaticMessage.GetMessage("$_GACHA_BUTTON_DO"),
																						StaticMessage.GetMessage("$_CANCEL"),
				() =>
				{
					canRollGacha				= true;
					DoRollGacha(count, totalPrice);
				},
				() =>
				{
					canRollGacha				= true;
				});
				ModalDialog.Small.Open(param);
				break;
			//友情コイン
			case ConstResourceType.FRIENDSHIP_COIN:
				// A free normal roll (total 0) skips the dialog and starts at once.
				if (0 < totalPrice) {
					message				= string.Format(StaticMessage.GetMessage("$_GACHA_ROLL_CONFIRM"), 
											CommonUtils.FormatPrice(totalPrice, CommonUtils.GetItemName(this.resourceType)));
					param				= new ModalDialog.ResponseParameter(ModalDialog.Button.YesNo,
																			message,
																			StaticMessage.GetMessage("$_GACHA_BUTTON_DO"),
																			StaticMessage.GetMessage("$_CANCEL"),
					() =>
					{
						canRollGacha			= true;
						DoRollGacha(count, totalPrice);
					},
					() =>
					{
						canRollGacha			= true;
					});
					ModalDialog.Small.Open(param);
				} else {
					DoRollGacha(count, totalPrice);
				}
				break;
			default:
				Debug.Log("Resource Type Error:" + resourceType);
				break;
		}
	}

	/// <summary>
	/// Saves the count, resource, service and price at confirm time, because serviceType and Gacha
	/// can change later in the network callbacks.
	/// </summary>
	private void DoRollGacha(int count, int price) {
		requestParamBak	= new RequestParameter(count, resourceType, serviceType, price);
		StartCoroutine(RollGacha());
	}

	/// <summary>
	/// Reads the saved request, so it holds a value only after DoRollGacha has run at least once.
	/// </summary>
	public override int	ResourceType
	{
		get
		{
			return requestParamBak.ResourceType;
		}
	}
	
	public override int	Price
	{
		get
		{
			return requestParamBak.Price;
		}
	}


	private void LogGachaResults(List<MessageMonsterInfo> monsters) {
		// A null monster list is skipped; otherwise each granted monster is reported as a summon
		// benefit.
		if(monsters != null) {
			foreach(MessageMonsterInfo monster in monsters) {
				AnalyticsManager.BenefitMonsterGranted(monster, AnalyticsManager.BenefitSource.SUMMON);
			}
		}
	}


	protected override IEnumerator SendRollGachaRequest() {
		// Blocks input for one second and marks the panel busy, so RollGacha refuses new rolls
		// until the status callback clears isBusy.
		InputBlocker.Instance.TimerLock(1.0f);
		isBusy = true;

		AnalyticsManager.Summon(this.Gacha.GachaType, this.Gacha.GachaId, this.requestParamBak.Count, this.requestParamBak.ResourceType, this.requestParamBak.Price);
		switch (Gacha.GachaType) {
			//プレミアムチケットガチャ,
			//無料ガチャ
			//豪華ガチャ,
			//伝説ガチャ,
			//デラックス煌きの
			case 1:
			case 2:
			case 3:
			case 4:
			case 6:
				// Normal list types queue the roll request and then a list refresh, so Gacha and
				// serviceType can be replaced with the server's data after the roll.
				MessageRollGachaRequest request		= new MessageRollGachaRequest(Gacha.GachaId, requestParamBak.Count, requestParamBak.ResourceType, requestParamBak.ServiceType, requestParamBak.Price);
				NetworkManager.Controller.AddRequest(request, (response) => {
					var rollGachaResponse		= response as MessageRollGachaResponse;
					responseParamBak.Result		= rollGachaResponse.Result;
					responseParamBak.Monsters	= rollGachaResponse.Monsters;
					// After a normal roll, the cached monster info for this gacha id is set to
					// null.
					MessageCacheData.SetGachaMonsterInfo(Gacha.GachaId, null);
					if(rollGachaResponse.Result == ResultCode.SUCCESS) {
						LogGachaResults(rollGachaResponse.Monsters);
					}

				});

				var reqGacha = new MessageGetGachaListRequest();
				NetworkManager.Controller.AddRequest(reqGacha, (response2) => {
					var gachaResponse		= response2 as MessageGetGachaListResponse;
					if(gachaResponse.Result == ResultCode.SUCCESS) {
						UpdateGachaData(gachaResponse);
					}
				});
				break;
			//モンスタースペシャルガチャ, //幸運の煌きのガチャ
			case 8:
			case 9:
				MessageRollBoxGachaRequest requestBoxGacha = new MessageRollBoxGachaRequest(Gacha.GachaId, requestParamBak.Count, requestParamBak.ResourceType, requestParamBak.Price);
				NetworkManager.Controller.AddRequest(requestBoxGacha, (response) => {
					var rollGachaResponse = response as MessageRollBoxGachaResponse;
					responseParamBak.Result	= rollGachaResponse.Result;
					responseParamBak.Monsters = rollGachaResponse.Monsters;
					if(rollGachaResponse.Result == ResultCode.SUCCESS) {
						LogGachaResults(rollGachaResponse.Monsters);
						// A successful box roll returns the new supply flag, monster ids and
						// remaining counts, which replace the local copies and the cache for this
						// gacha id.
						supplyButtonEnable = rollGachaResponse.SupplyButtonEnable;

						boxGachaIdList = rollGachaResponse.GachaMonsters.ConvertAll(x=>x.MonsterId);
						boxGachaCounts = rollGachaResponse.MonsterCounts;
						MessageCacheData.SetGachaMonsterInfo(Gacha.GachaId, boxGachaIdList);
						MessageCacheData.SetGachaMonsterCount(Gacha.GachaId, boxGachaCounts);
					}
				});

				var reqBoxGacha = new MessageGetBoxGachaListRequest();
				NetworkManager.Controller.AddRequest(reqBoxGacha, (response2) => {
					var gachaResponse = response2 as MessageGetBoxGachaListResponse;
					// This check reads the result saved by the roll callback above, so it depends
					// on that callback having run first; the box data is updated only when both
					// requests succeeded.
					if(responseParamBak.Result == ResultCode.SUCCESS && gachaResponse.Result == ResultCode.SUCCESS) {
						UpdateBoxGachaData(gachaResponse);
					}

				});
				
				break;

		}

		// Runs after the player's monster status is refreshed: UpdateView redraws with the new
		// balances and any refreshed Gacha, and on success the demo starts and the gacha, shop and
		// charge caches expire.
		PlayerUpdater.AddRequestMonsterStatus((success) => {
            bool isRoll = (requestParamBak.ServiceType == 0 && requestParamBak.Price <= PlayerDataUtility.PlayerParameter.GetNumResources(requestParamBak.ResourceType));
			this.UpdateView();
			if (responseParamBak.Result == ResultCode.SUCCESS) {
				GachaUtility.Demo.Setup(this.Gacha.GachaType, this.responseParamBak.Monsters, null, false);
				MessageCacheData.SetExpired(MessageCacheData.Key.Gacha);
				MessageCacheData.SetExpired(MessageCacheData.Key.Shop);
				MessageCacheData.SetExpired(MessageCacheData.Key.ScCharge);
				// After a free timed, daily or premium first-time roll, the GACHA_FREE bit is
				// cleared in the cached status response, if one is cached.
				var isNewsIcon = requestParamBak.ServiceType == ConstGacha.SERVICE_LUNCH 
					|| requestParamBak.ServiceType == ConstGacha.SERVICE_DINNER 
					|| requestParamBak.ServiceType == ConstGacha.SERVICE_DAILY 
					|| requestParamBak.ServiceType == ConstGacha.SERVICE_PREMIUM_FIRST;
				if (isNewsIcon) {
					var news = MessageCacheData.Get<MessageGetStatusResponse>(MessageCacheData.Key.News);
					if (news != null) {
						news.Flags			= BitUtility.Reset(news.Flags, ConstStatusFlag.GACHA_FREE);
					}
				}
			} else {
				// On a failed roll, no demo is set up and only the camera is sent back.
				GachaUtility.Demo.ReturnCameraPos();
			}
			// Clears the busy flag and reopens the gate for every outcome, so the panel is usable
			// again after success or failure.
			isBusy 		= false;
			if(!canRollGacha) {	
				canRollGacha = true;
			}
		});

		// ガチャロール
		yield return StartCoroutine(ServerConnection.PostRequest());

		//デラックスガチャスーパーレア引いたら
		if (Gacha.GachaType == ConstGacha.TYPE_DELUXE && Gacha.RollRest == 0) {
			HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Gacha);
		}

		//Reload to force show new box gacha thumbnails when successfully finished box gachas with remaining quantity
		if (responseParamBak.Result == ConstResultCode.ROLL_GACHA_MONSTER_EMPTY && Gacha.GachaType == ConstGacha.TYPE_BOX_DELUXE) {
			HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Gacha);
		}
	}

	/// <summary>
	/// Replaces Gacha with the refreshed entry of the same type and resets serviceType from the
	/// list's service fields; without a matching entry both stay as they were.
	/// </summary>
	private void UpdateGachaData(MessageGetGachaListResponse gachaListResponse) {
		var gacha = gachaListResponse.Gachas.Where(delegate (MessageGachaInfo info) { return info.GachaType == Gacha.GachaType; }).FirstOrDefault();
		if (gacha != null) {
			UpdateGachaInfo(gacha); //Update Gacha variable
			switch(Gacha.GachaType) {
				//プレミアム
				case 2:
					serviceType = gachaListResponse.FirstService;
					break;

				//通常
				case 1:
					serviceType = gachaListResponse.TimeService;
					break;

				//その他初期セット
				default:
					serviceType = ConstGacha.SERVICE_NONE;
					break;
			}
		}
	}

	/// <summary>
	/// Looks up the refreshed entry of the current box type; without one, neither the cache nor
	/// Gacha changes.
	/// </summary>
	private void UpdateBoxGachaData(MessageGetBoxGachaListResponse gachaListResponse) {
		var boxGacha = gachaListResponse.BoxGachas.Where(delegate (MessageBoxGachaInfo info) { return info.GachaType == Gacha.GachaType; }).FirstOrDefault();
			
		if(boxGacha == null) {
			return;
		}
		
		// Copies the counts from the roll response onto the refreshed entry before it is cached,
		// so the cache and boxGachaCounts hold the same numbers.
		boxGacha.MonsterCounts = boxGachaCounts;

		boxGacha.SupplyButtonEnable = supplyButtonEnable; // boxGacha.SupplyButtonEnable is not returned on this last box gacha's remaining monsters
		MessageCacheData.Add(MessageCacheData.Key.BoxGacha, gachaListResponse);
		if(boxGacha == null) {
			return;
		}

		// Rebuilds the common MessageGachaInfo with the same fixed values InitGachaInfo uses, so
		// the redraw after the roll treats it the same way.
		var gacha = new MessageGachaInfo(boxGacha.GachaId, boxGacha.GachaType, 0, boxGacha.Price, -1, 0, new MessagePresentGroupInfo(),
					boxGacha.PickupMonsters, boxGacha.EndAt, boxGacha.ExplainList, 0, false);

		if(gacha != null) {
			UpdateGachaInfo(gacha); //Update Gacha variable
			serviceType = 0;
		}

		//Supply Button visibility.
		if(Gacha.GachaType == ConstGacha.TYPE_BOX_SPECIAL) {
			UpdateSupplyMonsterButton(supplyButtonEnable);
		}
	}

	/// <summary>
	/// A present counts only with a nonzero group id and at least one item; this reads Gacha.Gift,
	/// so Gacha must not be null.
	/// </summary>
	private bool HasGachaPresent() {
		if (Gacha.Gift.PresentGroupId != 0 && 0 < Gacha.Gift.Items.Count) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stepping i back after RemoveAt makes the loop check the entry that moved into that slot, so
	/// runs of empties are removed too: ["a", "", "", "b"] becomes ["a", "b"].
	/// </summary>
	private void RemoveEmptyMessage() {
		for(int i=0; i<this.Gacha.ExplainList.Count; i++) {
			if(this.Gacha.ExplainList[i].Equals(string.Empty)) {
				this.Gacha.ExplainList.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Moves forward and wraps to 0 after the last entry; with 3 messages the index goes 2 → 0 → 1
	/// → 2 → 0.
	/// </summary>
	private void ChangeGachaMessage() {
		if (gachaMessageIndex < Gacha.ExplainList.Count - 1) {
			gachaMessageIndex++;
		} else {
			gachaMessageIndex = 0;
		}
		gachaMessage.Text = Gacha.ExplainList[gachaMessageIndex];
	}

	/*
		それぞれのガチャ種類によって、
		ガチャの画像変更
	*/
	private void SetGachaCaption(string image)
	{
		// Searches the sprite states for one whose name matches and selects the first match; with
		// no match the caption keeps its current state.
		for(int i = 0 ; i < caption.states.Length ; i++)
		{
			if(caption.states[i].name.Equals(image))
			{
				caption.SetState(i);
				break;
			}
		}
	}	

	private void SetTicketImage(int gachaType)
	{
		
		// Premium selects ticket sprite state 0 and deluxe selects state 1; any other type leaves
		// the sprite unchanged.
		switch(gachaType)
		{
			case ConstGacha.TYPE_PREMIUM:
				this.ownCoinDualImage.SetState(0);
				break;
			case ConstGacha.TYPE_DELUXE:
				this.ownCoinDualImage.SetState(1);
				break;
			default:
				break;
		}
	}

	private void SetCoinImage(int gachaType)
	{
		// Sets the single coin sprite: the big and box deluxe gachas share state 0, special uses
		// 1, normal uses 2, and other types leave it unchanged.
		switch(gachaType)
		{
			case ConstGacha.TYPE_BIG:
			case ConstGacha.TYPE_BOX_DELUXE:
				this.ownCoinSingleImage.SetState(0);
				break;
			case ConstGacha.TYPE_SPECIAL:
				this.ownCoinSingleImage.SetState(1);
				break;
			case ConstGacha.TYPE_NORMAL:
				this.ownCoinSingleImage.SetState(2);
				break;
			default:
				break;
		}
	}

	public override void OnBackButton() {
		// The back button always returns to the gacha menu.
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Gacha);
	}

	private void OnMonsterListButton() {
		// Hands the gacha id, type and current supply flag to the monster list screen through
		// ParamBank, together with 0 and an empty list.
		ParamBank.Put(ParamBank.Key.GachaMonsterListInfo, new GachaMonsterListParameter(Gacha.GachaId, Gacha.GachaType, supplyButtonEnable, 0, new List<int>()));
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.GachaMonsterList);
	}

	private void OnMonsterSupplyButton() {
		// The supply request is sent only from the Yes callback; No closes the dialog and does
		// nothing.
		ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(ModalDialog.Button.YesNo,
																				StaticMessage.GetMessage("$_GACHA_MONSTER_SUPPLY_CONFIRM"), //補充を行いますか
																				StaticMessage.GetMessage("$_MODALDIALOG_YES"), 
																				StaticMessage.GetMessage("$_MODALDIALOG_NO"),
                                                () => 
													{																				
														var request2 = new MessageSupplyBoxGachaMonsterRequest(Gacha.GachaId);
														NetworkManager.Controller.AddRequest(request2, (response) => {
															var supplyBoxGachaResponse = response as MessageSupplyBoxGachaMonsterResponse;
															// After a successful supply the button is disabled,
															// the new ids and counts replace the local lists and
															// both caches, and the view is drawn again.
															if(supplyBoxGachaResponse.Result == ResultCode.SUCCESS) {
																supplyButtonEnable = 0;
																UpdateSupplyMonsterButton(supplyButtonEnable);

																boxGachaIdList = supplyBoxGachaResponse.GachaMonsters.ConvertAll(x => x.MonsterId);
																boxGachaCounts = supplyBoxGachaResponse.MonsterCounts;
																MessageCacheData.SetGachaMonsterInfo(Gacha.GachaId, boxGachaIdList);
																MessageCacheData.SetGachaMonsterCount(Gacha.GachaId, boxGachaCounts);
																UpdateBoxGachaCacheData(supplyBoxGachaResponse, supplyButtonEnable);
																UpdateView();
															}
														});
														// The supply request is posted right away, outside
														// the roll flow, so it does not use the canRollGacha
														// or isBusy guards.
														NetworkManager.Controller.PostRequest();
													},
												() => 
													{
													});
		ModalDialog.Small.Open(param);
		
	}

	/// <summary>
	/// Changes the cached box list in place for entries of the current type, so a later open from
	/// the cache shows the supplied state; when nothing is cached, nothing changes.
	/// </summary>
	private void UpdateBoxGachaCacheData(MessageSupplyBoxGachaMonsterResponse response, int supplyButtonEnable) {
		var boxGachaCache = MessageCacheData.Get<MessageGetBoxGachaListResponse>(MessageCacheData.Key.BoxGacha);
		if (boxGachaCache != null) {
			foreach (var boxGacha in boxGachaCache.BoxGachas)
					    {
							if(boxGacha.GachaType == Gacha.GachaType) {
								boxGacha.SupplyButtonEnable = supplyButtonEnable;
								boxGacha.GachaMonsters = response.GachaMonsters;
								boxGacha.MonsterCounts = response.MonsterCounts;
							}
					    }
		}
	}
}
