/*
 * Runs the tutorial's scripted team-formation screen. Start builds four team icons and one friend
 * icon. Setup disables the controls that are not in use, SetupTeamMonsters moves each icon to its
 * monster's battle slot, and SetupReserveMonster creates the one icon the player may drag. After
 * the drop, ApplyDragDropChanged recomputes the stat texts from the icons under teamPos and turns
 * the dropped icon into a button. That button opens the detail dialog, whose leader or back button
 * moves the leader mark from slot 0 to slot 2. Each step is reported to missionMenu.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

// 画面に配置する
public class TutorialMonsterTeamMenu : MonoBehaviour
{
	public SpriteText attackText;
	public SpriteText hpText;
	public SpriteText costText;
	public SpriteText monsterNumText;
	public SpriteText pageNumText;
	public SpriteText sortNameText;
	public GameObject[] teamPos;
	public GameObject[] reservePos;
	public UIButton[] pageButton;
	public UIButton revertButton;
	public UIButton[] invalidButton;
	public UIStateToggleBtn[] invalidToggleButton;

	public int prevTotalHp;
	public int prevTotalAttackPt;
	public Dictionary<int, int> prevAttackPt;
	public SpriteText[] attrAttackText;
	public SpriteText[] attrArrowkText;

	public TutorialMissionMenu missionMenu;
	public Object iconButton;
	public Object iconFriend;

	private List<GameObject> button;
	private GameObject buttonFriend;
	/// <summary>
	/// Set only by SetupReserveMonster. Every method that reads it, except
	/// SetDraggableForReserveMonster, assumes it is not null.
	/// </summary>
	private GameObject draggableButton;

	private void Start()
	{
		button = new List<GameObject>();
		// These first parents are temporary, because SetupTeamMonsters later moves each icon to
		// the slot given by its BattlePos.
		for (int i = 0; i < 4; i++) {
			GameObject obj = Instantiate(iconButton) as GameObject;
			obj.transform.parent = teamPos[i].transform;
			obj.transform.localPosition = MenuVector.localPos;
			button.Add(obj);
		}

		buttonFriend = Instantiate(iconFriend) as GameObject;
		// The friend icon sits under teamPos[1] and is never made draggable.
		buttonFriend.transform.parent = teamPos[1].transform;
		buttonFriend.transform.localPosition = MenuVector.localPos;
		MonsterFriendIconButton b = buttonFriend.GetComponentInChildren<MonsterFriendIconButton>();
		b.SetDraggable(false);
	}

	private void Update()
	{
	}

	public void Setup()
	{
		revertButton.controlIsEnabled = false;
		foreach (UIButton b in invalidButton) {
			b.collider.enabled = false;
		}
		foreach (UIStateToggleBtn t in invalidToggleButton) {
			t.collider.enabled = false;
		}
	}

	public void SetupTeamMonsters()
	{
		MonsterTeamInfo monsterTeam = Tutorial.Settings.MyTeamOnTeamMenu;
		int c = monsterTeam.Count();
		for (int i = 0; i < c; i++) {
			MonsterInfo info = monsterTeam.GetMonster(i);
			info.TeamMember = false;
			info.SupportMember = false;
			info.LeaderSelectable = false;

			// button holds four icons, so a team of more than four monsters would throw here.
			GameObject obj = button[i];
			if (obj != null) {
				obj.SetActive(true);
				obj.transform.parent = teamPos[info.BattlePos].transform;
				obj.transform.localPosition = MenuVector.localPos;
				MonsterIconButton b = obj.GetComponentInChildren<MonsterIconButton>();
				b.SetupImages(info);
				b.SetDraggable(false);
				b.buttonCallback = null;
				// The icon in slot 2 cannot be tapped; ChangeLeaderMonster later gives it the
				// leader mark.
				if (info.BattlePos == 2) {
					UIButton uiButton = obj.GetComponent<UIButton>();
					uiButton.collider.enabled = false;
				}
			}
		}
		SetupText();
	}

	public void SetupReserveMonster()
	{
		MonsterInfo info = Tutorial.Settings.SelectedPartner;
		// A new icon is instantiated on every call, and draggableButton keeps only the latest one.
		draggableButton = Instantiate(iconButton) as GameObject;
		draggableButton.transform.parent = reservePos[0].transform;
		draggableButton.transform.localPosition = MenuVector.localPos;
		MonsterIconButton b = draggableButton.GetComponentInChildren<MonsterIconButton>();
		b.SetupImages(info);
		b.SetDraggable(false);
		b.buttonCallback = null;
	}


	public void SetDraggableForReserveMonster(bool isDraggable)
	{
		// Both checks make this a no-op if SetupReserveMonster has not run yet.
		if (draggableButton != null) {
			MonsterIconButton b = draggableButton.GetComponentInChildren<MonsterIconButton>();
			if (b != null) {
				b.SetDraggable(isDraggable);
			}
		}
	}

	public void ApplyDragDropChanged()
	{
		this.missionMenu.OnSetTeamFormation();

		MonsterIconButton mi = draggableButton.GetComponentInChildren<MonsterIconButton>();
		mi.SetDraggable(false);
		// Setting LeaderSelectable makes ButtonCallback offer the leader button for this icon.
		mi.MyMonsterInfo.LeaderSelectable = true;
		mi.buttonCallback = () => { ButtonCallback(); };
		// Compares the settings team with the team built from the icons now under teamPos.
		UpdateText();
	}

	public void ButtonCallback()
	{
		MonsterIconButton mi = draggableButton.GetComponentInChildren<MonsterIconButton>();
		MonsterInfo param = mi.MyMonsterInfo;
		MonsterDetailDialog dlg = MonsterDetailDialog.Instance;
		if (dlg != null) {
			MonsterDetailDialog.ResponseParameter response = new MonsterDetailDialog.ResponseParameter();
			if (param.LeaderSelectable) {
				// Disabling the collider stops this icon from opening the dialog a second time.
				mi.collider.enabled = false;
				response.Button = MonsterDetailDialog.ButtonType.LeaderAndClose;
				response.LeaderButtonCallback = () => { this.missionMenu.OnSetLeaderButton(); ChangeLeaderMonster(); };
			} else {
				response.Button = MonsterDetailDialog.ButtonType.Close;
			}
			response.Dialog = MonsterDetailDialog.DialogType.Monster;
			response.MyMonsterInfo = param;
			dlg.ShowDialog(response);
			// Called after ShowDialog, so it acts on the dialog that was just shown.
			dlg.CloseButtonDisable();

			SeHandler.Instance.Play(14);
			// The back button does the same as the leader button: it notifies missionMenu and
			// moves the leader mark.
			response.BackButtonCallback = () => { this.missionMenu.OnSetLeaderButton(); ChangeLeaderMonster(); };

			this.missionMenu.OnOpenMonsterDetail(new Vector3(-117f, -330f, -7f));
		}
	}

	public class ResponseReceive
	{
		public int result;
		public bool receive;
		
		public ResponseReceive()
		{
			result = 0;
			receive = false;
		}
	}

	private void ChangeLeaderMonster()
	{
		// Uses fixed slots: the mark leaves teamPos[0] and goes to teamPos[2], the slot whose icon
		// SetupTeamMonsters made untappable.
		MonsterIconButton old = MonsterMenuUtility.GetMonsterIconButton(teamPos[0]);
		old.MyMonsterInfo.Leader = false;
		old.SetupLeaderImage();
		MonsterIconButton cur = MonsterMenuUtility.GetMonsterIconButton(teamPos[2]);
		cur.MyMonsterInfo.Leader = true;
		cur.SetupLeaderImage();
	}

	private void SetupText()
	{
		// Passing the same team as both old and new makes every text show no change at setup.
		UpdateTextInside(Tutorial.Settings.MyTeamOnTeamMenu, Tutorial.Settings.MyTeamOnTeamMenu);
	}

	private void UpdateText()
	{
		List<MonsterIconButton> buttonList = MonsterMenuUtility.GetMonsterIconButtonList(teamPos);
		MonsterTeamInfo mynew = new MonsterTeamInfo();
		foreach (MonsterIconButton mi in buttonList)
		{
			mynew.AddMonster(mi.MyMonsterInfo);
		}
		UpdateTextInside(Tutorial.Settings.MyTeamOnTeamMenu, mynew);
	}

	private void UpdateTextInside(MonsterTeamInfo oldTeam, MonsterTeamInfo newTeam)
	{
		// Each total is the sum of the per-attribute values, so attribute values of 10 and 20 give
		// 30.
		Dictionary<int, int> s2 = oldTeam.GetAttackPointByAverage();
		int myTotalAttackPt = 0;
		foreach (KeyValuePair<int, int> kv in s2)
		{
			myTotalAttackPt += kv.Value;
		}

		Dictionary<int, int> s3 = newTeam.GetAttackPointByAverage();
		int afterTotalAttackPt = 0;
		foreach (KeyValuePair<int, int> kv in s3)
		{
			afterTotalAttackPt += kv.Value;
		}
		MonsterMenuUtility.SetColorPtText(attackText, myTotalAttackPt, afterTotalAttackPt);
		MonsterMenuUtility.SetColorPtText(hpText, oldTeam.GetHPMax(), newTeam.GetHPMax());

		// Indexes 1 through 6 are read, so both text arrays need at least seven entries and both
		// dictionaries need keys 1 to 6, or the indexers throw.
		for (int i = 1; i <= 6; i++)
		{
			MonsterMenuUtility.SetColorPtText(attrAttackText[i], attrArrowkText[i], s2[i], s3[i]);
		}

		int cost1 = newTeam.GetTotalCost();
		// A total cost of 25, for example, is shown as "25/31".
		costText.Text = string.Format("{0}/31", cost1);
		monsterNumText.Text = "5/20";
		pageNumText.Text = "1/1";
	}
}
