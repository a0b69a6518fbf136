/*
 * Login bonus dialog built on BetterDialog. Open instantiates the prefab and hands the server
 * response and callback to the component before its Start runs. OnStart can then fill in today's
 * prizes and the upcoming grid from that response. A bonus type of BIG_DAILY switches the banner
 * sprite and adds a rank-up sound and fireworks.
 */
using UnityEngine;
using System.Text;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class DailyBonusDialog : BetterDialog
{
    private const int DAILY = 2;
    private const int BIG_DAILY = 1;

	public SimSprite bonusSprite;
	public EffectFireworks fireworks;
	public SpriteText prizeText;
	public GameObject prizeSlotPrefab;

	private MessageGetLoginBonusResponse response;
	private ModalDialog.ResponseCallback callback;

	private bool isBigDaily {
		get {
			return response != null && response.BonusType == BIG_DAILY;
		}
	}

	protected override void OnBeforeBringIn ()
	{
		if (isBigDaily) {
			SeHandler.Instance.Play (SeID.RankUp);
		}
	}

	protected override void OnAfterBringIn(EZTransition transition){
		if (isBigDaily) {
			fireworks.StartFireworks ();
		}
	}

	protected override void OnStart(){

		// State 0 is used for the big bonus and 1 for the normal one.
		bonusSprite.defaultState = isBigDaily ? 0 : 1;

		UpdateTodaysPrizeList ();
		UpdateUpcomingPrizeList ();
	}

	
	// static method, cuz its initiated without any object
	public static void Open(MessageGetLoginBonusResponse _response, ModalDialog.ResponseCallback _callback)
	{
		GameObject dailyBonus = Instantiate (ModalDialogHolder.Instance.dailyBonusPrefab) as GameObject;

		DailyBonusDialog component = dailyBonus.GetComponentInChildren<DailyBonusDialog> ();
		component.response = _response;
		component.callback = _callback;
		PlayerPrefs.SetInt (PlayerPrefsManager.TotalDailyLogins, _response.TotalLoginCount);
	}
	
	//
	// Event Action
	//

	void OnOkButton()
	{
		// Close only starts the dismiss transition, so the callback runs before the dialog is
		// destroyed.
		Close();

		if(callback != null) {
			callback();
		}
	}

	//
	// Daily Bonus
	//

	// 下の欄のプレゼントリストを作る
	private void UpdateTodaysPrizeList() {
		StringBuilder s = new StringBuilder ();

		foreach(var day in response.BonusPresents) {
			PresentUtils.FormatContents(day, s);
		}

		// Each present is appended into the shared builder, and trailing newlines are trimmed so
		// the text does not end with blank lines.
		prizeText.Text = s.ToString().TrimEnd(new char[]{'\n'});		
	}

	private void UpdateUpcomingPrizeList() {
		var parent = gameObject.transform.FindChild ("Panel/Grid");

		float colWidth = 130;
		float rowHeight = 135;
		
		// Eight slots fill a 4x2 grid centred on the parent: columns sit at x = -195, -65, 65 and
		// 195, and rows at y = 67.5 and -67.5.
		float firstColPos = 0 - 1.5f * colWidth;
		float firstRowPos = 0 + 0.5f * rowHeight;

		int colCount = 0;
		int rowCount = 0;

		for (int i = 0; i < 8; ++i) {

			var slotObj = Instantiate(prizeSlotPrefab) as GameObject;
			slotObj.transform.parent = parent.transform;

			slotObj.transform.localPosition = new Vector3(firstColPos + colCount * colWidth, firstRowPos - rowCount * rowHeight, 0);

			var slot = slotObj.GetComponent<DailyBonusDay>();

			// Slot 0 is today with no info, and slots 1 to 7 read BonusSchedule[0..6], so the
			// schedule needs at least seven entries. Day numbers run from TotalLoginCount to
			// TotalLoginCount + 7.
			var info = i > 0 ? response.BonusSchedule [i-1] : null;

			slot.Setup(response.TotalLoginCount + i, info);

			colCount++;

			if(colCount > 3) {
				rowCount++;
				colCount = 0;
			}
		}
	
	}

}
