/*
 * Fills one bonus row: the required count, the reward description, a cover shown when isGotten is
 * true, and a reward icon created at the dummyIcon position under this object's parent.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class HatsutomoButton : MonoBehaviour {
	public GameObject dummyIcon;
	public SpriteText countText;
	public SpriteText bonusText;
	public GameObject getIconObj;
	public MonsterIconButton monsterIconButton;
	public ItemIcon itemIcon;

	public void Setup(MessageHatsutomoBonusInfo bonusInfo, bool isGotten) {
		// 必要数表記
		countText.Text = string.Format(StaticMessage.GetMessage("$_HATSUTOMO_NUM_BONUS"), bonusInfo.HatsutomoNum);

		// 景品説明文
		string text = PresentUtils.FormatContents(bonusInfo.PresentGroupInfo);
		// "\n"[0] is the newline character, so every trailing newline is removed from the
		// formatted contents.
		text = text.TrimEnd("\n"[0]);
		bonusText.Text = text;

		// 表示カバー
		getIconObj.transform.localScale = isGotten ? Vector3.one : Vector3.zero;

		// ボタン作成
		if (0 < bonusInfo.PresentGroupInfo.Items.Count) {
			// アイテム景品
			MessageResourceInfo itemInfo = bonusInfo.PresentGroupInfo.Items[0];
			ItemIcon itemicon = Instantiate(itemIcon, dummyIcon.transform.localPosition, Quaternion.identity) as ItemIcon;
			itemicon.transform.parent = this.gameObject.transform.parent;
			itemicon.Setup(itemInfo.ResType);
		}
		else {
			// モンスター景品
			MessageMonsterInfo monsterInfo = bonusInfo.PresentGroupInfo.Monsters[0];
			MonsterIconButton button = Instantiate(monsterIconButton, dummyIcon.transform.localPosition, Quaternion.identity) as MonsterIconButton;
			button.transform.parent = this.gameObject.transform.parent;
			button.SetupFriendImages(monsterInfo.MonsterId, monsterInfo.Level, monsterInfo.Exp, monsterInfo.SkillLevel, monsterInfo.LeaderSkillId);
		}
	}
}
