/*
 * Data holder for one present row. CreatePresentItemView fills it, and the menu and its
 * PresentListItem share it; IsUnitMai passes resType to CommonUtils.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class PresentItemView
{
	public bool isMonster;
	public bool isGiftCard;
	public bool isReceived;
	public int resType;
	public string itemName;
	public string caption;
	public int receiveNum;
	public int presentID;
	public PresentListItem receiveButton;
	public MessageMonsterInfo monsterInfo;

	public bool IsUnitMai { get { return CommonUtils.IsUnitMai(resType); } }
}
