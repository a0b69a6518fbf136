/*
 * Drives one row of the raid list. Setup turns a raid message's status bits, combo, coin stock,
 * health and limit into symbols, buttons, HP bar size and background tint, and Update counts the
 * limit down each frame. When the countdown runs out, the row switches to the failed symbol, greys
 * out, and asks the MissionRaidMenu found by name to recheck that boss's flags. Claiming a reward
 * edits the cached status bits locally and notifies the same menu, and Reset rebuilds the row from
 * the stored message.
 */
using UnityEngine;
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MissionRaidListItem : MonoBehaviour
{
	/// <summary>
	/// Indices into symbol; the inspector order must be cleared, combo, max combo, failed.
	/// </summary>
	private const int SymbolCleared = 0;
	private const int SymbolCombo = 1;
	private const int SymbolComboMax = 2;
	private const int SymbolFailed = 3;

	public SpriteText bossName;
	public SpriteText userName;
	public SpriteText restTime;
	public SpriteText comboNum;
	public SpriteText purpleCoinNum;

	public SimpleAtlasSprite bgImage;
	public SimpleAtlasSprite banner;
	public SimpleAtlasSprite hpBar;

	public UIButton3D[] attackButtons;
	public UIButton3D receiveButton;

	public GameObject newObj;

	public GameObject[] symbol;

	/// <summary>
	/// Banner tint applied on every Setup.
	/// </summary>
	private Color colorRaid = new Color(0.63529414f, 0.1882353f, 0.1882353f);
	private Dorbetor.PELRILIO.DragonFever.Protocol.MessageRaidInfo messageRaidInfo;
	private DateTime limitDateTime;
	private bool isTimeOver;
	/// <summary>
	/// Copy of the HP bar's position; only x is changed when the bar is resized, so y and z keep
	/// their scene values.
	/// </summary>
	private Vector3 hpLocalPosition;

	private void Start()
	{
		hpLocalPosition = new Vector3(hpBar.transform.localPosition.x, hpBar.transform.localPosition.y, hpBar.transform.localPosition.z);
	}

	private void Update()
	{
		if (messageRaidInfo != null) {
			if (!isTimeOver) {
				// Same rule as the detail menu: the countdown is live only while bits 2, 3 and 4
				// are all clear.
				bool isChallenging =
					!BitUtility.Test(messageRaidInfo.Status, 3) &&
						!BitUtility.Test(messageRaidInfo.Status, 4) &&
						!BitUtility.Test(messageRaidInfo.Status, 2);

				if (isChallenging && limitDateTime.Ticks > 0) {
					TimeSpan span = DateTimeUtility.TimeSpanFromStartToEnd(limitDateTime);

					restTime.Text = string.Format(StaticMessage.GetMessage("$_RAIDBOSS_LIMITTIME"), DateTimeUtility.ToDateTimeString(span));
					isTimeOver = span.Ticks <= 0;

				} else {
					restTime.Text = string.Format(StaticMessage.GetMessage("$_RAIDBOSS_LIMITTIME"), DateTimeUtility.EXPIRED_TIMER);
				}

				// This runs only in the frame where the flag first turns true, because later
				// frames take the outer else branch; the row therefore switches to its time-over
				// look once.
				if (isTimeOver) {
					SetupSymbolToTimeOver();
				}
			} else {
				restTime.Text = string.Format(StaticMessage.GetMessage("$_RAIDBOSS_LIMITTIME"), DateTimeUtility.EXPIRED_TIMER);
			}
		}
	}

	private void OnGetButton()
	{
		GetRaidBonus obj = GameObjectUtility.CreateWithComponent<GetRaidBonus>(gameObject);
		obj.bossID = messageRaidInfo.BossId;
		// The status bits are rewritten before NotifyGetBonus is called, so the message it may
		// read already has bit 3 cleared and bit 4 set.
		obj.ResponseCallback = () => {

			// ボス取得通知のフラグを取得済みにしておく
			InactivateButtonAll();
			SetFlagsToGetBonus();

			// 一覧のNEWフラグをOFFして再描画
			GameObject menuObj = GameObject.Find("MissionRaidMenu");
			if (menuObj != null) {
				MissionRaidMenu menu = menuObj.GetComponent<MissionRaidMenu>();
				if (menu != null) {
					menu.NotifyGetBonus();
				}
			}
		};
	}

	public void Setup(Dorbetor.PELRILIO.DragonFever.Protocol.MessageRaidInfo message)
	{
		messageRaidInfo = message;

		DataMonsterRow monsterData = DataTableUtility.GetMonsterData(message.BossMonsterId);
		if (monsterData != null) {
			bossName.Text = string.Format(StaticMessage.GetMessage("$_RAIDBOSS_BOSSNAME"), MonsterViewName.Name(monsterData), message.BossLevel);
		}

		banner.Color = colorRaid;
		userName.Text = string.Format(StaticMessage.GetMessage("$_RAIDBOSS_FINDER"), message.Finder);
		comboNum.Text = message.ChainCombo.ToString("#,0");
		purpleCoinNum.Text = string.Format(StaticMessage.GetMessage("$_RAIDBOSS_STOCK"), message.StockPurpleCoin);

		// バトル終了時間の設定
		limitDateTime = DateTimeUtility.LocalTimeAtEnd(messageRaidInfo.Limit);
		TimeSpan span = DateTimeUtility.TimeSpanFromStartToEnd(limitDateTime);
		restTime.Text = string.Format(StaticMessage.GetMessage("$_RAIDBOSS_LIMITTIME"), DateTimeUtility.ToDateTimeString(span));
		isTimeOver = span.Ticks <= 0;

		foreach (GameObject symbolObj in symbol) {
			symbolObj.SetActive(false);
		}

		// The first match wins: bit 0 picks a combo symbol, otherwise bit 1 picks the failed
		// symbol, otherwise any of bits 2 to 4 picks the cleared symbol. Example: 20 or more
		// combos shows max, 1 to 19 the plain combo, and 0 nothing.
		bool combatStatus = BitUtility.Test(message.Status, 0);
		bool npcStatus = BitUtility.Test(message.Status, 1);
		bool expiredStatus = BitUtility.Test(message.Status, 4) || BitUtility.Test(message.Status, 3) || BitUtility.Test(message.Status, 2);

		if (combatStatus) {
			if (message.ChainCombo >= 20) {
				symbol[SymbolComboMax].SetActive(true);
			} else if (message.ChainCombo > 0) {
				symbol[SymbolCombo].SetActive(true);
			}
		} else if (npcStatus) {
			symbol[SymbolFailed].SetActive(true);
		} else if (expiredStatus) {
			symbol[SymbolCleared].SetActive(true);
		}

		// レイド攻撃ボタン
		if (combatStatus) {
			// Attack buttons are shown only while bit 0 is set.
			foreach (UIButton3D button in attackButtons) {
				button.gameObject.SetActive(true);
			}
		} else {
			foreach (UIButton3D button in attackButtons) {
				button.gameObject.SetActive(false);
			}
		}

		// NEW表示
		bool isDispNew = BitUtility.Test(message.Status, 5) && combatStatus;
		// NEW needs both bit 5 and bit 0, so a row without bit 0 hides it even when bit 5 is set.
		if (isDispNew) {
			newObj.SetActive(true);
		} else {
			newObj.SetActive(false);
		}

		// 報酬可ボタンのアクティベート
	    bool isReceivable = BitUtility.Test(message.Status, 3);
	    if (isReceivable) {
		    receiveButton.gameObject.SetActive(true);
	    } else {
			receiveButton.gameObject.SetActive(false);
		}

		// HPバー
		if (expiredStatus) {
			hpBar.gameObject.SetActive(false);
		} else {
			hpBar.gameObject.SetActive(true);

			// Example: 300 of 1000 health gives a rate of 0.3, so the bar is scaled to 0.3 width
			// and x becomes -0.5 × (100 - 30) = -35 for a width of 100. A rate of zero or less
			// hides the bar.
			float rate = (float)message.CurHealth / (float)message.MaxHealth;
			if (rate <= 0) {
				hpBar.gameObject.SetActive(false);
			} else {
				hpBar.transform.localScale = new Vector3(rate, 1, 1);
				hpLocalPosition.x = -0.5f * (hpBar.width - (hpBar.width * rate));
				hpBar.transform.localPosition = hpLocalPosition;
			}
		}

		// The background is grey when bit 1, 2 or 4 is set; bit 3 alone, which shows the receive
		// button, keeps it white.
		SetBgImageColor((BitUtility.Test(message.Status, 1) || BitUtility.Test(message.Status, 4) || BitUtility.Test(message.Status, 2)));
	}

	/// <summary>
	/// Redraws from the stored message, picking up any bits changed by SetFlagsToGetBonus; does
	/// nothing before the first Setup.
	/// </summary>
	public void Reset()
	{
		if (messageRaidInfo != null) {
			Setup(messageRaidInfo);
		}
	}

	/// <summary>
	/// Called from Update when the countdown ends: it forces the failed symbol whatever the status
	/// bits are, hides all buttons, and lets the list menu recheck this boss.
	/// </summary>
	private void SetupSymbolToTimeOver()
	{
		foreach (GameObject symbolObj in symbol) {
			symbolObj.SetActive(false);
		}
		symbol[SymbolFailed].SetActive(true);

		foreach (UIButton3D button in attackButtons) {
			button.gameObject.SetActive(false);
		}

		receiveButton.gameObject.SetActive(false);
		SetBgImageColor(true);

		GameObject obj = GameObject.Find("MissionRaidMenu");
		if (obj != null) {
			MissionRaidMenu menu = obj.GetComponent<MissionRaidMenu>();
			if (menu != null) {
				menu.CheckRaidFlags(messageRaidInfo.BossId);
			}
		}
	}

	/// <summary>
	/// Hides every action button and greys the row, but leaves symbols and texts unchanged.
	/// </summary>
	public void InactivateButtonAll()
	{
		foreach (UIButton3D button in attackButtons) {
			button.gameObject.SetActive(false);
		}

		receiveButton.gameObject.SetActive(false);
		SetBgImageColor(true);
	}

	private void SetBgImageColor(bool expired)
	{
		if (expired) {
			// 111 of 255 is about 0.435 per channel, a mid grey.
			float gray = 111f / 255f;
			bgImage.Color = new Color(gray, gray, gray);
		} else {
			bgImage.Color = Color.white;
		}
	}

	private void OnLogButton()
	{
		// The log panel is looked up by name on each press; GameObject.Find only returns active
		// objects, so an inactive panel means nothing opens.
		GameObject logMenu = GameObject.Find("MissionRaidLog");
		if (logMenu != null) {
			MissionRaidLog menu = logMenu.GetComponent<MissionRaidLog>();
			if (menu != null) {
				menu.Open(messageRaidInfo);
			}
		}
	}

	private void OnAttackButton()
	{
		int useGutsNegative = MessageCacheData.RaidAttackTypeInfo[ConstRaidBoss.ATTACK_PASSIVE].UseActionResourceNum;
		// EnsureCourage receives the cost and a continuation, so the friend menu opens from that
		// callback rather than directly.
		RechargeManager.EnsureCourage(useGutsNegative, () => {
			OpenFriendSelectMenu(false);
		});
	}

	private void OnAggressiveAttackButton()
	{
		int useGutsActive = MessageCacheData.RaidAttackTypeInfo[ConstRaidBoss.ATTACK_AGGRESSIVE].UseActionResourceNum;
		RechargeManager.EnsureCourage(useGutsActive, () => {
			OpenFriendSelectMenu(true);
		});
	}

	private void OpenFriendSelectMenu(bool aggressive)
	{
		// Unlike the detail menu, this row writes itself as the selected raid, which the detail
		// menu's RequestMenuOpen and OnLogButton read back.
		MessageCacheData.SelectedRaidBoss = messageRaidInfo;
		MissionUtils.SetSelectedMissionParam(ParamBank.Key.SelectRaidMission, new MissionRaidSelectParameter(aggressive));
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionFriend);
	}

	// ステータスのレイドボスのフラグを手動でに書き換える
	private void SetFlagsToGetBonus()
	{
		// Only the cached message object is changed; the row shows the new bits only after Reset
		// or Setup runs again.
		if (messageRaidInfo != null) {
			int status = messageRaidInfo.Status;
			status = BitUtility.Reset(status, 0);            // ビット0：戦闘中
			status = BitUtility.Reset(status, 3);            // ビット3：レイド結果参照可能フラグ
			status = BitUtility.Set(status, 4);               // ビット4：レイド結果参照済みフラグ
			messageRaidInfo.Status = status;
		}
	}
}
