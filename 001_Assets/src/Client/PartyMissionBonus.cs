/*
 * Fills in one party-mission bonus row: the point count it needs, the reward name and a marker
 * showing whether it has been collected. The icon is taken from the reward's first item, or from
 * its first monster when there are no items.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class PartyMissionBonus : MonoBehaviour
{
	public GameObject dummyIcon;
	public SpriteText countText;
	public SpriteText bonusText;
	
	public GameObject getIconObj;
	
	public MonsterIconButton monsterIconButton;
	public ItemIcon itemIcon;
	
	MonsterIconButton mons;
	ItemIcon item;
	
	public void Setup(MessageBonusInfo bonusInfo, bool isGotten)
	{
		countText.Text = string.Format(StaticMessage.GetMessage("$_PARTYMISSION_FLOOR_POINT_SUM"), bonusInfo.Num);
		
		string viewName;
		if(CommonUtils.TryGetPresentViewName(bonusInfo.PresentGroupInfo, out viewName))
		{
			bonusText.Text = viewName;
		}
		
		// The collected marker is hidden by scaling it to zero, not by deactivating it.
		getIconObj.transform.localScale = isGotten ? Vector3.one : Vector3.zero;
		
		if(0 < bonusInfo.PresentGroupInfo.Items.Count)
		{
			MessageResourceInfo resource = bonusInfo.PresentGroupInfo.Items[0];
			// Each call adds a new icon under dummyIcon, placed at its origin.
			item = Instantiate(itemIcon, Vector3.zero, Quaternion.identity) as ItemIcon;
			item.transform.parent = dummyIcon.transform;
			item.transform.localPosition = Vector3.zero;
			item.Setup(resource.ResType);
		}
		else
		{
			// When there are no items, the reward group must contain at least one monster.
			MessageMonsterInfo monster = bonusInfo.PresentGroupInfo.Monsters[0];
			mons = Instantiate(monsterIconButton, Vector3.zero, Quaternion.identity) as MonsterIconButton;
			mons.transform.parent = dummyIcon.transform;
			mons.transform.localPosition = Vector3.zero;	
			mons.SetupFriendImages(monster.MonsterId, monster.Level, monster.Exp, monster.SkillLevel, monster.LeaderSkillId);
		}
		
	}
}
