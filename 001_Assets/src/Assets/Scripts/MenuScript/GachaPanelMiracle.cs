/*
 * Shows one miracle gacha offer and turns a click on it into a confirmed roll request. The offer
 * view covers its title, its price button, the coins the player owns, a gift list and the end
 * time, plus a rotating showcase of pickup monsters and their evolved forms. Setup stores the menu
 * and the gacha info, fills the texts through UpdateView, then builds monster panel pairs and
 * starts the showcase coroutines. Panels come from an index-keyed pool, with base forms at indices
 * below the pickup count and evolved forms from the pickup count onward. A click goes OnClick,
 * RollGacha, a confirm dialog, then DoRollGacha, and the menu's canRollMiracleGacha flag blocks
 * another roll until that dialog closes.
 */
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class GachaPanelMiracle : MonoBehaviour
{
	public GameObject monsterPanelPrefab;
	public SpriteText titleText;
	public SpriteText limitText;

	public SpriteText largeButtonText;
	public SpriteText largeButtonDoText;

	public GameObject monsterPanelContainer;
	public SpriteText monsterNameText;
	public SpriteText monsterParameterText;

	public GameObject gift;
	public SpriteText giftText;

	public GameObject monsterEvolutionBefore;
	public GameObject monsterEvolutionAfter;
	public GameObject ownCoinDual;
	public SpriteText ownCoinDualTextRainbowCoin;
	public SpriteText ownCoinDualTextPremiumTicket;
	public GameObject ownCoinSingle;
	public SimSprite ownCoinSingleImage;
	public SpriteText ownCoinSingleText;

	GachaMiracleMenu gachaMenu;
	int serviceType;
	/// <summary>
	/// Chosen in UpdateView from the player's ticket count and read again when rolling, so the cost
	/// that is checked and sent follows the most recent UpdateView call.
	/// </summary>
	int resourceType;

	MessageGetMiracleGachaListResponse gachaListResponse;
	public MessageMiracleGachaInfo Gacha { get; private set; }
	/// <summary>
	/// Each entry records whether the evolved form is currently shown, so the parameter text picks
	/// the leader-skill variant. Index 0 serves the case of several rotating pickups and index 1
	/// the case of a single pickup that alternates forms.
	/// </summary>
	bool[] isEvolutionAfter = new bool[2];

	/// <summary>
	/// Ten panels are made in Awake and more are added on demand by GetCacheMonsterPanel; the
	/// panels are reused across Setup calls.
	/// </summary>
	Dictionary<int, GameObject> cacheMonsterPanels = new Dictionary<int, GameObject>();
	List<KeyValuePair<DataMonsterRow, GameObject>> monsters = new List<KeyValuePair<DataMonsterRow, GameObject>>();
	/// <summary>
	/// Kept parallel to monsters: entry i holds the evolved form of monsters[i], because both lists
	/// are appended together in SetupMonsters.
	/// </summary>
	List<KeyValuePair<DataMonsterRow, GameObject>> evolutionMonsters = new List<KeyValuePair<DataMonsterRow, GameObject>>();

	/// <summary>
	/// The new panel is hidden by zero scale rather than deactivated, so it stays active under the
	/// container until Show restores its scale.
	/// </summary>
	GameObject CreateCacheMonsterPanel()
	{
		var panel = Instantiate(monsterPanelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		panel.transform.parent = monsterPanelContainer.transform;
		Hide(panel);

		return panel;
	}

	void Awake()
	{
		// With n pickups, 2n pool indices are used, so more than five pickups makes
		// GetCacheMonsterPanel create the extra panels.
		for (int i = 0; i < 10; ++i) {
			cacheMonsterPanels[i] = CreateCacheMonsterPanel();
		}
	}

	GameObject GetCacheMonsterPanel(int index)
	{
		if (!cacheMonsterPanels.ContainsKey(index)) {
			cacheMonsterPanels[index] = CreateCacheMonsterPanel();
		}

		return cacheMonsterPanels[index];
	}

	/// <summary>
	/// Gacha must be assigned before UpdateView and SetupMonsters, since both read it.
	/// </summary>
	public void Setup(GachaMiracleMenu gachaMenu, MessageMiracleGachaInfo gacha)
	{
		this.gachaMenu = gachaMenu;
		Gacha = gacha;

		UpdateView();
		SetupMonsters();
		Hide(monsterEvolutionBefore);
		Hide(monsterEvolutionAfter);
	}

	public void UpdateView()
	{
		titleText.Text = StaticMessage.GetMessage("$_GACHA_TITLE_MIRACLE");

		serviceType = 0;

		// Any miracle ticket makes the button offer one ticket with resource code 205; otherwise
		// it shows the gacha's rainbow coin price with code 100.
		if(0 < PlayerDataUtility.PlayerParameter.MiracleTicket)
		{
			resourceType = 205;
			string priceText = CommonUtils.FormatPrice(1, "$_MIRACLE_GACHA_TICKET");
			largeButtonText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), priceText);
		}
		else
		{
			resourceType = 100;
			string priceText = CommonUtils.FormatPrice(Gacha.Price, "$_RAINBOW_COIN");
			largeButtonText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_BUTTON_PRICE"), priceText);
		}
		largeButtonDoText.Text = StaticMessage.GetMessage("$_GACHA_BUTTON_DO");

		Hide(ownCoinSingle);
		ownCoinDualTextRainbowCoin.Text	 = PlayerDataUtility.PlayerParameter.RainbowCoinString;
		ownCoinDualTextPremiumTicket.Text = PlayerDataUtility.PlayerParameter.MiracleTicket.ToString();

		// Items whose name lookup fails add nothing, and line breaks are placed by loop index
		// before every item after the first.
		if (HasGachaPresent()) {
			var gitfText = string.Empty;

			for (var i = 0; i < Gacha.Gift.Items.Count; i++) {
				var gift = Gacha.Gift.Items[i];
				string itemName;

				if (CommonUtils.TryGetItemName(gift.ResType, out itemName)) {
					if (i != 0) {
						gitfText += CommonUtils.NewLine();
					}

					gitfText += CommonUtils.FormatPrice(gift.Num, gift.ResType);
				}
			}

			gitfText = string.Format(StaticMessage.GetMessage("$_GACHA_PRESENT_FOOTER"), gitfText);
			giftText.Text = gitfText;
		} else {
			Hide(gift.gameObject);
		}

		// EndAt is a Unix timestamp and is shown as local time.
		var limit = DateTimeUtility.FromUnixTimeToLocalTime(Gacha.EndAt);
		limitText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_TIME_LIMIT"), CommonUtils.FormatDate(limit));
	}

	void SetupMonsters()
	{
		// Pairs are built only while the list is empty, so later Setup calls keep the pairs from
		// the first call.
		if (monsters.Count == 0) {
			var monsterIds = Gacha.PickupMonsters;

			for (var i = 0; i < monsterIds.Count; i++) {
				var monsterId = monsterIds[i];
				var evolution = DataTableUtility.GetEvolutionData(monsterId);

				// Pickups without evolution data are skipped, but pool indices still follow i. For
				// example, with 3 pickups the base forms use 0, 1 and 2 and the evolved forms use
				// 3, 4 and 5.
				if (null == evolution) {
					continue;
				}

				var id = evolution.evolution_monster_id;
				var monster = CreateMonsterPair(monsterId, i);
				var evolutionMonster = CreateMonsterPair(id, i + monsterIds.Count);
				monsters.Add(monster);
				evolutionMonsters.Add(evolutionMonster);
			}
		}

		for (var i = 0; i < monsters.Count; i++) {
			// Only the first base form sits at the origin; the others are pushed to z 100, and
			// every evolved form starts hidden.
			monsters[i].Value.transform.localPosition = (i == 0) ? Vector3.zero : new Vector3(0, 0, 100);
			evolutionMonsters[i].Value.transform.localScale = Vector3.zero;
		}

		// The coroutines were started by name, and Unity stops a coroutine by name only in that
		// case; stopping them first keeps a repeated Setup from running duplicate loops.
		StopCoroutine("MonsterPanelAnimation");
		StopCoroutine("GiftPanelAnimation");
		StartCoroutine("MonsterPanelAnimation");

		if (HasGachaPresent()) {
			StartCoroutine("GiftPanelAnimation");
		}
	}

	KeyValuePair<DataMonsterRow, GameObject> CreateMonsterPair(int monsterId, int cacheIndex)
	{
		var monsterRow = DataTableUtility.GetMonsterData(monsterId);
		var monsterPanel = GetCacheMonsterPanel(cacheIndex);
		monsterPanel.transform.parent = monsterPanelContainer.transform;
		monsterPanel.GetComponent<TutorialMonsterImage>().Setup(monsterId);

		var monster = new KeyValuePair<DataMonsterRow,GameObject>(monsterRow, monsterPanel);
		return monster;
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
	/// The rolls affordable, capped at 10, using integer division. For example, 35 coins at price 5
	/// gives 7, and 120 coins at price 5 gives 10.
	/// </summary>
	int GetMultiCount(int resNum)
	{
		return Mathf.Min(10, resNum / Gacha.Price);
	}

	int GetSpecialMultiCount()
	{
		var purpleCoinNum = PlayerDataUtility.PlayerParameter.PurpleCoin;
		return GetMultiCount(purpleCoinNum);
	}

	/// <summary>
	/// モンスターが次々切りかわるアニメーション
	/// </summary>
	IEnumerator MonsterPanelAnimation()
	{
		// The first pass runs at once and every later pass 5 seconds after the previous one. With
		// several pickups it slides out the current one and brings in the next, wrapping to 0
		// after the last. With one pickup the evolved form goes out and the base comes in right
		// away, then 1.8 seconds later the base evolves back.
		int currentIndex = 0;
		float waitSeconds = 0f;

		while (true) {
			yield return new WaitForSeconds(waitSeconds);
			waitSeconds = 5f;

			if (1 < monsters.Count) {
				DismissMonster(currentIndex);
				++currentIndex;

				if (monsters.Count <= currentIndex) {
					currentIndex = 0;
				}

				BringInMonster(currentIndex);
			} else {
				var before = monsters[0].Value;
				var after = evolutionMonsters[0].Value;
				var beforeRow = monsters[0].Key;
				var afterRow = evolutionMonsters[0].Key;
				StartCoroutine(EvolutionGameObject(after, before, beforeRow, monsterEvolutionAfter, monsterEvolutionBefore, 0f));
				StartCoroutine(EvolutionGameObject(before, after, afterRow, monsterEvolutionBefore, monsterEvolutionAfter, 1.8f));
			}
		}
	}

	/// <summary>
	/// モンスターを右から登場させる
	/// </summary>
	void BringInMonster(int index)
	{
		// The panel starts at x 800 and slides to 0 in 0.3 seconds. 1.5 seconds after it arrives,
		// it evolves into its paired evolved form.
		if (monsters.Count <= index) {
			return;
		}

		Hide(monsterEvolutionAfter);
		monsterEvolutionBefore.animation.Play();

		var monsterPair = monsters[index];
		var monsterRow = monsterPair.Key;
		var monster = monsterPair.Value;

		DrawMonsterParameter(monsterRow);
		var gameObject = monster.gameObject;			// unity側のtransform操作
		Show(gameObject);
		gameObject.SetActive(true);
		gameObject.transform.localPosition = new Vector3(800, 0, 0);

		StartCoroutine(MoveGameObject(gameObject, 0f, 0.3f, () => {
			var before = monsters[index].Value;
			var after = evolutionMonsters[index].Value;
			var afterRow = evolutionMonsters[index].Key;
			StartCoroutine(EvolutionGameObject(before, after, afterRow, monsterEvolutionBefore, monsterEvolutionAfter, 1.5f));
		}));
	}

	/// <summary>
	/// モンスターを左に消す
	/// </summary>
	void DismissMonster(int index)
	{
		// The evolved panel is the one slid to x -800, because by the next 5-second pass the shown
		// monster has already evolved. Clearing flag 0 makes the incoming monster's text use the
		// base variant.
		if (monsters.Count <= index) {
			return;
		}

		var monsterPair = evolutionMonsters[index];
		isEvolutionAfter[0] = false;

		var gameObject = monsterPair.Value.gameObject;

		StartCoroutine(MoveGameObject(gameObject, -800f, 0.3f, () => {
			Hide(gameObject);
		}));
	}

	void DrawMonsterParameter(DataMonsterRow monsterRow)
	{
		monsterNameText.Text = MonsterViewName.Name(monsterRow);

		if (1 < monsters.Count) {
			if (isEvolutionAfter[0]) {
				SetMonsterParameterEvolution(monsterRow);
			} else {
				SetMonsterParameter(monsterRow);
			}
		} else {
			if (isEvolutionAfter[1]) {
				SetMonsterParameterEvolution(monsterRow);
			} else {
				SetMonsterParameter(monsterRow);
			}
		}
	}

	void SetMonsterParameter(DataMonsterRow monsterRow)
	{
		var skillRow = DataTableUtility.GetSkillData(monsterRow.skill_id);
		monsterParameterText.Text = string.Format(
			StaticMessage.GetMessage("$_GACHA_MONSTER_PARAMETERS"),
			monsterRow.last_hp,
			monsterRow.last_attack,
			MonsterViewName.Name(skillRow));
	}

	void SetMonsterParameterEvolution(DataMonsterRow monsterRow)
	{
		var skillRow = DataTableUtility.GetLeaderSkillData(monsterRow.leader_skill_id);
		monsterParameterText.Text = string.Format(
			StaticMessage.GetMessage("$_GACHA_MONSTER_PARAMETERS_EVOLUTION"),
			monsterRow.last_hp,
			monsterRow.last_attack,
			MonsterViewName.Name(skillRow));
	}

	/// <summary>
	/// Moves x linearly from its current value to end while keeping y and z. The fraction is
	/// clamped at 1, so the last frame lands exactly on end. For example, sliding from 800 to 0
	/// over 0.3 seconds gives x 400 at 0.15 seconds.
	/// </summary>
	IEnumerator MoveGameObject(GameObject obj, float end, float sec, MoveEndCallback callback)
	{
		var sta = obj.transform.localPosition.x;
		var startTime = Time.time;

		while (true) {
			var div = Mathf.Min(1.0f, (Time.time - startTime) / sec);
			var pos = obj.transform.localPosition;
			var x = sta + (end - sta) * div;
			obj.transform.localPosition = new Vector3(x, pos.y, pos.z);

			if (startTime + sec < Time.time) {
				break;
			}

			yield return true;
		}

		if (callback != null) {
			callback();
		}
	}

	delegate void MoveEndCallback();

	/// <summary>
	/// Waits, plays the out clip, polls each frame until it ends, then hides the old form, swaps
	/// the title objects, redraws the text and plays the in clip on the new form.
	/// </summary>
	IEnumerator EvolutionGameObject(GameObject before, GameObject after, DataMonsterRow afterRow, GameObject hideEvolutionTitle, GameObject showEvolutionTitle, float waitSec)
	{
		yield return new WaitForSeconds(waitSec);

		before.animation.Play("gacha_evo_out");

		while (true) {
			if (!before.animation.isPlaying) {
				Hide(before);
				break;
			}

			yield return true;
		}

		// The flag is updated before DrawMonsterParameter so the text matches the form that is now
		// shown. In the single-pickup case it toggles on every swap.
		if (1 < monsters.Count) {
			isEvolutionAfter[0] = true;
		} else {
			if (isEvolutionAfter[1]) {
				isEvolutionAfter[1] = false;
			} else {
				isEvolutionAfter[1] = true;
			}
		}
		Hide(hideEvolutionTitle);
		showEvolutionTitle.animation.Play();
		DrawMonsterParameter(afterRow);
		after.animation.Play("gacha_evo_in");
	}

	/// <summary>
	/// ギフト表示部分をちかちか点滅させる
	/// </summary>
	IEnumerator GiftPanelAnimation()
	{
		// The gift panel blinks by scale, staying hidden for one second and shown for one second.
		while (true) {
			yield return new WaitForSeconds(1f);
			gift.gameObject.transform.localScale = Vector3.zero;

			yield return new WaitForSeconds(1f);
			gift.gameObject.transform.localScale = Vector3.one;
		}
	}

    void OnClick()
	{
		// Clearing the flag here blocks repeated clicks; each later branch restores it when its
		// dialog closes or when the roll is refused as busy.
		if (gachaMenu.canRollMiracleGacha)
		{
			gachaMenu.canRollMiracleGacha = false;
			RollGacha(1);
		}
	}

	void RollGacha(int count)
	{
		if (gachaMenu.isBusy) {
			gachaMenu.canRollMiracleGacha = true;
			return;
		}

		// A ticket roll costs 1 per roll; a coin roll costs Gacha.Price per roll. For example, 3
		// coin rolls at price 50 total 150.
		int price = (resourceType == ConstResourceType.MIRACLE_TICKET) ? 1 : Gacha.Price;
		int totalPrice = price * count;

		if (PlayerDataUtility.PlayerParameter.GetNumResources(resourceType) < totalPrice)
		{
			// Only code 100 gets a dialog whose Yes leads to the shop; other codes only log.
			switch (resourceType)
			{
			case 100:
				var responseLack = new ModalDialog.ResponseParameter(
					ModalDialog.Button.YesNo,
					StaticMessage.GetMessage("$_GACHA_LACK_RAINBOW_COIN"),
					StaticMessage.GetMessage("$_GACHA_BUY"),
					StaticMessage.GetMessage("$_CANCEL"),
					() => {
						gachaMenu.canRollMiracleGacha = true;
						SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.Shop;
						// Sets the Shop menu as the one to open, then loads the Home scene.
						SceneLoader.Instance.RequestLoadLevel("Home", true, 2, true);
					},
					() => {
						gachaMenu.canRollMiracleGacha = true;
					});
				ModalDialog.Small.Open(responseLack);
				break;
			default:
				Debug.Log("Resource Type Error:" + resourceType);
				break;
			}
			return;
		}

		var priceText = CommonUtils.FormatPrice(totalPrice, CommonUtils.GetItemName(resourceType));

		switch (resourceType)
		{
		case 100:
		case 205:
			var confirmMessage = string.Format(StaticMessage.GetMessage("$_GACHA_ROLL_CONFIRM"), priceText);
			var response = new ModalDialog.ResponseParameter(
				ModalDialog.Button.YesNo,
				confirmMessage,
				StaticMessage.GetMessage("$_GACHA_BUTTON_DO"),
				StaticMessage.GetMessage("$_CANCEL"),
				() => {
					// The flag is restored before the request goes out, and the unit price is
					// passed on rather than the total.
					gachaMenu.canRollMiracleGacha = true;
					DoRollGacha(count, price);
				},
				() => {
					gachaMenu.canRollMiracleGacha = true;
				});
			ModalDialog.Small.Open(response);
			break;
		default:
			Debug.Log("Resource Type Error:" + resourceType);
			break;
		}
	}

	void DoRollGacha(int count, int price)
	{
		// serviceType is always 0 on this panel.
		var request = new MessageRollMiracleGachaRequest(Gacha.GachaId, count, resourceType, serviceType, price);
		gachaMenu.SendRollGachaRequest(request, Gacha);
	}

	bool HasGachaPresent()
	{
		// A present counts only when it has a nonzero group id and at least one item.
		if (Gacha.Gift.PresentGroupId != 0 && 0 < Gacha.Gift.Items.Count)
			return true;
		else
			return false;
	}
}
