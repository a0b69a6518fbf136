/*
 * Shows a message naming a player who obtained a rare monster, together with that monster's icon,
 * and on click sends that player a friend request.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class GachaRareInfo : MonoBehaviour {
  public MonsterIconButton monsterIconButtonPrefab;

  public SpriteText infoText;

  private MonsterIconButton icon;

  private MessageGachaRareInfo gachaRareInfo;

  public void Setup(MessageGachaRareInfo info) {
    gachaRareInfo = info;
    DataMonsterRow data = DataTableUtility.GetMonsterData(info.RareMonsterId);
    string monster_name = MonsterViewName.Rarity(data.rarity) + " " + MonsterViewName.Name(data);
    infoText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_LUCKY_PLAYER"), info.Name, monster_name);
    // The icon is created once, placed beside this object under the same parent, and reused by
    // later Setup calls.
    if (icon == null) {
      icon = Instantiate(monsterIconButtonPrefab, Vector3.zero, Quaternion.identity) as MonsterIconButton;
      icon.transform.parent = base.gameObject.transform.parent;
      icon.transform.localPosition = new Vector3(-210f, 10f, -1f);
    }
    icon.SetupFriendImages(info.RareMonsterId, info.Level, 0, 1, data.leader_skill_id);
  }

  /// <summary>
  /// Uses the name and identifier stored by the most recent Setup.
  /// </summary>
  private void OnClick() {
    FriendUtils.SendRequest(ConstFriend.REQUEST_TYPE_REQUEST, "$_FRIEND_REQUEST_SEND", "$_FRIEND_REQUEST_SENDED", gachaRareInfo.Name, gachaRareInfo.UserIdentifier, null);
  }
}
