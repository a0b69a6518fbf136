/*
 * Drives one gacha banner panel. Setup stores the menu and gacha info, UpdateView fills the
 * caption, price buttons and balances for the gacha type, and SetupMonsters pairs each pickup
 * monster with its evolved form and starts the looping animations. Button handlers pick a roll
 * count, and RollGacha checks the balance for the resource chosen in UpdateView, then opens a
 * confirm or shortage dialog. A confirmed roll goes out through GachaMenu, and GachaMenu's
 * canRollGacha flag blocks repeated taps until a dialog answers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class GachaPanel : MonoBehaviour {

	/// <summary>
	/// Loops forever, one step every five seconds. With several pickups it slides the current
	/// monster out and the next one in, wrapping the index (3 monsters: 2 goes to 3, then back to
	/// 0). With one pickup it runs two overlapping evolutions: at once the evolved form turns back
	/// to the base, and 1.8 s later the base evolves again.
	/// </summary>
	private IEnumerator MonsterPanelAnimation()
	{
		int currentIndex = 0;
		while (true) {
			yield return new WaitForSeconds (5.0f);
			
			if (monsters.Count > 1) {
				DismissMonster (currentIndex);
				currentIndex++;
				if (monsters.Count <= currentIndex) {
					currentIndex = 0;
				}
				BringInMonster (currentIndex);
			} else {
				var before 		= monsters[0].Value;
				var after 		= evolutionMonsters[0].Value;
				var beforeRow	= monsters[0].Key;
				var afterRow	= evolutionMonsters[0].Key;
				// The arguments are reversed here: the evolved panel fades out, the base row is
				// redrawn, and the "before" title replaces the "after" title.
				StartCoroutine(EvolutionGameObject(after, 	before, beforeRow, monsterEvolutionAfter, 	monsterEvolutionBefore,	0.0f));
				StartCoroutine(EvolutionGameObject(before, 	after, afterRow, monsterEvolutionBefore,  	monsterEvolutionAfter,	1.8f));
			}

		}
	}
	
	/// <summary>
	/// Starts a monster on stage. It shows the "before" title, draws the base stats, and places the
	/// panel at x = 800. It then slides the panel to 0 in 0.3 s and plays the evolution 1.5 s after
	/// that. The delegate reads the lists again by the captured index when the slide ends.
	/// </summary>
	private void BringInMonster(int index)
	{
		if (index < monsters.Count) {
			Hide(monsterEvolutionAfter);
			monsterEvolutionBefore.animation.Play();

			var pair = monsters [index];
			var monsterRow = pair.Key;
			var monster = pair.Value;

			DrawMonsterParameter (monsterRow);

			var target = monster.gameObject;
			Show(target);
			target.SetActive (true);
			target.transform.localPosition = new Vector3 (800, 0, 0);
			
			StartCoroutine (MoveGameObject (target, 0, 0.3f, delegate  {
				var mB = monsters[index].Value;
				var mA = evolutionMonsters[index].Value;
				var aR = evolutionMonsters[index].Key;
				StartCoroutine (EvolutionGameObject(mB, mA, aR, monsterEvolutionBefore, monsterEvolutionAfter, 1.5f));
			}));
		}
	}
	
	/// <summary>
	/// Slides out the evolved panel, not the base one, because by dismissal time the evolution has
	/// replaced the base on screen. It also clears flag [0], so the next DrawMonsterParameter shows
	/// base stats and advances the message. The bounds check against monsters also covers
	/// evolutionMonsters, because SetupMonsters adds to both lists in pairs.
	/// </summary>
	private void DismissMonster(int index)
	{
		if (index < monsters.Count) {
			var pair = evolutionMonsters [index];
			isEvolutionAfter[0] = false;
			var target = pair.Value.gameObject;
			StartCoroutine (MoveGameObject (target, -800, 0.3f, delegate {
				Hide(target);
			}));
		}
	}

	/// <summary>
	/// Sets the name, then chooses the stats text by the evolution flag. Slot [0] serves the
	/// multi-monster carousel and slot [1] the single-monster toggle. Only base-form draws advance
	/// the explanation message.
	/// </summary>
	private void DrawMonsterParameter(DataMonsterRow monsterRow)
	{
		monsterNameText.Text = MonsterViewName.Name (monsterRow);
		if (monsters.Count > 1) {
			if (isEvolutionAfter [0]) {
				SetMonsterParameterEvolution (monsterRow);
			} else {
				ChangeGachaMessage();
				SetMonsterParameter (monsterRow);
			}
		} else {
			if (isEvolutionAfter [1]) {
				SetMonsterParameterEvolution (monsterRow);
			} else {
				ChangeGachaMessage();
				SetMonsterParameter (monsterRow);
			}
		}
	}

	private void SetMonsterParameter(DataMonsterRow monsterRow)
	{
		var skillRow = DataTableUtility.GetSkillData (monsterRow.skill_id);
		monsterParameterText.Text = string.Format (StaticMessage.GetMessage ("$_GACHA_MONSTER_PARAMETERS"), monsterRow.last_hp, monsterRow.last_attack, MonsterViewName.Name (skillRow));
	}

	private void SetMonsterParameterEvolution(DataMonsterRow monsterRow)
	{
		var leaderRow = DataTableUtility.GetLeaderSkillData (monsterRow.leader_skill_id);
		monsterParameterText.Text = string.Format (StaticMessage.GetMessage ("$_GACHA_MONSTER_PARAMETERS_EVOLUTION"), monsterRow.last_hp, monsterRow.last_attack, MonsterViewName.Name (leaderRow));
	}

	/// <summary>
	/// Moves obj linearly along local x from its current position to end over sec seconds, keeping
	/// y and z. For example, from 800 to 0 over 0.3 s, it is at 400 after 0.15 s. The ratio is
	/// clamped to 1, so the frame that passes the deadline puts obj exactly at end before the loop
	/// exits and callback runs.
	/// </summary>
	private IEnumerator MoveGameObject(GameObject obj, float end, float sec, MoveEndCallback callback)
	{
		float sta = obj.transform.localPosition.x;
		float startTime = Time.time;
		while (true) {
			float div = Mathf.Min (1.0f, (Time.time - startTime) / sec);

			Vector3 pos = obj.transform.localPosition;
			float x = sta + ((end - sta) * div);
			obj.transform.localPosition = new Vector3 (x, pos.y, pos.z);
			
			if (startTime + sec < Time.time) {
				break;
			}
			yield return true;
		}
		if (callback != null) {
			callback ();
		}
	}

	/// <summary>
	/// After waitSec, it plays the out clip on before and polls each frame until the clip stops,
	/// then hides before. Next it updates the evolution flag, swaps the titles, redraws stats for
	/// afterRow and plays the in clip on after. The flag has to change before DrawMonsterParameter,
	/// because that call reads it to choose leader-skill or normal-skill text.
	/// </summary>
	private IEnumerator EvolutionGameObject(GameObject before, GameObject after, DataMonsterRow afterRow, GameObject hideEvolutionTitle, GameObject showEvolutionTitle, float waitSec)
	{
		yield return new WaitForSeconds (waitSec);

		before.animation.Play("gacha_evo_out");
		while (true) {
			if (!before.animation.isPlaying) {
				Hide(before);
				break;
			}
			yield return true;
		}

		if (monsters.Count > 1) {
			isEvolutionAfter[0] = true;
		} else {
			// In the single-monster case the flag flips on every call, so the two staggered
			// coroutines in MonsterPanelAnimation alternate between evolved and base text.
			if (isEvolutionAfter [1])
				isEvolutionAfter [1] = false;
			else
				isEvolutionAfter [1] = true;
		}
		Hide(hideEvolutionTitle);
		showEvolutionTitle.animation.Play();
		DrawMonsterParameter (afterRow);
		after.animation.Play("gacha_evo_in");
	}

	/// <summary>
	/// Blinks the gift badge: hidden for one second, then shown for one second, without end.
	/// </summary>
	private IEnumerator GiftPanelAnimation()
	{
		while (true) {
			yield return new WaitForSeconds (1.0f);
			gift.gameObject.transform.localScale = Vector3.zero;
			yield return new WaitForSeconds (1.0f);
			gift.gameObject.transform.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// The large button rolls BigSummonCount times for a big gacha and once for every other type.
	/// </summary>
	private void OnClickLarge()
	{
		var multiCount = (Gacha.GachaType == ConstGacha.TYPE_BIG) ? Gacha.BigSummonCount : 1;
		CheckRollGacha (multiCount);
	}

	private void OnClick()
	{
		CheckRollGacha (1);
	}

	/// <summary>
	/// The multi count is whatever the player's balance allows. Gacha types other than special and
	/// deluxe leave it at 0. A deluxe multi roll while RollRest is above 0 sends serviceType 5, and
	/// that value stays in the field after this call.
	/// </summary>
	private void OnClickMulti()
	{
		var multiCount = 0;
		if (Gacha.GachaType == ConstGacha.TYPE_SPECIAL) {
			multiCount = GetSpecialMultiCount ();
		}
		else if (Gacha.GachaType == ConstGacha.TYPE_DELUXE) {
			var rainbow = PlayerDataUtility.PlayerParameter.RainbowCoin;
			multiCount = GetDeluxeMultiCount(rainbow, Gacha.RollRest);
			
			if (Gacha.RollRest > 0) {
				serviceType = 5;
			}
		}
		CheckRollGacha (multiCount);
	}

	/// <summary>
	/// canRollGacha is shared with GachaMenu and acts as a tap lock. It is cleared here and set
	/// back by the dialog callbacks in RollGacha.
	/// </summary>
	private void CheckRollGacha(int count)
	{
		if (gachaMenu.canRollGacha) {
			gachaMenu.canRollGacha = false;
			RollGacha(count);
		}
	}

	private void RollGacha(int count)
	{
		if (gachaMenu.isBusy) {
			return;
		}

		// Tickets cost one per roll whatever Gacha.Price is. First-service mode (serviceType 1,
		// set by UpdateView for premium) uses FirstPrice instead.
		var price = Gacha.Price;
		if (resourceType == ConstResourceType.GACHA_TICKET || resourceType == ConstResourceType.DELUXE_TICKET)
			price = 1;
		if (serviceType == 1)
			price = Gacha.FirstPrice;
		var totalPrice = price * count;
		
		// The lucky package makes one roll of a deluxe multi-roll free. For example, Price 50 and
		// count 3 give 150 - 50 = 100.
		if (Gacha.GachaType == ConstGacha.TYPE_DELUXE && count != 1 && Gacha.LuckyPackage == 1) {
			totalPrice -= price;
		}
		
		// The balance is read for the same resourceType that UpdateView chose, so UpdateView has
		// to run before any button press.
		if (PlayerDataUtility.PlayerParameter.GetNumResources(resourceType) < totalPrice)
		{
			switch ( resourceType )
			{
			// Short of rainbow coin: Yes re-enables rolling and opens the shop menu, and No only
			// re-enables rolling.
			case ConstResourceType.RAINBOW_COIN:
				var rainbowCoin = new ModalDialog.ResponseParameter(
					ModalDialog.Button.YesNo, 
					StaticMessage.GetMessage("$_GACHA_LACK_RAINBOW_COIN"),
					StaticMessage.GetMessage("$_GACHA_BUY"),
					StaticMessage.GetMessage("$_CANCEL"), 
					delegate () {
						gachaMenu.canRollGacha = true;
						HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.Shop );
					},
					delegate () {
						gachaMenu.canRollGacha = true;
					}
				);
				ModalDialog.Small.Open( rainbowCoin );
				break;
			// Short of purple coin: a single-button notice that only re-enables rolling.
			case ConstResourceType.PURPLE_COIN:
				var lackPurpleCoin = new ModalDialog.ResponseParameter(
					StaticMessage.GetMessage("$_GACHA_LACK_PURPLE_COIN"),
					delegate () {
						gachaMenu.canRollGacha = true;
					}
				);
				ModalDialog.Small.Open( lackPurpleCoin );
				break;
			default:
				Debug.Log("Resource Type Error:" + resourceType);
				break;
			}
		}
		else
		{
			switch ( resourceType )
			{
			case ConstResourceType.GACHA_TICKET:
			case ConstResourceType.DELUXE_TICKET:
			case ConstResourceType.RAINBOW_COIN:
			case ConstResourceType.PURPLE_COIN:
				// The confirm text shows the total after any discount, and that same totalPrice is
				// sent with the request.
				string confirm = string.Format(StaticMessage.GetMessage("$_GACHA_ROLL_CONFIRM"), CommonUtils.FormatPrice(totalPrice, CommonUtils.GetItemName(resourceType)));
				var rainbowCoin = new ModalDialog.ResponseParameter(
					ModalDialog.Button.YesNo,
					confirm,
					StaticMessage.GetMessage("$_GACHA_BUTTON_DO"),
					StaticMessage.GetMessage("$_CANCEL"), 
					delegate () {
						gachaMenu.canRollGacha = true;
						DoRollGacha(count, totalPrice);
					},
					delegate () {
						gachaMenu.canRollGacha = true;
					}
				);
				ModalDialog.Small.Open( rainbowCoin );
				break;
			default:
				Debug.Log("Resource Type Error:" + resourceType);
				break;
			}
		}
	}

	/// <summary>
	/// Builds the roll request from the current gacha id, count, resource, service type and price,
	/// and hands it to GachaMenu with the gacha info.
	/// </summary>
	private void DoRollGacha(int count, int price)
	{
		var request = new MessageRollGachaRequest (Gacha.GachaId, count, resourceType, serviceType, price);
		gachaMenu.SendRollGachaRequest (request, Gacha);
	}
	
	/// <summary>
	/// Set by Setup and UpdateGachaInfo. Every price, type and message lookup in this class reads
	/// from it.
	/// </summary>
	public MessageGachaInfo Gacha 
	{
		get; 
		private set; 
	}

	/// <summary>
	/// Instantiates a monster panel under the container, hidden by zero scale rather than
	/// deactivated.
	/// </summary>
	private GameObject CreateCacheMonsterPanel()
	{
		var go = Instantiate (monsterPanelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		go.transform.parent = monsterPanelContainer.transform;
		Hide (go);
		return go;
	}
	
	public GameObject monsterPanelPrefab;

	public SimSprite caption;
	public SpriteText titleText;

	public GameObject gachaCount;
	public SpriteText gachaCountText;

	public GameObject gift;
	public SpriteText giftText;

	public GameObject monsterPanelContainer;
	public SpriteText monsterNameText;
	public SpriteText monsterParameterText;
	public GameObject monsterEvolutionBefore;
	public GameObject monsterEvolutionAfter;

	public GameObject largeButton;
	public SpriteText largeButtonText;
	public SpriteText largeButtonDoText;

	public GameObject dualButton;
	public SpriteText dualButtonSingleText;
	public SpriteText dualButtonMultiText;
	public SpriteText dualButtonMultiDoText;

	public GameObject ownCoinDual;
	public SimSprite ownCoinDualImage;
	public SpriteText ownCoinDualTextRainbowCoin;
	public SpriteText ownCoinDualTextPremiumTicket;

	public GameObject ownCoinSingle;
	public SimSprite ownCoinSingleImage;
	public SpriteText ownCoinSingleText;

	public SpriteText gachaMessage;
	
	/// <summary>
	/// serviceType and resourceType are chosen in UpdateView and the click handlers, and read when
	/// the roll is priced and sent. Premium is the only branch in UpdateView that assigns
	/// serviceType.
	/// </summary>
	private GachaMenu gachaMenu;
	private int serviceType;
	private int resourceType;
	private string limitText;
	private int gachaMessageIndex;

	/// <summary>
	/// Called when MoveGameObject finishes a slide.
	/// </summary>
	private delegate void MoveEndCallback();
	
	/// <summary>
	/// Panels keyed by cache index. Base forms use index i and evolved forms use i plus the pickup
	/// count.
	/// </summary>
	private Dictionary<int, GameObject> cacheMonsterPanels = new Dictionary<int, GameObject>();
	/// <summary>
	/// [0] marks the carousel's shown form as evolved. [1] holds the single-monster toggle state.
	/// </summary>
	private bool[] isEvolutionAfter = new bool[2];
	/// <summary>
	/// Parallel lists: the same index holds a pickup's base row and panel in monsters and its
	/// evolved row and panel in evolutionMonsters.
	/// </summary>
	private List<KeyValuePair<DataMonsterRow, GameObject>> monsters = new List<KeyValuePair<DataMonsterRow, GameObject>>();
	private List<KeyValuePair<DataMonsterRow, GameObject>> evolutionMonsters	= new List<KeyValuePair<DataMonsterRow, GameObject>>();

	/// <summary>
	/// Creates panels for keys 0 to 9 in advance. With up to five pickups, base and evolved panels
	/// both fit in the cache.
	/// </summary>
	void Awake()
	{
		for( int i = 0; i < 10; ++i )
		{
			cacheMonsterPanels[i] = CreateCacheMonsterPanel();
		}
	}

	/// <summary>
	/// Creates and stores a panel for any key not yet cached, so larger pickup lists still get
	/// panels.
	/// </summary>
	GameObject GetCacheMonsterPanel(int index)
	{
		if (cacheMonsterPanels.ContainsKey (index) == false) {
			cacheMonsterPanels[index] = CreateCacheMonsterPanel();
		}
		return cacheMonsterPanels [index];
	}

	/// <summary>
	/// UpdateView runs before SetupMonsters, because it reorders the explanation list and sets
	/// gachaMessageIndex, both of which the first monster draw uses.
	/// </summary>
	public void Setup(GachaMenu gachaMenu, MessageGachaInfo gacha)
	{
		this.gachaMenu = gachaMenu;
		Gacha = gacha;
		UpdateView();
		SetupMonsters ();
		Hide (monsterEvolutionBefore);
		Hide (monsterEvolutionAfter);
	}

	/// <summary>
	/// Replaces the info without redrawing, so labels change only on the next UpdateView.
	/// </summary>
	public void UpdateGachaInfo(MessageGachaInfo gachaInfo)
	{
		Gacha = gachaInfo;
	}
	
	/// <summary>
	/// Builds the time-limit line, then fills caption, title, resource, button labels and balances
	/// for the gacha type. It also sets up or hides the gift text. Finally it sets the message
	/// index to the last entry, so the first ChangeGachaMessage wraps to entry 0.
	/// </summary>
	public void UpdateView()
	{
		System.DateTime endDate = DateTimeUtility.FromUnixTimeToLocalTime (Gacha.EndAt);
		limitText = string.Format (StaticMessage.GetMessage ("$_GACHA_TIME_LIMIT"), CommonUtils.FormatDate (endDate));
		switch (Gacha.GachaType) {
		case ConstGacha.TYPE_PREMIUM:
			caption.SetStateByName ("premium");
			titleText.Text = StaticMessage.GetMessage ("$_GACHA_TITLE_PREMIUM");
			serviceType = 0;
			Hide (gachaCount);
			Hide (dualButton);
			// Premium payment order: a held gacha ticket first, then the first-service price when
			// FirstService is above 0, else the regular rainbow-coin price.
			if(PlayerDataUtility.PlayerParameter.GachaTicket > 0) {
				resourceType = ConstResourceType.GACHA_TICKET;
				var price = CommonUtils.FormatPrice(1, "$_GACHA_TICKET");
				largeButtonText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price);
			} else if (0 < gachaMenu.response.FirstService) {
					serviceType = 1;
					resourceType = ConstResourceType.RAINBOW_COIN;
					var price = CommonUtils.FormatPrice(Gacha.FirstPrice, "$_RAINBOW_COIN");
					largeButtonText.Text = string.Format( StaticMessage.GetMessage( "$_GACHA_BUTTON_FIRST" ), price );
				} else {
					resourceType = ConstResourceType.RAINBOW_COIN;
					var price = CommonUtils.FormatPrice(Gacha.Price, "$_RAINBOW_COIN");
					largeButtonText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price);
				}
			largeButtonDoText.Text = StaticMessage.GetMessage("$_GACHA_BUTTON_DO");
			Hide (ownCoinSingle);
			ownCoinDualImage.SetStateByName("PremiumTicket");
			ownCoinDualTextRainbowCoin.Text = PlayerDataUtility.PlayerParameter.RainbowCoinString;
			ownCoinDualTextPremiumTicket.Text = PlayerDataUtility.PlayerParameter.GachaTicket.ToString();
			break;
		case ConstGacha.TYPE_BIG:
			caption.SetStateByName ("big");
			titleText.Text = StaticMessage.GetMessage ("$_GACHA_TITLE_BIG");
			Hide (gachaCount);
			Hide(dualButton);
			resourceType = ConstResourceType.RAINBOW_COIN;
			var multiCount = Gacha.BigSummonCount;
			// Big gacha shows the price of a full batch, Price × BigSummonCount.
			var bigPrice = CommonUtils.FormatPrice(Gacha.Price * multiCount, "$_RAINBOW_COIN");
			largeButtonText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), bigPrice);
			largeButtonDoText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_DO_MULTI"), multiCount);
			Hide (ownCoinDual);
			ownCoinSingleImage.SetStateByName("RainbowCoin");
			ownCoinSingleText.Text = PlayerDataUtility.PlayerParameter.RainbowCoinString;
			break;
		case ConstGacha.TYPE_SPECIAL:
			caption.SetStateByName ("special");
			titleText.Text = StaticMessage.GetMessage ("$_GACHA_TITLE_SPECIAL");
			// Inserts the limit line into Gacha's own list, so each UpdateView on the same info
			// adds another copy before empty entries are stripped.
			Gacha.ExplainList.Insert(0, limitText);
			RemoveEmptyMessage();
			Hide (gachaCount);
			var remain = PlayerDataUtility.PlayerParameter.PurpleCoin;
			var multiCountSpecial = GetMultiCount(remain);
			resourceType = ConstResourceType.PURPLE_COIN;
			var unit = StaticMessage.GetMessage("$_PURPLE_COIN");

			// The dual buttons appear only when the player can afford at least two rolls. For
			// example, Price 5 and 23 purple coins give 4, so the multi button shows 20. A count
			// of 0 or 1 uses the single large button.
			if (1 < multiCountSpecial) {
				Hide (largeButton);
				Show(dualButton);
				var price = CommonUtils.FormatPrice(Gacha.Price, unit);
				dualButtonSingleText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price);
				price = CommonUtils.FormatPrice(Gacha.Price * multiCountSpecial, unit);
				dualButtonMultiText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price);
				dualButtonMultiDoText.Text = string.Format (StaticMessage.GetMessage ("$_GACHA_BUTTON_DO_MULTI"), multiCountSpecial);
			} else {
				Hide (dualButton);
				Show(largeButton);
				var price = CommonUtils.FormatPrice(Gacha.Price, unit);
				largeButtonText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price);
				largeButtonDoText.Text = StaticMessage.GetMessage("$_GACHA_BUTTON_DO");
			}

			Hide (ownCoinDual);
			ownCoinSingleImage.SetStateByName("PurpleCoin");
			ownCoinSingleText.Text = remain.ToString();
			break;
		case ConstGacha.TYPE_DELUXE:
			caption.SetStateByName ("deluxe");
			titleText.Text = StaticMessage.GetMessage ("$_GACHA_TITLE_DELUXE");
			Gacha.ExplainList.Insert(0, limitText);
			RemoveEmptyMessage();
			if(Gacha.RollRest > 0 ) {
				gachaCountText.Text = string.Format (StaticMessage.GetMessage ("$_GACHA_COUNT"), Gacha.RollRest);
			} else {
				Hide (gachaCount);
			}
			// A held deluxe ticket takes priority and offers one ticket roll; only without one are
			// rainbow-coin counts worked out.
			if(PlayerDataUtility.PlayerParameter.DeluxeTicket > 0) {
				resourceType = ConstResourceType.DELUXE_TICKET;
				var price = StaticMessage.GetMessage ("$_DELUXE_GACHA_TICKET") + "1";
				Hide (dualButton);
				Show(largeButton);
				largeButtonText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price);
				largeButtonDoText.Text = StaticMessage.GetMessage("$_GACHA_BUTTON_DO");
			} else {
				var deluxeCoin = PlayerDataUtility.PlayerParameter.RainbowCoin;
				var multiCountDeluxe = GetDeluxeMultiCount(deluxeCoin, Gacha.RollRest);
				resourceType = ConstResourceType.RAINBOW_COIN;
				unit = StaticMessage.GetMessage("$_RAINBOW_COIN");

				if (1 < multiCountDeluxe) {
					Hide (largeButton);
					Show(dualButton);
					var price = CommonUtils.FormatPrice(Gacha.Price, unit);
					dualButtonSingleText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price);
					// With the lucky package the multi price is shown one roll cheaper, matching
					// the discount RollGacha applies.
					if (Gacha.LuckyPackage == ConstGacha.LUCKY_PACKAGE_ENABLE) {
						price = CommonUtils.FormatPrice(Gacha.Price * (multiCountDeluxe - 1), unit);
					}
					else {
						price = CommonUtils.FormatPrice(Gacha.Price * multiCountDeluxe, unit);
					}
					dualButtonMultiText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price);
					dualButtonMultiDoText.Text = string.Format (StaticMessage.GetMessage ("$_GACHA_BUTTON_DO_MULTI"), multiCountDeluxe);
				} else {
					Hide (dualButton);
					Show(largeButton);
					var price = CommonUtils.FormatPrice(Gacha.Price, unit);
					largeButtonText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), price);
					largeButtonDoText.Text = StaticMessage.GetMessage("$_GACHA_BUTTON_DO");
				}
			}
			Hide (ownCoinSingle);
			ownCoinDualImage.SetStateByName("DeluxeTicket");
			ownCoinDualTextRainbowCoin.Text = PlayerDataUtility.PlayerParameter.RainbowCoinString;
			ownCoinDualTextPremiumTicket.Text = PlayerDataUtility.PlayerParameter.DeluxeTicket.ToString();
			break;
		}
		
		// Gift entries whose resource name can't be resolved are left out. A line break goes
		// before every listed entry except index 0.
		if(HasGachaPresent ()) {
			string gifts = string.Empty;
			for(int i = 0; i < Gacha.Gift.Items.Count; i++) {
				var item = Gacha.Gift.Items[i];
				string nameUnit;
				if(CommonUtils.TryGetItemName(item.ResType, out nameUnit)) {
					if(i != 0) {
						gifts += CommonUtils.NewLine();
					}
					gifts += CommonUtils.FormatPrice(item.Num, item.ResType);
				}
			}
			gifts = string.Format(StaticMessage.GetMessage("$_GACHA_PRESENT_FOOTER"), gifts);
			giftText.Text = gifts;
		} else {
			Hide (gift.gameObject);
		}
		gachaMessageIndex = Gacha.ExplainList.Count - 1;
	}

	/// <summary>
	/// Pairs are built only while monsters is empty, so a repeated Setup reuses them. Pickups with
	/// no evolution data are skipped. After that, every call resets positions, hides the evolved
	/// panels, clears both flags, brings in monster 0 and restarts the animation coroutines.
	/// </summary>
	private void SetupMonsters()
	{
		if (monsters.Count == 0) {
			var list = Gacha.PickupMonsters;
			for (int i = 0; i < list.Count; ++i) {
				var monsterId = list [i];
				var evoData = DataTableUtility.GetEvolutionData (monsterId);
				if (evoData != null) {
					var evolutionId = evoData.evolution_monster_id;
					var pair = CreateMonsterPair (monsterId, i);
					var evolutionPair = CreateMonsterPair (evolutionId, i + list.Count);
					monsters.Add (pair);
					evolutionMonsters.Add (evolutionPair);
				}
			}
		}

		for (int i = 0; i < monsters.Count; ++i) {
			// Only the first base panel starts at the origin; the others wait at z = 100.
			monsters [i].Value.transform.localPosition = (i == 0) ? Vector3.zero : new Vector3(0, 0, 100);
			evolutionMonsters [i].Value.transform.localScale = Vector3.zero;
		}
		
		isEvolutionAfter [0] = false;
		isEvolutionAfter [1] = false;
		BringInMonster (0);
		
		// These coroutines are started by name because Unity's StopCoroutine(string) only stops
		// coroutines started with the string overload; this stops any earlier loop before a new
		// one starts.
		StopCoroutine("MonsterPanelAnimation");
		StopCoroutine("GiftPanelAnimation");
		StartCoroutine("MonsterPanelAnimation");
		
		if(HasGachaPresent()) {
			StartCoroutine("GiftPanelAnimation");
		}
	}
	
	/// <summary>
	/// Looks up the monster's row, takes the cached panel for cacheIndex, re-parents it under the
	/// container and has TutorialMonsterImage draw that monster.
	/// </summary>
	private KeyValuePair<DataMonsterRow, GameObject> CreateMonsterPair(int monsterId, int cacheIndex)
	{
		var row = DataTableUtility.GetMonsterData(monsterId);
		var monster = GetCacheMonsterPanel(cacheIndex);
		monster.transform.parent = monsterPanelContainer.transform;
		monster.GetComponent<TutorialMonsterImage>().Setup(monsterId);
		var pair = new KeyValuePair<DataMonsterRow, GameObject>(row, monster);
		return pair;
	}
	
	/// <summary>
	/// Hide and Show work only through scale, so hidden objects stay active and their coroutines
	/// and animations keep running.
	/// </summary>
	private static void Hide(GameObject gameObject)
	{
		gameObject.transform.localScale = Vector3.zero;
	}
	
	private static void Show(GameObject gameObject)
	{
		gameObject.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Caps the affordable roll count at 10 using integer division, for example 23 / 5 = 4.
	/// </summary>
	private int GetMultiCount(int resNum)
	{
		return Mathf.Min(10, resNum / Gacha.Price);
	}

	private int GetSpecialMultiCount()
	{
		var remain = PlayerDataUtility.PlayerParameter.PurpleCoin;
		return GetMultiCount (remain);
	}

	/// <summary>
	/// The lucky package adds one free roll's price to the budget, and a nonzero limit also caps
	/// the count. For example, Price 50 with 120 coins and the lucky package gives 170 / 50 = 3;
	/// with a limit of 2 the result is 2.
	/// </summary>
	private int GetDeluxeMultiCount(int resNum, int limit)
	{
		var max = 10;

		if (Gacha.LuckyPackage == ConstGacha.LUCKY_PACKAGE_ENABLE) {
			resNum += Gacha.Price;
		}

		//Limit is 0, no limit.
		if ( limit != 0 ) {
			max = Mathf.Min(max, limit);			
		}

		return Mathf.Min(max, resNum / Gacha.Price);
	}

	/// <summary>
	/// True only with a nonzero present group and at least one gift item.
	/// </summary>
	private bool HasGachaPresent()
	{
		if (Gacha.Gift.PresentGroupId != 0 && 0 < Gacha.Gift.Items.Count) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Steps i back after each removal so that the element shifted into slot i is checked too. For
	/// example, ["a", "", "", "b"] becomes ["a", "b"].
	/// </summary>
	private void RemoveEmptyMessage ()
	{
		for(int i = 0; i < Gacha.ExplainList.Count; i++) {
			if(Gacha.ExplainList[i].Equals(string.Empty)) {
				Gacha.ExplainList.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Cycles through ExplainList, wrapping from the last entry to 0. For premium it also sets
	/// canChangeNormalGachaMessage on the menu.
	/// </summary>
	private void ChangeGachaMessage ()
	{
		if (Gacha.GachaType == ConstGacha.TYPE_PREMIUM) {
			gachaMenu.canChangeNormalGachaMessage = true;
		}
		if(Gacha.ExplainList.Count - 1 > gachaMessageIndex) {
			gachaMessageIndex++;
		} else {
			gachaMessageIndex = 0;
		}
		gachaMessage.Text = Gacha.ExplainList[gachaMessageIndex];
	}
}
