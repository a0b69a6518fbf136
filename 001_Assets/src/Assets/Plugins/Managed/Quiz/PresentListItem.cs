/*
 * Draws one pooled present row. Setup fills the texts and shows either the monster icon or the
 * item icon, hiding the other by scaling it to zero. The status icon is shown for received
 * presents. Tapping an unreceived row asks the owning PresentBoxMenu to receive it, and tapping a
 * received monster opens its details. Setup stores the view and menu references that
 * OnSelectButton relies on.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class PresentListItem : MonoBehaviour
{
	public SpriteText itemName;
	public SpriteText itemNum;
	public SpriteText itemCaption;
	public SimSprite spriteStatusIcon;
	public SpriteText monsterIconLevel;
	public SimpleSprite monsterIconImage;
	public SimSprite itemIcon;

	private PresentItemView viewData;
	private PresentBoxMenu presentBoxMenu;

	public void Setup(PresentBoxMenu presentBoxMenu, PresentItemView viewData)
	{
		this.presentBoxMenu = presentBoxMenu;

		if (viewData.isMonster == true)
		{
			this.itemName.Text = viewData.itemName;
			this.itemNum.Text = string.Empty;
			// Parts are hidden by scaling to zero rather than deactivating them. Because rows are
			// reused, each branch must restore the scale of every part it shows.
			this.monsterIconLevel.transform.localScale = Vector3.one;
			this.monsterIconImage.transform.localScale = Vector3.one;

			SetupMonsterIcon(
				viewData.monsterInfo.MonsterId,
				viewData.monsterInfo.Level,
				viewData.monsterInfo.Exp,
				viewData.monsterInfo.SkillLevel,
				viewData.monsterInfo.LeaderSkillId
			);
			this.itemIcon.transform.localScale = Vector3.zero;
		}
		else
		{
			// Items show a pluralized name from the resource type and count, plus a formatted
			// number. Monsters leave the number text empty.
			this.itemName.Text = CommonUtils.Pluralize(viewData.resType, viewData.receiveNum);
			this.itemNum.Text = CommonUtils.FormatNumber(viewData.receiveNum);

			this.itemIcon.transform.localScale = Vector3.one;
			SetupItemIcon(viewData.resType);
			this.monsterIconLevel.transform.localScale = Vector3.zero;
			this.monsterIconImage.transform.localScale = Vector3.zero;
		}
		this.itemCaption.Text = viewData.caption;

		this.viewData = viewData;

		// Since the row is reused, the status icon is set explicitly both ways.
		if (viewData.isReceived)
		{
			spriteStatusIcon.transform.localScale = Vector3.one;
		}
		else
		{
			spriteStatusIcon.transform.localScale = Vector3.zero;
		}
	}
	
	public void OnSelectButton()
	{
		if (viewData.isReceived == false)
		{
			presentBoxMenu.OnRequestReceiveItem(this, viewData.presentID);
		}
		else if (viewData.isMonster == true)
		{
			MonsterDetailDialog.Instance.ShowDialog(new MonsterInfo(viewData.monsterInfo));
		}
	}

	public void SetStateReceived()
	{
		spriteStatusIcon.transform.localScale = Vector3.one;
	}

	private void SetupMonsterIcon(int monsterId, int level, int exp, int skilllevel, int leaderSkillId)
	{
		// A MessageMonsterInfo is built with zeros in the other fields, only to derive the level
		// and icon number through MonsterInfo.
		MessageMonsterInfo message = new MessageMonsterInfo(0, monsterId, level, exp, skilllevel, 0, leaderSkillId, 0, 0);
		MonsterInfo info = new MonsterInfo(message);

		// Example: level 5 shows "Lv:5" and level 1234 shows "Lv:1,234".
		monsterIconLevel.Text = info.Level.ToString( "Lv:#,0" );
		monsterIconLevel.Hide(false);

		monsterIconImage.SetMaterial(ResidentModule.Instance.MaterialBank.GetMonsterIconMaterial(info.IconNo));
		monsterIconImage.SetLowerLeftPixel(MonsterMenuUtility.LowerLeftPixel(info.IconNo));
	}

	private void SetupItemIcon(int resType)
	{
		DataItemRow dataItemRow = DataTableUtility.GetItemRow(resType);

		// An unknown resource type leaves the icon in whatever state the pooled row last had.
		if (dataItemRow == null)
		{
			return;
		}

		itemIcon.SetStateByName(dataItemRow.icon_file_name);
	}

	private static class StatusIconType
	{
		public const int NOT_RECEIVE = 0;
		public const int RECEIVED = 1;
	}
}
