/*
 * Fills one attack-history row with the user name, the attack time converted from Unix time to
 * local time, the coin gain, the damage and the combo count, and picks a combo badge from that
 * count.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System;

public class MissionRaidLogListItem : MonoBehaviour
{
	public SpriteText userName;
	public SpriteText date;
	public SpriteText purpleCoin;
	public SpriteText comboNum;
	public SpriteText damagePoint;
	public GameObject[] comboObj;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Setup(MessageRaidAttackHistoryInfo message)
	{
		userName.Text = string.Format(StaticMessage.GetMessage("$_RAIDBOSS_USER"), message.Name);

		DateTime dt = DateTimeUtility.FromUnixTime(message.AttackedAt);

		date.Text = CommonUtils.FormatDate(dt.ToLocalTime());
		purpleCoin.Text = string.Format(StaticMessage.GetMessage("$_RAIDBOSS_GET"), message.GetPurpleCoin.ToString("#,0"));

		damagePoint.Text = string.Format(StaticMessage.GetMessage("$_RAIDBOSS_DAMAGE"), message.AttackPoint.ToString("#,0"));

		comboNum.Text = message.AttackCombo.ToString();
		// Both badges are hidden first; 20 or more combos shows element 1, 1 to 19 shows element
		// 0, and 0 shows neither. Example: a 7-combo attack shows element 0.
		foreach (GameObject comboNumObj in comboObj) {
			comboNumObj.SetActive(false);
		}

		if (message.AttackCombo >= 20) {
			comboObj[1].SetActive(true);
		} else if (message.AttackCombo > 0) {
			comboObj[0].SetActive(true);
		}
	}
}
