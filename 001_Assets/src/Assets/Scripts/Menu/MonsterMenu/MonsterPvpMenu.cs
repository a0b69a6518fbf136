/*
 * Runs the PvP team editor, where the player fills a separate monster team for each round and
 * saves them all as one PvP team. A nested team class keeps one team per round index and answers
 * cost, HP, attack and count queries as totals over all rounds. On open, the saved PvP team is
 * fetched and each saved monster is filed into its round. Drag-and-drop edits rebuild only the
 * round shown on screen. Saving requires at least one monster and no empty round before the last
 * filled one, and the save callback runs only after the server reports success.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MonsterPvpMenu : AbstractMonsterTeamMenu
{
	#region Private constants
	private const int MAX_ATTACK_TURN = 3;
	#endregion
	#region Public members
	public UIButton[] roundPaginationButtons;
	public UIButton testButton;

	public GameObject buttonBlocker;
	#endregion
	#region Private members
	/// <summary>
	/// Holds every round's team. The base menu's totals (cost, HP, attack, uids) are read from this
	/// object, so they always cover all rounds and not just the visible one.
	/// </summary>
	private PvpTeamInfo pvpTeamManager = new PvpTeamInfo();

	/// <summary>
	/// Team made of per-round teams. Its overrides ignore the inherited single-team storage and add
	/// up across the teams in teamsByRound instead.
	/// </summary>
	private class PvpTeamInfo : MonsterTeamInfo
	{
		/// <summary>
		/// Keys are the 0-based round indices used by selectedTeamIndex. GetTeam creates entries on
		/// first access, so a key can exist with an empty team.
		/// </summary>
		public System.Collections.Generic.Dictionary<int, MonsterTeamInfo> teamsByRound = new System.Collections.Generic.Dictionary<int, MonsterTeamInfo>();

		#region Public methods
		public PvpTeamInfo()
		{
		}
		/// <summary>
		/// Empties each round's team but keeps the dictionary entries, so afterwards Count returns
		/// 0 and GetTeam hands back the same, now empty, team objects.
		/// </summary>
		public override void Clear()
		{
			foreach(var team in teamsByRound.Values)
			{
				team.Clear();
			}
		}
		/// <summary>
		/// Clears the target first, then adds every round's monsters in dictionary order. The
		/// result is a single flat team with no round information.
		/// </summary>
		public void CopyAllInto(MonsterTeamInfo team)
		{
			team.Clear();
			foreach(var monsterTeam in teamsByRound.Values)
			{
				foreach(var monster in monsterTeam.GetMonsters())
				{
					team.AddMonster(monster);
				}
			}
		}
		/// <summary>
		/// Matches on Id, not Uid, across all rounds.
		/// </summary>
		public bool Contains(MonsterInfo monster)
		{
			foreach(var monsterTeam in teamsByRound.Values)
			{
				foreach(var monsterInTeam in monsterTeam.GetMonsters())
				{
					if(monsterInTeam.Id == monster.Id)
					{
						return true;
					}
				}
			}
			return false;
		}
		public override int Count()
		{
			var teamCount = 0;
			foreach(var team in teamsByRound.Values)
			{
				teamCount += team.Count();
			}
			return teamCount;
		}
		public MonsterTeamInfo GetTeam(int roundIndex)
		{
			if(!teamsByRound.ContainsKey(roundIndex))
			{
				teamsByRound[roundIndex] = new MonsterTeamInfo();
			}
			return teamsByRound[roundIndex];
		}
		/// <summary>
		/// Per-attribute attack totals. The buckets are preset for six attribute keys, and the +=
		/// on a key that is missing throws KeyNotFoundException, so every monster's Attribute must
		/// be one of those keys.
		/// </summary>
		public override System.Collections.Generic.Dictionary<int, int> GetAttackPointByAverage()
		{
			var result = new System.Collections.Generic.Dictionary<int, int>();
			result.Add(5, 0);
			result.Add(1, 0);
			result.Add(4, 0);
			result.Add(6, 0);
			result.Add(2, 0);
			result.Add(3, 0);
			foreach(var team in teamsByRound.Values)
			{
				foreach(MonsterInfo monster in team.GetMonsters())
				{
					// Integer division. For example, an attack point of 250 with DefaultAttackTurn
					// 3 adds 83, not 83.33.
					result[monster.Attribute] += monster.GetAttackPoint() / monster.DefaultAttackTurn;
				}
			}
			return result;
		}
		public override int GetHPMax()
		{
			var totalHPMax = 0;
			foreach(var team in teamsByRound.Values)
			{
				totalHPMax += team.GetHPMax();
			}
			return totalHPMax;
		}
		public override int GetTotalAttackPointByAverage()
		{
			var totalAttackPoint = 0;
			foreach(var team in teamsByRound.Values)
			{
				foreach(MonsterInfo monster in team.GetMonsters())
				{
					totalAttackPoint += monster.GetAttackPoint() / monster.DefaultAttackTurn;
				}
			}
			return totalAttackPoint;
		}
		/// <summary>
		/// In PvP a monster's cost is its DefaultAttackTurn, the same value GetDisplayCost shows.
		/// This total over all rounds is what CurrentTeamCost compares against MaxPvpCost.
		/// </summary>
		public override int GetTotalCost()
		{
			var teamPoint = 0;
			foreach(var team in teamsByRound.Values)
			{
				foreach(MonsterInfo monster in team.GetMonsters())
				{
					teamPoint += monster.DefaultAttackTurn;
				}
			}
			return teamPoint;
		}
		public override System.Collections.Generic.List<long> GetUids()
		{
			var uids = new System.Collections.Generic.List<long>(monsters.Count);
			foreach(var team in teamsByRound.Values)
			{
				foreach(MonsterInfo monster in team.GetMonsters())
				{
					uids.Add(monster.Uid);
				}
			}
			return uids;
		}
		#endregion
	}
	#endregion

	#region MonsterMenuBase
	/// <summary>
	/// Resets to round 0, empties all rounds and notifies the tutorial before the saved team
	/// arrives, so loaded monsters land in clean teams.
	/// </summary>
	public override void RequestMenuOpen()
	{
		selectedTeamIndex = 0;
		OnNewTeamPage();
		pvpTeamManager.Clear();
		TutorialPvp.OnMenuOpening(this);
		
		// For each saved entry, the player's own MonsterInfo is looked up by MonsterId, tagged
		// with the saved slot position and added to the team of the saved round.
		PlayerPvpInfo.WithPvpTeamInfo((MessagePvpTeamInfo info) => {
			if(info != null) {
				var playerMyMonsterList = PlayerDataUtility.PlayerData.PlayerMyMonster.MyMonsterInfoList;
				foreach(var monsterInfo in info.Monsters) {
					// Saved monsters the player no longer owns are skipped without notice.
					if(playerMyMonsterList.ContainsKey(monsterInfo.MonsterId)) {
						var monsterData = playerMyMonsterList[monsterInfo.MonsterId];
						monsterData.BattlePos = monsterInfo.Position;
						var teamInfo = pvpTeamManager.GetTeam(monsterInfo.Round);
						teamInfo.AddMonster(monsterData);
					}
				}
			}
			// Runs whether or not team info came back, so a null result opens the menu with empty
			// rounds.
			DoOpenMenu(HomeMenuController.MenuType.MonsterPvp);
		});
	}

	public override void CallbackAfterStart()
	{
		warningText.Text = "$_PVP_LESS_NOTICE";
	}

	public override void CallbackAfterBringIn()
	{
		TutorialPvp.OnMenuOpened(this);
	}

	/// <summary>
	/// Rebuilds the visible round from the icons now sitting in the team panels. The other rounds
	/// are left as they are.
	/// </summary>
	public override void ApplyDragDropChanged()
	{
		// Snapshots every round into prevTeamInfo before the current round is changed, so
		// UpdateText can be given the state from before this edit.
		pvpTeamManager.CopyAllInto(prevTeamInfo);
		var team = CurrentTeam;
		team.Clear();
		for(var loop = 0; loop < teamPos.Length; loop++)
		{
			var panel = teamPos[loop];
			var iconButton = panel.GetComponentInChildren<MonsterIconButton>();
			if(iconButton != null)
			{
				var monsterInfo = iconButton.MyMonsterInfo;
				// BattlePos is the panel index. Empty panels are skipped, so positions can have
				// gaps, for example 0 and 2 with nothing in 1.
				monsterInfo.BattlePos = loop;
				team.AddMonster(monsterInfo);
			}
		}
		UpdateText();
	}
	#endregion

	public static MonsterPvpMenu Instance
	{
		// Searches the scene for a MonsterPvpMenu on every access and yields null if there is
		// none.
		get{ return UnityEngine.Object.FindObjectOfType(typeof(MonsterPvpMenu)) as MonsterPvpMenu; }
	}
	public MonsterTeamInfo CurrentTeam
	{
		// Calls GetTeam, so reading this for a round never touched before adds an empty entry for
		// that round.
		get { return pvpTeamManager.GetTeam(selectedTeamIndex); }
	}
	protected override int CurrentTeamCost
	{
		get{ return pvpTeamManager.GetTotalCost(); }
	}
	protected override int MaxTeamCost
	{
		get{ return PlayerDataUtility.PlayerParameter.MaxPvpCost; }
	}
	/// <summary>
	/// Rejects a gap: an empty round below the highest filled round. It shows a dialog that jumps
	/// to the first such round and returns false.
	/// </summary>
	private bool AssertAllRoundsFilled()
	{
		var maxRound = 0;
		foreach(var roundIndex in pvpTeamManager.teamsByRound.Keys)
		{
			var team = pvpTeamManager.teamsByRound[roundIndex];
			// A round only raises maxRound when its index is above the current maxRound, so round
			// 0 alone never does. Example: rounds 0 and 2 filled gives maxRound 2; rounds 0 and 1
			// are checked, round 1 is empty, and the dialog opens.
			if(roundIndex > maxRound && team.Count() > 0)
			{
				maxRound = roundIndex;
			}
		}
		
		for(var roundIndex = 0; roundIndex < maxRound; roundIndex++)
		{
			var team = pvpTeamManager.GetTeam(roundIndex);
			if(team.Count() == 0)
			{
				var resp = new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_PVP_ROUND_IS_EMPTY"), () => {
					// The second argument is true when the player is now on a round after the
					// empty one.
					GoToNewTeamPage(roundIndex, selectedTeamIndex > roundIndex);
				});
				ModalDialog.Small.Open(resp);
				return false;
			}
		}
		return true;
	}

	private bool AssertAtLeastOneMonster()
	{
		if(pvpTeamManager.Count() < 1)
		{
			ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_PVP_EMPTY_WARNING")));
			return false;
		}
		return true;
	}

	protected override int GetDisplayCost(MonsterInfo monster)
	{
		return monster.DefaultAttackTurn;
	}

	/// <summary>
	/// Builds a list of uids of monsters in any round, plus the dictionary keys of owned monsters
	/// whose DefaultAttackTurn is above MAX_ATTACK_TURN, and passes that list with true to
	/// GetMonsterList.
	/// </summary>
	protected override System.Collections.Generic.List<MonsterInfo> GetReserveMonsterList()
	{
		var monsterIdsInTeam = pvpTeamManager.GetUids();
		var playerMyMonsterInfo = PlayerDataUtility.PlayerData.PlayerMyMonster;
		foreach(int id in playerMyMonsterInfo.MyMonsterInfoList.Keys)
		{
			var monster = playerMyMonsterInfo.MyMonsterInfoList[id];
			if(monster.DefaultAttackTurn > MAX_ATTACK_TURN)
			{
				monsterIdsInTeam.Add(id);
			}
		}
		return PlayerDataUtility.PlayerData.PlayerMyMonster.GetMonsterList(monsterIdsInTeam, true);
	}

	protected override int MaxTeamIndex
	{
		get{ return PlayerDataUtility.PlayerParameter.MaxPvpRounds; }
	}

	private void DoClearTeam()
	{
		CurrentTeam.Clear();
		SetupPanelAll();
	}
	
	/// <summary>
	/// Menu-close path. Navigation to the next menu continues only if the save succeeds and the
	/// tutorial's OnMenuDismissed returns true.
	/// </summary>
	protected override void DoSaveTeam(HomeMenuController.ResponseParameter param)
	{
		DoSaveTeam(() => {
			if(TutorialPvp.OnMenuDismissed(this))
			{
				param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
			}
		});
	}

	/// <summary>
	/// Checks in this order: at least one monster, then no gap between rounds. Either failure shows
	/// its own dialog and returns without sending anything.
	/// </summary>
	public void DoSaveTeam(System.Action callback)
	{
		if(!AssertAtLeastOneMonster())
		{
			return;
		}
		if(!AssertAllRoundsFilled())
		{
			return;
		}
		var monstersArray = new System.Collections.Generic.List<MessagePvpTeamMonsterInfo>();
		// Flattens all rounds into one list of round, BattlePos and Uid entries, so the server
		// rebuilds the round split from these fields.
		foreach(var round in pvpTeamManager.teamsByRound.Keys)
		{
			var team = pvpTeamManager.teamsByRound[round];
			foreach(MonsterInfo monster in team.GetMonsters())
			{
				monstersArray.Add(new MessagePvpTeamMonsterInfo(round, monster.BattlePos, monster.Uid));
			}
		}
		
		var pvpTeamInfo = new MessagePvpTeamInfo(1, monstersArray);
		// The callback is not invoked on failure, so callers that chain navigation or a test
		// battle stop there.
		PlayerPvpInfo.SavePvpTeamInfo(pvpTeamInfo, (bool success) => {
			if(success && callback != null)
			{
				callback();
			}
		});
	}
	#region AbstractMonsterTeamMenu
	/// <summary>
	/// Button 0 moves to the next round and is enabled unless this is the last round. Button 1
	/// moves back and is enabled unless this is round 0. With MaxTeamIndex 3 and index 2, button 0
	/// is disabled.
	/// </summary>
	protected override void OnNewTeamPage()
	{
		roundPaginationButtons[0].SetControlState(selectedTeamIndex < MaxTeamIndex - 1 ? UIButton.CONTROL_STATE.ACTIVE : UIButton.CONTROL_STATE.DISABLED);
		roundPaginationButtons[1].SetControlState(selectedTeamIndex > 0 ? UIButton.CONTROL_STATE.ACTIVE : UIButton.CONTROL_STATE.DISABLED);
	}
	protected override void SetLeaderFlags(MonsterInfo monster, long leaderUid)
	{
		// PvPではリーダーはいない.
		monster.Leader = false;
		monster.LeaderSelectable = false;
	}
	protected override void SetupPanelAll()
	{
		// Only the selected round is laid into the team panels; the other rounds exist only in
		// pvpTeamManager.
		SetupTeamMembers(CurrentTeam, 0);
		SetupReservePanel();
		
		UpdateText();
		UpdateReserveMonsterIconButton();
	}
	protected override void Sort(System.Collections.Generic.List<MonsterInfo> monsters, int sortOrder)
	{
		// Replaces the rarity sort with the PvP cost sort and passes every other order through
		// unchanged.
		const int RARITY_SORT = 5;
		const int PVP_COST_SORT = 8;
		sortOrder = (sortOrder == RARITY_SORT) ? PVP_COST_SORT : sortOrder;
		base.Sort(monsters, sortOrder);
	}
	#endregion

	private void UpdateText()
	{
		UpdateText(pvpTeamManager, prevTeamInfo);
		// Shows the round number from 1. Index 0 out of 3 rounds displays "1/3".
		teamNumText.Text = string.Format("{0}/{1}", selectedTeamIndex + 1, MaxTeamIndex);
		// Revert and test are enabled, and the warning hidden, when any round has a monster, not
		// only the visible one.
		var hasMonsters = pvpTeamManager.Count() > 0;
		revertButton.controlIsEnabled = hasMonsters;
		testButton.controlIsEnabled = hasMonsters;
		warningText.Hide(hasMonsters);
	}

	#region Change monster status
	/// <summary>
	/// Asks for confirmation with the 0-based round index in the message. On yes, DoClearTeam
	/// empties only the current round and redraws the panels.
	/// </summary>
	private void OnRevertButton()
	{
		var resp = new ModalDialog.ResponseParameter(ModalDialog.Button.YesNo
			,string.Format(StaticMessage.GetMessage("$_PVP_TEAM_REVERT_CONFIRM"), selectedTeamIndex)
			,StaticMessage.GetMessage("$_MODALDIALOG_YES")
			,StaticMessage.GetMessage("$_MODALDIALOG_NO")
			,DoClearTeam, () => {});
		ModalDialog.Small.Open(resp);
	}
	#endregion

	#region Test mission
	/// <summary>
	/// Waits one frame, stores the received mission as the selected PvP mission, then starts the
	/// mission with the received helper.
	/// </summary>
	System.Collections.IEnumerator DoStartTestMission(MessagePvpMissionInfo pvpMissionInfo, MessageHelperInfo helperInfo)
	{
		yield return null;
		PlayerPvpInfo.SetSelectedPvpMission(pvpMissionInfo);
		MissionUtils.StartMission(0, helperInfo, 1);
	}

	/// <summary>
	/// Waits one frame, then queues and posts a request for a PvP test mission. Any result other
	/// than SUCCESS ends the flow with nothing shown.
	/// </summary>
	System.Collections.IEnumerator DoTestTeam()
	{
		yield return null;
		NetworkManager.Controller.AddRequest(new MessageGetPvpTestMissionRequest(), (BaseMessage _response) => {
			MessageGetPvpTestMissionResponse response = _response as MessageGetPvpTestMissionResponse;
			if(response.Result == ResultCode.SUCCESS)
			{
				StartCoroutine(DoStartTestMission(response.Mission, response.Helper));
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	/// <summary>
	/// Stops if the team is over its cost. Otherwise it saves first and starts the test only after
	/// a successful save, so the test uses the team stored on the server.
	/// </summary>
	void OnTestButton()
	{
		if(TeamCostOver())
		{
			return;
		}
		DoSaveTeam(() =>
		{
			StartCoroutine(DoTestTeam());
		});
	}
	#endregion
}
