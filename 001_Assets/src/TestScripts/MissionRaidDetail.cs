/*
 * Shows one raid boss's details from the cached selection. When the menu is asked to open, Setup
 * copies the boss's name, finder, coin stock, combo, health, attack costs and status symbols into
 * the UI. UpdateStep then refreshes the countdown each step from the cached limit. The attack
 * buttons compare the player's guts with the chosen attack's cost: with enough guts they open
 * friend selection, with no medicine they offer the shop, and otherwise they run a confirmation
 * coroutine. That coroutine and its item-use request share one SequentialControl, which
 * CallbackAfterStart must create before any button handler runs.
 */
using UnityEngine;
using System.Collections;
using System;

public class MissionRaidDetailMenu : MenuBase
{
	public GameObject[] panels;
	public GameObject[] comboObj;
	public TutorialMonsterImage image;
	public SpriteText bossName;
	public SpriteText bossLevel;
	public SpriteText finderName;
	public SpriteText limitTime;
	public SpriteText purpleCoin;
	public SpriteText comboNum;
	public SpriteText useGutsActive;
	public SpriteText useGutsNegative;
	public MissionRaidLog missionRaidLog;
	public UIProgressBar hpBar;
	public UIButton getButton;

	/// <summary>
	/// End of the battle, converted from the message's limit in Setup; a zero-tick value keeps
	/// UpdateStep from counting down.
	/// </summary>
	private DateTime limitDateTime;
	/// <summary>
	/// Latches true once the remaining span is zero or less; after that UpdateStep writes only the
	/// expired text and stops computing the span.
	/// </summary>
	private bool isTimeOver;
	private SequentialControl mySequentialControl;
	/// <summary>
	/// Raid shown by the menu; it is null until Setup runs, and UpdateStep does nothing while it is
	/// null.
	/// </summary>
	private Dorbetor.PELRILIO.DragonFever.Protocol.MessageRaidInfo messageRaidInfo;

	/// <summary>
	/// Values index the panels array, so the inspector order of panels must be Combo, Cleared,
	/// Failed.
	/// </summary>
	private enum SymbolType
	{
		Combo,
		Cleared,
		Failed,
	}

	/// <summary>
	/// Values index comboObj: element 0 is the normal-combo object and element 1 the max-combo one.
	/// </summary>
	private enum ComboType
	{
		Normal,
		Max,
	};

	public override void CallbackAfterStart()
	{
		mySequentialControl = new SequentialControl();
	}

	public override void UpdateStep()
	{
		if (messageRaidInfo != null) {
			if (!isTimeOver) {

				// The countdown runs only while status bits 2, 3 and 4 are all clear; if any of
				// them is set, the expired text is shown instead.
				bool isChallenging =
					!BitUtility.Test(messageRaidInfo.Status, 3) &&
						!BitUtility.Test(messageRaidInfo.Status, 4) &&
						!BitUtility.Test(messageRaidInfo.Status, 2);

				if (isChallenging && limitDateTime.Ticks > 0) {
					TimeSpan span = DateTimeUtility.TimeSpanFromStartToEnd(limitDateTime);

					limitTime.Text = DateTimeUtility.ToDateTimeString(span);
					// Example: with the limit 90 seconds away the span is positive and the flag
					// stays false; once the limit has passed, the span is zero or negative and the
					// flag latches true.
					isTimeOver = span.Ticks <= 0;

				} else {
					limitTime.Text = DateTimeUtility.EXPIRED_TIMER;
				}
			} else {
				limitTime.Text = DateTimeUtility.EXPIRED_TIMER;
			}
		}
	}

	public override void RequestMenuOpen()
	{
		// Without a selected raid, the menu opens showing whatever Setup last wrote, or empty
		// fields.
		if (MessageCacheData.SelectedRaidBoss != null) {
			Setup(MessageCacheData.SelectedRaidBoss);
		}
		OpenMenu(HomeMenuController.MenuType.MissionRaidDetail);
	}

	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		// Closing needs no cleanup, so the controller is told Ok at once and moves on to the
		// requested next menu.
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}

	private void Setup(Dorbetor.PELRILIO.DragonFever.Protocol.MessageRaidInfo message)
	{
		messageRaidInfo = message;

		DataMonsterRow monsterData = DataTableUtility.GetMonsterData(message.BossMonsterId);
		if (monsterData != null) {
			bossName.Text = string.Format(StaticMessage.GetMessage("$_RAIDBOSS_BOSSNAME"), MonsterViewName.Name(monsterData), message.BossLevel);
		}

		finderName.Text = message.Finder;
		purpleCoin.Text = message.StockPurpleCoin.ToString("#,0");
		comboNum.Text = message.ChainCombo.ToString("#,0");

		// Every panel and combo object is hidden first, so a reused menu shows only what this
		// status selects.
		foreach (GameObject panelObj in panels) {
			panelObj.SetActive(false);
		}

		foreach (GameObject comboNumObj in comboObj) {
			comboNumObj.SetActive(false);
		}

		// The bits are tested in the order 0, then 1, then 2 to 4, and only the first match shows
		// a panel; with none of them set, no panel appears.
		bool combatStatus = BitUtility.Test(message.Status, 0);
		bool npcStatus = BitUtility.Test(message.Status, 1);
		bool expiredStatus = BitUtility.Test(message.Status, 4) || BitUtility.Test(message.Status, 3) || BitUtility.Test(message.Status, 2);

		if (combatStatus) {
			panels[(int)SymbolType.Combo].SetActive(true);

			// Example: 25 combos shows the max object, 5 shows the normal one, and 0 or 1 shows
			// neither.
			if (message.ChainCombo >= 20) {
				comboObj[(int)ComboType.Max].SetActive(true);
				comboObj[(int)ComboType.Normal].SetActive(false);

			} else if (message.ChainCombo > 1) {
				comboObj[(int)ComboType.Max].SetActive(false);
				comboObj[(int)ComboType.Normal].SetActive(true);

			} else {
				comboObj[(int)ComboType.Max].SetActive(false);
				comboObj[(int)ComboType.Normal].SetActive(false);
			}
		} else if (npcStatus) {
			panels[(int)SymbolType.Failed].SetActive(true);

		} else if (expiredStatus) {
			panels[(int)SymbolType.Cleared].SetActive(true);

		}

		// The reward button is enabled only while bit 3 is set; OnGetButton turns it off again
		// after the reward response arrives.
		bool isReceivable = BitUtility.Test(message.Status, 3);
		getButton.controlIsEnabled = isReceivable;

		// ボス画像設定
		if (monsterData != null) {
			image.Setup(monsterData.id);
		}

		// HPバー設定
		hpBar.Value = Mathf.Clamp((float)message.CurHealth / (float)message.MaxHealth, 0.0f, 1.0f);

		// バトル終了時間の設定
		limitDateTime = DateTimeUtility.CacheTimeAtEnd(message.Limit);
		// The label is written here as well as in UpdateStep so it is correct before the first
		// step, and so a limit that has already passed latches isTimeOver straight away.
		TimeSpan span = DateTimeUtility.TimeSpanFromStartToEnd(limitDateTime);
		limitTime.Text = DateTimeUtility.ToDateTimeString(span);
		isTimeOver = span.Ticks <= 0;

		// These cost labels come from the same attack-type entries that the attack buttons compare
		// against the player's guts.
		useGutsActive.Text = MessageCacheData.RaidAttackTypeInfo[ConstRaidBoss.ATTACK_AGGRESSIVE].UseActionResourceNum.ToString();
		useGutsNegative.Text = MessageCacheData.RaidAttackTypeInfo[ConstRaidBoss.ATTACK_PASSIVE].UseActionResourceNum.ToString();
	}

	private void OnLogButton()
	{
		if (missionRaidLog != null) {
			missionRaidLog.Open(MessageCacheData.SelectedRaidBoss);
		}
	}

	private void OnGetButton()
	{
		// The spawned GetRaidBonus carries the boss id, and its callback disables the button so it
		// stays off after a claim.
		GetRaidBonus obj = GameObjectUtility.CreateWithComponent<GetRaidBonus>(gameObject);
		obj.bossID = messageRaidInfo.BossId;
		obj.ResponseCallback = () => {
			getButton.controlIsEnabled = false;
		};
	}

	private void OnAggressiveAttackButton()
	{
		int useGutsActive = MessageCacheData.RaidAttackTypeInfo[ConstRaidBoss.ATTACK_AGGRESSIVE].UseActionResourceNum;
		int playerGutsActive = PlayerDataUtility.PlayerParameter.Guts;

		// Example: with a cost of 3, a player holding 5 guts goes straight to friend selection;
		// with 2 guts, the medicine stock decides the next step.
		if (playerGutsActive >= useGutsActive) {
			OpenFriendSelectMenu(true);
			return;
		}

		int playerGutsActiveMedicine = PlayerDataUtility.PlayerParameter.GutsMedicine;
		// With no medicine left, a yes/no dialog is shown whose yes opens the shop; no leaves the
		// menu as it is.
		if (playerGutsActiveMedicine <= 0) {

			var param = new ModalDialog.ResponseParameter(
				ModalDialog.Button.YesNo,
				StaticMessage.GetMessage("$_RAIDBOSS_BUY_GUTS"),
				StaticMessage.GetMessage("$_BUY"),
				StaticMessage.GetMessage("$_CANCEL"),
				() => {
					HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Shop);
				},
				() => {
				});
			ModalDialog.Small.Open(param);

			return;
		}

		StartCoroutine(UseGutsMedicine());

	}

	/// <summary>
	/// Same flow as OnAggressiveAttackButton, but priced and flagged with the passive attack type.
	/// </summary>
	private void OnAttackButton()
	{
		int useGutsNegative = MessageCacheData.RaidAttackTypeInfo[ConstRaidBoss.ATTACK_PASSIVE].UseActionResourceNum;
		int playerGutsNegative = PlayerDataUtility.PlayerParameter.Guts;

		if (playerGutsNegative >= useGutsNegative) {
			OpenFriendSelectMenu(false);
			return;
		}

		int playerGutsNegativeMedicine = PlayerDataUtility.PlayerParameter.GutsMedicine;
		if (playerGutsNegativeMedicine <= 0) {

			var param = new ModalDialog.ResponseParameter(
				ModalDialog.Button.YesNo,
				StaticMessage.GetMessage("$_RAIDBOSS_BUY_GUTS"),
				StaticMessage.GetMessage("$_BUY"),
				StaticMessage.GetMessage("$_CANCEL"),
				() => {
					HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Shop);
				},
				() => {
				});
			ModalDialog.Small.Open(param);
			return;
		}

		StartCoroutine(UseGutsMedicine());

	}

	/// <summary>
	/// Runs as a coroutine so it can wait on dialog and network callbacks: Pause arms the shared
	/// control, and Wait yields until a dialog button calls Resume or Cancel.
	/// </summary>
	private IEnumerator UseGutsMedicine()
	{
		mySequentialControl.Pause();

		int itemNum = PlayerDataUtility.PlayerParameter.GutsMedicine;
		string itemNumText = string.Format(StaticMessage.GetMessage("$_RAIDBOSS_LACK_GUTS"), itemNum);
		var param = new ModalDialog.ResponseParameter(
			ModalDialog.Button.YesNo,
			itemNumText,
			StaticMessage.GetMessage("$_USE"),
			StaticMessage.GetMessage("$_CANCEL"),
			() => {
				mySequentialControl.Resume();
			},
			() => {
				mySequentialControl.Cancel();
			});
		ModalDialog.Small.Open(param);
		yield return StartCoroutine(mySequentialControl.Wait());

		// Cancel skips the item request entirely; on Use the control is paused again, so the
		// second Wait holds until the item-use response arrives.
		if (!mySequentialControl.IsCancel) {
			mySequentialControl.Pause();

			GameObject obj = new GameObject("PlayerUseItem");
			obj.transform.parent = gameObject.transform;
			PlayerUseItem usePotion = obj.AddComponent("PlayerUseItem") as PlayerUseItem;
			usePotion.UseItemId = 202;
			usePotion.OnReceiveResponse += (Dorbetor.PELRILIO.DragonFever.Protocol.MessageUseItemResponse response) => {
				// The shop and charge caches are marked expired inside the response handler,
				// before Resume releases the waiting coroutine.
				MessageCacheData.SetExpired(MessageCacheData.Key.Shop);
				MessageCacheData.SetExpired(MessageCacheData.Key.ScCharge);

				mySequentialControl.Resume();
			};
			yield return StartCoroutine(mySequentialControl.Wait());
		}
	}

	private void OpenFriendSelectMenu(bool aggressive)
	{
		// Only the attack mode is stored here; the selected raid is not rewritten, because it is
		// already the cached one that RequestMenuOpen and OnLogButton read.
		MissionUtils.SetSelectedMissionParam(ParamBank.Key.SelectRaidMission, new MissionRaidSelectParameter(aggressive));
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionFriend);
	}

	private void OnReturnButton()
	{
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionRaid);
	}
}
