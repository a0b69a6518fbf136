/*
 * Shows one helper's room in a party mission list: Setup fills in the name, rank and last play
 * time, shows or hides the friend and beginner badges, and takes in an optional icon button, while
 * a tap asks PartyMissionMenu to move into that room.
 */
using UnityEngine;

using Dorbetor.PELRILIO.DragonFever.Protocol;

// ----------------------------------------------------------------------------
// Room to select in a party mission.
// ----------------------------------------------------------------------------
public class RoomListItem : MonoBehaviour
{
	public SpriteText      playerName;
	public SpriteText      rank;
	public SpriteText      playDate;
	public GameObject      friendBonus;
	public SpriteText      friendBonusText;
	public UIButton        selectButton;
	public SpriteText      selectButtonText;
	public GameObject      helperIconParent;
	public GameObject      beginner;

	/// <summary>
	/// Kept from Setup so that OnButton can tell PartyMissionMenu which room was picked.
	/// </summary>
	private int partyRoomId;

	private void Start()
	{
	}
	
	private void Update()
	{
	}

	public void Setup(MessageHelperInfo helper, GameObject button, int partyRoomId)
	{
		this.partyRoomId = partyRoomId;

		playerName.Text = helper.Name;
		rank.Text = helper.Rank.ToString();
		playDate.Text = DateTimeUtility.GetLastPlayedAtString(helper.LastPlayedAt, string.Empty);
		if (helper.IsFriend > 0) {
			// The friend badge is hidden by scaling it to zero, not by deactivating it.
			friendBonus.transform.localScale = Vector3.one;
		} else {
			friendBonus.transform.localScale = Vector3.zero;
		}

		// The icon button is optional; when given it is moved under the icon parent and shows the
		// helper's monster.
		if (button != null) {
			button.transform.parent = helperIconParent.transform;
			button.transform.localPosition = MenuVector.localPos;
			MonsterIconButton inventoryIcon = button.GetComponent<MonsterIconButton>();
			inventoryIcon.SetupHelperImages(helper.Monster);
		}

		// The beginner badge shows only when InitFriend equals 1.
		beginner.transform.localScale = (helper.InitFriend == 1) ? Vector3.one : Vector3.zero;
	}

	private void OnButton()
	{
		PartyMissionMenu.Instance.ChangeRoomToMember(partyRoomId);
	}
}
