/*
 * Fills the tutorial monster menu with a fixed team from Tutorial.Settings. Start pools four
 * hidden icon buttons and one friend icon under this object. Setup moves one icon under the node
 * for each member's battle position and puts the friend icon under the first node left empty. The
 * team and synthesis variants differ only in which team they show and which button they hook, and
 * a tap on that button is forwarded to TutorialMissionMenu.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class TutorialMonsterMenu : MonoBehaviour 
{
	public Object iconButton = null;
	public Object iconFriend = null;
	public GameObject[] buttonNode = null;
	public UIButton teamButton = null;
	public UIButton synthesisButton = null;

	public TutorialMissionMenu missionMenu = null;

	private List<GameObject> button = null;
	private GameObject buttonFriend = null;

	// Use this for initialization
	void Start () 
    {
		button = new List<GameObject>();
		// Setup indexes this pool by team slot, so a team passed to it must have at most four
		// members.
		for (int i = 0; i < 4; ++i)
		{
			GameObject obj = Instantiate(iconButton) as GameObject;
			obj.transform.parent = gameObject.transform;
			obj.SetActive(false);
			button.Add(obj);
		}

		buttonFriend = Instantiate(iconFriend) as GameObject;
		buttonFriend.SetActive(false);
		buttonFriend.transform.parent = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

	// チーム編成メニュー用.
	public void SetupOnTeamMenu()
	{
		Setup(Tutorial.Settings.MyTeamOnTeamMenu);
		SetupTeamButton();
	}

	// 合成メニュー用.
	public void SetupOnSynthesisMenu()
	{
		Setup(Tutorial.Settings.MyTeamOnSynthesisMenu);
		SetupSynthesisButton();
	}
	
	private void Setup(MonsterTeamInfo teamInfo)
	{
		int count = teamInfo.Count();
		for (int i = 0; i < count; ++i)
		{
			MonsterInfo mon = teamInfo.GetMonster(i);
			// These flags are cleared on every member before its icon is built.
			mon.TeamMember = false;
			mon.SupportMember = false;
			mon.LeaderSelectable = false;

			GameObject ch = button[i];
			if (ch != null)
			{
				ch.SetActive(true);
				// BattlePos must be a valid index into buttonNode.
				ch.transform.parent = buttonNode[mon.BattlePos].transform;
				ch.transform.localPosition = MenuVector.localPos;

				MonsterIconButton btn = ch.GetComponentInChildren<MonsterIconButton>();
				btn.SetupImages(mon);
				btn.SetDraggable(false);
				btn.buttonCallback = null;
			}
		}

		// Runs after all members are placed, so the first node without children gets the friend
		// icon; if no node is empty the friend icon is not moved.
		for (int i = 0;i < buttonNode.Length;++i)
		{
			if (buttonNode[i].transform.childCount <= 0)
			{
				buttonFriend.SetActive(true);
				buttonFriend.transform.parent = buttonNode[i].transform;
				buttonFriend.transform.localPosition = MenuVector.localPos;

				MonsterFriendIconButton btn = buttonFriend.GetComponentInChildren<MonsterFriendIconButton>();
				btn.SetDraggable(false);

				break;
			}
		}

	}

	private void SetupTeamButton()
	{
		teamButton.AddInputDelegate(OnClickTeamButton);
	}

	private void SetupSynthesisButton()
	{
		synthesisButton.AddInputDelegate(OnClickSynthesisButton);
	}
	
	private void OnClickTeamButton(ref POINTER_INFO ptr)
	{
		// Only TAP events are forwarded; other pointer events on the button are ignored.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			missionMenu.OnTeamButton();
		}
	}

	private void OnClickSynthesisButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			missionMenu.OnSynthesisButton();
		}
	}

}
