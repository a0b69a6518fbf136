/*
 * Edits the member and leader slots of the team at selectedTeamIndex, rebuilding
 * calculatingTeamInfo from the slots for the cost and text display. On opening, it restores the
 * cached team collection from the first team when the collection is empty or invalid, and
 * remembers team 0's leader and slot ids. On leaving, DoSaveTeam stores the slots through
 * MonsterTeamUtility. Only when team 0 differs from the last server response does it send
 * MessageSetFormationRequest, and WaitResponse then polls until the handler runs before calling
 * back. Slot id lists hold a member's uid, 1 where the friend button sits, or 0 for an empty slot.
 */
using UnityEngine;
using System;
using System.Collections;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System.Collections.Generic;

public class MonsterTeamMenu : AbstractMonsterTeamMenu
{
	/// <summary>
	/// Shared by the network handler and WaitResponse. receive becomes true once the handler has
	/// run, and result is 1 on success and 0 otherwise.
	/// </summary>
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
		
	/// <summary>
	/// Members of the team being edited. SetupPanelAll assigns it from the player's team, and
	/// ApplyDragDropChanged rebuilds its Member list from the slots.
	/// </summary>
	MonsterTeamInfo calculatingTeamInfo = new MonsterTeamInfo ();
		
	public UnityEngine.Object tutorialMenu;
	/// <summary>
	/// Leader and slot ids of team 0, which are the values sent in the formation request.
	/// </summary>
	long primaryTeamLeaderUid;
	List<long> primaryTeamIdList;

	protected override int MaxTeamIndex
	{
		get { return MonsterTeamUtility.MAX_TEAM_NUM; }
	}

	protected override int CurrentTeamCost 
	{
		get { return calculatingTeamInfo.GetTotalCost(); }
	}

	protected override int MaxTeamCost 
	{
		get { return PlayerDataUtility.PlayerParameter.CostMax; }
	}

	public override void RequestMenuOpen ()
	{		
		// Restores the last shown team, repairs the cached teams if needed, and opens the tutorial
		// overlay when a describe-attribute parameter is stored.
		selectedTeamIndex = MessageCacheData.SelectedTeamIndex;
		
		if (MonsterTeamUtility.IsEmpty())
		{
			// パーティ0がない状態で開いた時、すぐ
			MonsterTeamUtility.Reset(PlayerDataUtility.My1stTeam);
		}
		if (!MonsterTeamUtility.CheckValidity())
		{
			Debug.LogError ("invlid team collection");
			MonsterTeamUtility.Reset(PlayerDataUtility.My1stTeam);
		}
		
		// Team 0 is read after the repair, so the remembered values come from a valid collection.
		GenericPair<long, List<long>> pair = MonsterTeamUtility.GetTeamInfo (0);
		primaryTeamLeaderUid = pair.A;
		primaryTeamIdList = pair.B;
		
		DoOpenMenu (HomeMenuController.MenuType.MonsterTeam);
		object describeAttribute = ParamBank.Retrieve<object> (ParamBank.Key.DescribeAttributeInMenu, null);
		if (describeAttribute != null) {
			GameObject instance = (Instantiate(tutorialMenu)) as GameObject;
			instance.transform.localPosition = new Vector3(0f, 0f, -6f);
		}
	}
	
	protected override bool CanChangeTeamPage()
	{
		// A page change is allowed only when TeamCostOver is false. UpdateTeam then stores the
		// current slots into the team being left and always returns true.
		return (TeamCostOver () == false)
				&& UpdateTeam(selectedTeamIndex);
	}
	
	// Back button is pressed -> param.NextMenu = MenuType.Home
	// Tap monster button -> param.NextMenu = MenuType.MonsterDetail
	protected override void DoSaveTeam(HomeMenuController.ResponseParameter param)
	{
		// パーティ0の書き換えをしてから送信する
		if (selectedTeamIndex == 0) {
			// On team 0, the values come from the slots on screen. Otherwise, they come from the
			// cached team 0.
			GenericPair<long, List<long>> pair = GetTeamInfoFromUIButtons();
			primaryTeamLeaderUid = pair.A;
			primaryTeamIdList = pair.B;
		}
		else {
			GenericPair<long, List<long>> pair =
				MonsterTeamUtility.GetTeamInfo(0); // get from cache
			primaryTeamLeaderUid = pair.A;
			primaryTeamIdList = pair.B;
		}
		
		// MWに変更があるか
		if (!MonsterTeamUtility.IsResponseModified (primaryTeamLeaderUid, primaryTeamIdList)) {
			// If nothing differs from the server response, the slots are saved locally and the
			// menu continues without a request.
			UpdateTeam(selectedTeamIndex);
			MonsterTeamUtility.Save ();
			param.Callback (HomeMenuController.Result.Ok, param.NextMenu);
		} else {
			// Otherwise the formation is sent. The cache and the local teams are updated only on
			// SUCCESS, while receive is set in every case.
			ResponseReceive response = new ResponseReceive();
			
			NetworkManager.Controller.AddRequest (
					new MessageSetFormationRequest (primaryTeamLeaderUid, primaryTeamIdList),
					(BaseMessage _response) => {
						
						MessageSetFormationResponse formationResponse = _response as MessageSetFormationResponse;
						if (formationResponse != null) {
							if (formationResponse.Result == ResultCode.SUCCESS) {
								
								// MessageCacheData 更新
								// mwにない分は、正常とみなす
								MessageCacheData.MyFormation.Leader = formationResponse.Leader;
								MessageCacheData.MyFormation.Formations = formationResponse.Formations;
								
								// Repository に反映
								UpdateTeam (selectedTeamIndex);
								MonsterTeamUtility.Save ();
								response.result = 1;
							} else {
								// エラー
								// 処理を抜ける
								// モーダルダイアログを出す
								response.result = 0;
							}
						} else {
							// 処理を抜ける
							// モーダルダイアログを出す
							response.result = 0;
						}
						response.receive = true;
					});
			NetworkManager.Controller.PostRequest ();
			// The coroutine polls until the handler sets receive. On failure, it sends the
			// controller to Home with an Error result.
			StartCoroutine(WaitResponse(param, response));
		}
	}
	
	IEnumerator WaitResponse(HomeMenuController.ResponseParameter param, ResponseReceive response)
	{
		// Waits at least one frame, even if the response has already arrived.
		do {yield return null;} while(response.receive == false);
		if (response.result == 1) {
			param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
		} else {
			param.Callback(HomeMenuController.Result.Error, HomeMenuController.MenuType.Home);
		}
	}
	
	protected override void SetupPanelAll()
	{
		GenericPair<long, MonsterTeamInfo> team = 
			PlayerDataUtility.PlayerData.PlayerMyTeam.GetMyTeam(selectedTeamIndex, false);
		
		// メモリのコピー回避
		calculatingTeamInfo = team.B;

		// The previous team, reserve panel, buttons and texts are rebuilt in that order for the
		// selected team.
		UpdatePreviousTeam();
		SetupReservePanel();
		SetupMonsterIconButton();
		UpdateText();
	}
	
	private void OnRevertButton()
	{
		// Asks for confirmation before clearing the selected team. Answering No does nothing.
		ModalDialog.ResponseParameter response = new ModalDialog.ResponseParameter
		( ModalDialog.Button.YesNo
                , string.Format(StaticMessage.GetMessage("$_TEAMSELECT_CONFIRM_REVERT")
              , selectedTeamIndex)
                , StaticMessage.GetMessage("$_MODALDIALOG_YES")
                , StaticMessage.GetMessage("$_MODALDIALOG_NO")
			    , RevertCurrentTeamToMain
                , delegate(){ return; }
		);
		
		ModalDialog.Small.Open (response);
	}

	private void UpdateText ()
	{
		UpdateText (calculatingTeamInfo, prevTeamInfo);
		
		// Team 0 gets the main title, and other teams get the sub title with their index.
		if (selectedTeamIndex > 0) {
			teamNumText.Text = string.Format (StaticMessage.GetMessage ("$_MONSTER_TEAM_SUB"), selectedTeamIndex);
		} else {
			teamNumText.Text = StaticMessage.GetMessage ("$_MONSTER_TEAM_MAIN");
		}

		int num = GetMemberNumOnTeamPanel ();
		// Revert is allowed for a sub team that has at least one member. The warning shows for a
		// sub team with three or fewer members, including an empty one.
		if (selectedTeamIndex > 0 && num > 0) {
			revertButton.controlIsEnabled = true;
		} else {
			revertButton.controlIsEnabled = false;
		}

		if (selectedTeamIndex > 0 && (num <= 3)) {
			warningText.Hide (false);
		} else {
			warningText.Hide (true);
		}
	}

	private int GetMemberNumOnTeamPanel ()
	{
		int count = 0;
		foreach(GameObject team in teamPos) {
			MonsterIconButton teambutton = team.GetComponentInChildren<MonsterIconButton> ();
			if (teambutton != null ) {
				count++;
			}
		}
		return count;
	}

	public override void ApplyDragDropChanged ()
	{
		// パーティ配置のコストチェック
		MonsterIconButton button = null;
		// Rebuilds the members from the slots, left to right, and keeps the button of the last
		// filled slot.
		calculatingTeamInfo.Member.Clear ();
		foreach (GameObject team in teamPos) {
			MonsterIconButton teambutton = team.GetComponentInChildren<MonsterIconButton> ();
			if (teambutton != null ) {
				button = teambutton;
				calculatingTeamInfo.Member.Add (teambutton.MyMonsterInfo);
			}
		}

		// 1枚目にモンスターカードが置かれた場合
		if (calculatingTeamInfo.Member.Count == 1 && button != null) {
			// リーダーモンスターに設定し、cost削除、img差し替え
			button.MyMonsterInfo.Leader = true;			
			// When exactly one monster is placed, it becomes the leader and cannot be picked as
			// leader. Its image is redrawn, and the cost text is restored if costs are shown.
			button.MyMonsterInfo.LeaderSelectable = false;
			button.SetupImages (button.MyMonsterInfo);
			if (costDisplayed) {
				button.Image.SetupCostText(button.MyMonsterInfo.Cost);
			}
		}
		
		UpdateText ();
		UpdatePreviousTeam ();
	}

	private void SetupMonsterIconButton ()
	{
		// チームタップ直後はsetupが終わっていない。表示中のチームのinfoを取得する
		GenericPair<long, MonsterTeamInfo> pair
		    = PlayerDataUtility.PlayerData.PlayerMyTeam.GetMyTeam(selectedTeamIndex, false);
		
		// Places the team members, then puts the friend button into the first slot whose id is 1,
		// then fills the reserve page.
		SetupTeamMembers(pair.B, pair.A);

		MonsterMenuCommon common = MonsterMenuCommon.Instance;
		// 友戦力ボタンの設置
		GenericPair<long, List<long>> team = MonsterTeamUtility.GetTeamInfo (selectedTeamIndex);
		// Only the first 1 is used. If there is none, the friend button is not placed here.
		for(int i = 0 ; i < team.B.Count ; ++i) {
			if(team.B[i] == 1) {
				common.FriendButton.SetActive (true);
				common.FriendButton.transform.parent = teamPos[i].transform;
				common.FriendButton.transform.localPosition = MenuVector.localPos;
				break;
			}
		}
		UpdateReserveMonsterIconButton ();
	}

	protected override List<MonsterInfo> GetReserveMonsterList()
	{
		List<long> monsterUidList = calculatingTeamInfo.GetUids();
		return PlayerDataUtility.PlayerData.PlayerMyMonster.GetMonsterList(monsterUidList, true);
	}
	
	// 現在の編成が、前回と異なっているか
	public bool IsFormationChanged()
	{
		// Compares the slots on screen with the cached formation by count, then leader, then each
		// slot in order. Empty slots are recorded as 1, and with no leader on screen leaderUid
		// stays -1.
		List<long> uidList = new List<long>();
		long leaderUid = -1;
		
		foreach(GameObject team in teamPos) {
			MonsterIconButton teambutton = team.GetComponentInChildren<MonsterIconButton> (); // left to right order
			if (teambutton != null ) {
				uidList.Add (teambutton.MyMonsterInfo.Uid);
				if (teambutton.MyMonsterInfo.Leader) {
					leaderUid = teambutton.MyMonsterInfo.Uid;
				}
			} else {
				uidList.Add (1); //常時表示の0と、配置して0になったケースを吸収するため1にする
			}
		}
		
		// 要素数違い
		if (uidList.Count != MessageCacheData.MyFormation.Formations.Count) {
			return true;
		}

		// リーダーが違う
		if (leaderUid != MessageCacheData.MyFormation.Leader) {
			return true;
		}
		
		// キャッシュにないuidがある
		int length = uidList.Count;
		for (int i = 0; i < length; ++i) {
			if (uidList [i] != MessageCacheData.MyFormation.Formations [i]) {
				return true;
			}
		}
		
		return false;
	}
	
	// PlayerDataのcollectionを更新
	// success == trueを返す
	private bool UpdateTeam(int teamIndex)
	{
		// Writes the slot contents into the team collection at teamIndex.
		GenericPair<long, List<long>> pair = GetTeamInfoFromUIButtons();
		MonsterTeamUtility.Replace(teamIndex, pair.A, pair.B);
		
		return true;
	}
	
	protected override void OnNewTeamPage()
	{
		// Stores the shown team so the next RequestMenuOpen restores it.
		MessageCacheData.SelectedTeamIndex = selectedTeamIndex;
	}
	
	private void RevertCurrentTeamToMain()
	{
		// The team is left with no leader, empty first four slots and 1 in the fifth, where
		// SetupMonsterIconButton puts the friend button. SetupPanelAll then redraws it.
		long leaderUid = 0;
		List<long> idList = new List<long> { 0, 0, 0, 0, 1 };
		
		MonsterTeamUtility.Replace(selectedTeamIndex, leaderUid, idList);
		
		SetupPanelAll();
	}
	
	private GenericPair<long, List<long>> GetTeamInfoFromUIButtons()
	{
		// For each slot, left to right, it adds the monster's uid, 1 when the friend button is
		// there, or 0 otherwise. leaderUid stays 0 if no monster is marked as leader.
		List<long> uidList = new List<long>(); //primaryTeamIdList
		long leaderUid = 0;
		
		// 左から右に処理
		foreach(GameObject team in teamPos) {
			MonsterIconButton teambutton = MonsterMenuUtility.GetMonsterIconButton(team);
			if (teambutton != null ) {
				uidList.Add (teambutton.MyMonsterInfo.Uid);
				if (teambutton.MyMonsterInfo.Leader) {
					leaderUid = teambutton.MyMonsterInfo.Uid;
				}
			}
			else {
				//自分の戦力は空枠がなく、子ボタンを入れ替える処理になっている。
				MonsterFriendIconButton friendteambutton = MonsterMenuUtility.GetMonsterFriendIconButton(team);
				if(friendteambutton != null) {
					uidList.Add (1); //リーダーが自分自身なら1を送信する
				}
				else {
					uidList.Add (0);
				}
			}
		}
		
		return new GenericPair<long, List<long>>(leaderUid, uidList);
	}
	
	private void UpdatePreviousTeam()
	{
		// Empties prevTeamInfo and refills it with the current members, in order.
		prevTeamInfo.GetMonsters().Clear();
		
		// メモリのコピーはしない
		foreach(AbstractMonsterInfo info in calculatingTeamInfo.GetMonsters()) {
			prevTeamInfo.AddMonster(info);
		}
	}
}
