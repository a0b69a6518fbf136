/*
 * Runs an evolution screen. The player drops an owned monster into a target slot, and the screen
 * reads that monster's evolution table row to fill up to five material slots from the player's
 * other monsters. Required materials the player does not own get placeholder buttons. It then
 * checks the target and material levels and the gold-coin cost, and enables the synthesis button
 * only after those checks pass. Reserve slots show one page of the sorted owned-monster list;
 * monsters that cannot evolve are blacked out and cannot be dragged. Confirming sends an evolution
 * request, and a FusionPlayer plays the effect and then calls CallbackAfterFusion, which rebuilds
 * the slots and opens the detail dialog. Shared fields carry state between these steps: isBusy and
 * canDoEvolution gate input, while previewGoldCoin, materialMonsterInfo and materialAllCollected
 * are set by the drop handler and read by the later checks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MonsterEvolveMenu : MonsterMenuBase
{
	public SpriteText monsterNumText;
	public SpriteText pageNumText;
	public SpriteText myCoinText;
	public SpriteText needCoinText;
	public SpriteText needCoinLabel;
	public SpriteText sortNameText;
	
	public GameObject targetPos;
	public GameObject[] teamPos;
	public GameObject[] reservePos;
	public GameObject[] blackPanel;
	
	public UIPanel warningLevel;
	public UIPanel warningCoin;
	public UIPanel explainPanel;
	
	/// <summary>
	/// Each flag records whether its panel is currently shown, so the toggle methods call BringIn
	/// or Dismiss only on a change. The explanation starts as hidden and the two warnings start as
	/// shown, so the first ResetMenuParts brings in the explanation and dismisses both warnings.
	/// </summary>
	private bool explainIsEnabled = false;
	private bool warningLevelIsEnabled = true;
	private bool warningCoinIsEnabled = true;
	
	public UIButton[] pageButton;
	public UIButton synthesisButton;
	
	public GameObject[] blackOut;
	public GameObject[] emptyButton;
	public GameObject[] questionButton;
	
	/// <summary>
	/// Gold cost of evolving the current target, taken from its rarity. It is 0 when there is no
	/// target or after ResetMenuParts. It is shown in needCoinText, compared with the player's
	/// coins, and sent with the evolution request.
	/// </summary>
	private int previewGoldCoin = 0;
	
	/// <summary>
	/// Set when an evolution attempt starts. Cleared on "No", when the favorite error closes, on a
	/// failed or missing reply, and after the fusion effect ends. While it is true, OnButton
	/// returns at once.
	/// </summary>
	private bool isBusy = false;
	
	/// <summary>
	/// Icon buttons collected from the target, team and reserve slots. SetButtonActiveSwitch walks
	/// this list, so GetMonsterIconButtonList has to run after buttons are created or moved, or the
	/// switch reaches stale buttons.
	/// </summary>
	private List<MonsterIconButton> monsterIconList;
	
	/// <summary>
	/// False while the confirm dialog or the request is pending, and also when OnButton finds a
	/// detail dialog open. It is passed to SetButtonActiveSwitch to lock or unlock icon taps.
	/// </summary>
	private bool canDoEvolution = true;
	
	/// <summary>
	/// The material list is created here, so CallbackAfterDragDroped and IsLevelEnough depend on
	/// this start callback having run first.
	/// </summary>
	public override void CallbackAfterStart()
	{
		needCoinLabel.Text = StaticMessage.GetMessage("$_NEED");
		materialMonsterInfo = new List<MaterialMonsterInfo>();
	}
	
	/// <summary>
	/// One required material from an evolution row. It holds the monster type id and the minimum
	/// level. SelectMaterialMonsterAuto fills in the owned monster picked for it and whether that
	/// monster meets the level; Monster stays null when nothing matches.
	/// </summary>
	private class MaterialMonsterInfo
	{
		public MaterialMonsterInfo(int id, int level)
		{
			Id = id;
			NeedLevel = level;
			
			// The data row is fetched up front so that an unowned material can still be drawn as a
			// placeholder image.
			Row = DataTableUtility.GetMonsterData(id);
			Monster = null;
			IsLevelOk = false;
		}
		
		public int Id { get; private set; }
		public int NeedLevel { get; private set; }
		
		public DataMonsterRow Row { get; private set; }
		public MonsterInfo Monster { get; set; }
		public bool IsLevelOk { get; set; }
	}
	
	//MenuOpen
	public override void RequestMenuOpen()
	{
		// Uses the cached monster collection when it has not expired, and requests a new one only
		// otherwise. Both paths set the sort order, refresh and open the menu in the same order. A
		// failed or wrong-typed reply leaves the menu closed.
		if (MessageCacheData.Expired(MessageCacheData.Key.Book))
		{
			NetworkManager.Controller.AddRequest(
				new MessageGetMonsterCollectionsRequest(),
				delegate(BaseMessage _response) {
					MessageGetMonsterCollectionsResponse book_response = _response as MessageGetMonsterCollectionsResponse;
					bool ok = ((book_response != null) && (book_response.Result == ResultCode.SUCCESS));
					if (ok == true) {
						MessageCacheData.Add(MessageCacheData.Key.Book, book_response);
						messageResponse = book_response;
						this.SortOrder = MenuSettings.SortOrder;
						RefreshMenu();
						OpenMenu(HomeMenuController.MenuType.MonsterEvolve);
					}
				});
			// The request added above is queued, and the network controller sends it here.
			NetworkManager.Controller.PostRequest();
		}
		else
		{
			messageResponse = MessageCacheData.Get<MessageGetMonsterCollectionsResponse>(MessageCacheData.Key.Book);
			this.SortOrder = MenuSettings.SortOrder;
			RefreshMenu();
			OpenMenu(HomeMenuController.MenuType.MonsterEvolve);
		}
	}
	
	//MenuClose
	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		//動かしているモンスター情報を戻す
		MonsterMenuCommon.Instance.CancelDrag();
		// Saves this menu's current sort order back to the shared settings so the next open
		// restores it.
		MenuSettings.SortOrder = this.SortOrder;
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}
	
	/// <summary>
	/// Collection response last used to open the menu, either from the server or from the cache.
	/// </summary>
	private MessageGetMonsterCollectionsResponse messageResponse = null;
	
	private void RefreshMenu() //MenuOpenかRefresh
	{
		// A full refresh returns to page 1 and clears every slot decoration before the reserve
		// list is rebuilt.
		isBusy = false;
		
		CurrentPage = 1;
		
		ResetMenuParts();
		
		List<MonsterInfo> allMember = PlayerDataUtility.PlayerData.PlayerMyMonster.AllMember;
		
		//予備モンスターリストパネルの最大ページ数計算
		MaxPage = allMember.Count / reservePos.Length;
		// MaxPage is a ceiling division. For example, 23 monsters in 10 reserve slots gives 23/10
		// = 2, and the remainder 3 adds a page, making 3.
		if ((allMember.Count % reservePos.Length) > 0)
		{
			MaxPage = MaxPage + 1;
		}
		
		int reservePosNum = reservePos.Length; 
		ReservePosNum = reservePosNum;
		
		//ページめくりボタンのアクティブ制御
		bool pageButtonActive = (MaxPage > 1) ? true : false;
		// The page buttons only work when there is more than one page.
		foreach (UIButton item in pageButton)
		{
			item.controlIsEnabled = pageButtonActive;
		}
		
		//予備モンスターリストのソート(1回だけ)
		MonsterMenuUtility.Sort(allMember, SortOrder);

		//予備モンスターリストパネルのソートとインサート
		UpdatePanelStatus(allMember);

		//予備モンスターリストボタンのセットアップ
		SetupMonsterIconButton();
		
		// Text is updated last so the page count and sort name reflect the values computed above.
		UpdateText();
	}
	/// <summary>
	/// Reply to the evolution request. It is handed to FusionPlayer and cleared when the detail
	/// dialog that follows the fusion is closed.
	/// </summary>
	private MessageEvolutionSynthesisResponse evolutionResponse = null;
	
	/// <summary>
	/// Runs when the fusion effect finishes. It releases the busy state and unlocks taps, clears
	/// the panels, and returns the target and material buttons to the pool. Then it swaps the old
	/// target uid for the new monster's id in the saved team, rebuilds panel rows from the updated
	/// monster list, and shows the result dialog.
	/// </summary>
	private void CallbackAfterFusion(MessageMonsterInfo newinfo)
	{
		isBusy = false;
		canDoEvolution = true;
		this.SetButtonActiveSwitch(canDoEvolution);
		
		//背景モンスターパネルをリセット
		ResetMenuParts();
		
		MonsterMenuCommon common = MonsterMenuCommon.Instance;
		
		GameObject target = MonsterMenuUtility.GetMonsterButton(targetPos);
		if (target != null)
		{
			//モンスターボタンの親を戻す
			common.RevertHierarchy(target);
		}
		
		List<GameObject> materials = MonsterMenuUtility.GetMonsterButtonList(teamPos);
		foreach (GameObject item in materials)
		{
			//モンスターボタンの親を戻す
			common.RevertHierarchy(item);
		}
		
		// targetMonsterUid was stored when the evolution was confirmed, so the team entry that
		// pointed to the consumed monster now points to the evolved one.
		MonsterTeamUtility.Replace(targetMonsterUid, newinfo.Id);
		MonsterTeamUtility.Save();
		
		//所持情報の更新と並び替え
		List<MonsterInfo> allMember = PlayerDataUtility.PlayerData.PlayerMyMonster.AllMember;
		List<MonsterInfo> sortedData = new List<MonsterInfo>();
		// OverridePanelStatus fills sortedData from the updated list. Each entry is then inserted
		// to get its row.
		OverridePanelStatus(allMember, sortedData);
		
		// Rows visible on the current page. For example, on page 3 with 10 slots, rows 20 to 29
		// are shown, and row 24 lands in reserve slot 4.
		int startRow = (CurrentPage - 1) * ReservePosNum;
		int endRow   = startRow + ReservePosNum;
		
		// Create new GameObject at trget slot.
		foreach (MonsterInfo info in sortedData)
		{
			int row = InsertPanelStatus(info);
			if ((startRow <= row) && (row < endRow))
			{
				GameObject next = common.FreeButton;
				if (next != null)
				{
					int offset = row - startRow;
					next.SetActive(true);
					next.transform.parent = reservePos[offset].transform;
					next.transform.localPosition = MenuVector.localPos;

					MonsterIconButton button = next.GetComponent<MonsterIconButton>();
					button.SetupImages(info);
					// Same evolvability rule as UpdateReserveMonsterIconButton. Evolvable monsters
					// are draggable and shown normally; the rest are blacked out with the "cannot
					// evolve" banner.
					if (DataTableUtility.ExistsEvolutionData(button.MyMonsterInfo.Id))
					{
						button.SetDraggable(true);
						blackPanel[offset].SetActive(false);
						button.Image.RevertBannerText(button.MyMonsterInfo);
					}
					else 
					{
						button.SetDraggable(false);
						blackPanel[offset].SetActive(true);
						button.Image.SetupBannerText(
							StaticMessage.GetMessage("$_EVOLVE_DISABLE"));
					}
				}
			}
		}
		
		// Open MonsterDetailPopup.
		MonsterDetailDialog.ResponseParameter param = new MonsterDetailDialog.ResponseParameter();
		param.Dialog = MonsterDetailDialog.DialogType.Monster;
		param.DontUnloadAsset = true;
		MonsterInfo monsterInfo = new MonsterInfo(newinfo);
		param.MyMonsterInfo = monsterInfo;
		param.MyMonsterInfo.Update();
		// Closing the dialog drops the stored reply and refreshes favorite marks on the reserve
		// buttons. It then regathers the icon list, because the buttons changed during the
		// rebuild.
		param.CloseButtonCallback = delegate() {
			evolutionResponse = null;
			MonsterMenuUtility.UpdateMonsterIconButtonFavorite(reservePos);
			GetMonsterIconButtonList();
		};

		MonsterDetailDialog.PreviousParameter prev = null;
		// When the evolved monster is above level 1, a second info is built from the same message
		// fields but with 1 and 0 in the third and fourth positions. Its attack, level, max HP and
		// skill level are passed to the dialog as the "previous" values.
		if(newinfo.Level > 1){
			MessageMonsterInfo info = new MessageMonsterInfo(newinfo.Id,
			                                                 newinfo.MonsterId,
			                                                 1,
			                                                 0,
			                                                 newinfo.SkillLevel,
			                                                 newinfo.SellPrice,
			                                                 newinfo.LeaderSkillId,
			                                                 newinfo.LeaderSkillEffect,
			                                                 newinfo.GotAt);
			MonsterInfo tempmi = new MonsterInfo(info);
			prev = new MonsterDetailDialog.PreviousParameter();
			prev.AttackPt = tempmi.AttackPoint;
			prev.Level = tempmi.Level;
			prev.HpMax = tempmi.GetHPMax();
			prev.skillLevel = tempmi.SkillLevel;
		}
		MonsterDetailDialog.Instance.ShowDialog(param, prev, 1);
		
		UpdateText();
	}

	/// <summary>
	/// Resets the panels and shows a detail dialog for the bonus monster. Unlike
	/// CallbackAfterFusion, it leaves isBusy and the slot buttons as they are.
	/// </summary>
	private void CallbackAfterBonus(MessageMonsterInfo bonusinfo)
	{
		canDoEvolution = true;
		this.SetButtonActiveSwitch(canDoEvolution);
		
		//背景モンスターパネルをリセット
		ResetMenuParts();
		MonsterInfo monsterInfo = new MonsterInfo(bonusinfo);
		// Open MonsterDetailPopup.
		MonsterDetailDialog.ResponseParameter param = new MonsterDetailDialog.ResponseParameter();
		param.Dialog = MonsterDetailDialog.DialogType.Monster;
		param.MyMonsterInfo = monsterInfo;
		param.CloseButtonCallback = delegate() {
			MonsterMenuUtility.UpdateMonsterIconButtonFavorite(reservePos);
			GetMonsterIconButtonList();
		};
		
		MonsterDetailDialog.Instance.ShowDialog(param);
		
		UpdateText();
	}

	/// <summary>
	/// Does nothing when there is no player data. Otherwise it writes the coin balance,
	/// previewGoldCoin with thousands separators, the monster count against the box limit,
	/// "page/MaxPage", and the sort name.
	/// </summary>
	private void UpdateText()
	{
		PlayerData playerData = PlayerDataUtility.PlayerData;
		if (playerData != null) {
			PlayerParameter param = playerData.PlayerParameter;
			PlayerMyMonsterInfo myMonsterInfo = playerData.PlayerMyMonster;
			
			//ゴールドコイン;
			myCoinText.Text = param.GoldCoinString;
			//強化するのに必要なゴールドコイン
			needCoinText.Text = previewGoldCoin.ToString("#,0");
			
			monsterNumText.Text = GetMonsterNumText(
				myMonsterInfo.MyMonsterInfoList.Count, param.MonsterBoxMax);
			pageNumText.Text = CurrentPage.ToString() + "/" + MaxPage.ToString();
			sortNameText.Text = MonsterMenuSortOrder.GetName(SortOrder);
		}
	}

	//MonsterIconButton List.
	private void GetMonsterIconButtonList()
	{
		// Always builds a new list: target first, then the team slots in order, then the reserve
		// slots. Empty slots are skipped.
		monsterIconList = new List<MonsterIconButton>();
		
		MonsterIconButton target = targetPos.GetComponentInChildren<MonsterIconButton>();
		if (target != null)
		{
			monsterIconList.Add(target);
		}
		foreach (GameObject item in teamPos)
		{
			MonsterIconButton button = item.GetComponentInChildren<MonsterIconButton>();
			if (button != null)
			{
				monsterIconList.Add(button);
			}
		}
		foreach (GameObject item in reservePos)
		{
			MonsterIconButton button = item.GetComponentInChildren<MonsterIconButton>();
			if (button != null)
			{
				monsterIconList.Add(button);
			}
		}
	}
	
	//モンスター詳細ダイアログが開いているかどうか
	//進化ボタンのタップ可否判定に使う
	private bool IsMonsterDetailDialogClosed()
	{
		// The menu counts as closed when there is no dialog instance or the instance is not open.
		MonsterDetailDialog dialog = MonsterDetailDialog.Instance;
		if ((dialog != null) && (dialog.Opened == true)) {
			return false;
		}
		return true;
	}

	//進化ボタンのタップ可否を切り替える
	private void SetButtonActiveSwitch(bool canTapButton)
	{
		// Applies the same tap state to every button in monsterIconList, including the target and
		// material buttons.
		foreach (MonsterIconButton item in monsterIconList)
		{
			item.buttonActiveSwitch(canTapButton);
		}
	}
	
	/// <summary>
	/// Uid of the target monster at confirm time. CallbackAfterFusion reads it after the target has
	/// been consumed.
	/// </summary>
	private long targetMonsterUid = 0;
	/// <summary>
	/// Requirements from the current target's evolution row, in the order of its five material
	/// columns. Empty columns are left out, so list index i matches team slot i.
	/// </summary>
	private List<MaterialMonsterInfo> materialMonsterInfo;
	/// <summary>
	/// True only when every requirement in the last drop check found an owned monster.
	/// CheckMaterialLevelAndGoldCoin keeps the synthesis button off while it is false.
	/// </summary>
	private bool materialAllCollected = false;
	
	/// <summary>
	/// Synthesis button handler. It exits quietly when already busy, when a detail dialog is open,
	/// when the target slot is empty, or when the target has no evolution data. It cancels any drag
	/// in progress before reading the slots.
	/// </summary>
	private void OnButton()
	{
		if (isBusy == true) {
			return;
		}

		canDoEvolution = IsMonsterDetailDialogClosed();
		if (canDoEvolution == false) {
			return;
		}
		
		//ドロップ中だったかもしれないので強制的に動かしているモンスター情報を戻す
		MonsterMenuCommon.Instance.CancelDrag();
		
		MonsterIconButton target = targetPos.GetComponentInChildren<MonsterIconButton>();
		if (target == null) {
			return;
		}
		
		DataEvolutionRow row = DataTableUtility.GetEvolutionData(target.MyMonsterInfo.Id);
		if (row == null) {
			return; //進化不可のモンスターはこないはず
		}
		// isBusy is set before the favorite check, so the error dialog's close callback has to
		// clear it again.
		isBusy = true;
		
		List<long> materials = MonsterMenuUtility.GetMonsterUidList(teamPos);
		bool existsFavorite = false;
		// If any material uid is marked as a favorite, the evolution is refused.
		foreach (long item in materials)
		{
			if (MonsterFavoriteUtility.Contains(item) == true) {
				existsFavorite = true;
			}
		}
		//チームにお気に入りのモンスターがいた場合
		if (existsFavorite == true) {
			ModalDialog.Small.Open(
				new ModalDialog.ResponseParameter(
					StaticMessage.GetMessage("$_ERROR_SYNTHESIS_FAVORITE"), 
					delegate() {
						isBusy = false;
					}
				)
			);
			return;
		}
		
		// Type ids are read from the team slots now, before any request, and handed to the fusion
		// effect later.
		List<int> ids = MonsterMenuUtility.GetMonsterIdList(teamPos); //検索で表示されたモンスターを除外しないため

		targetMonsterUid = target.MyMonsterInfo.Uid;
		
		ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter();
		param.buttonType = ModalDialog.Button.YesNo;
		param.text = string.Format(StaticMessage.GetMessage("$_EVOLUTION_CONFIRM"),
		                           CommonUtils.FormatPrice(previewGoldCoin, "$_GOLD_COIN"));
		// Cancelling releases the busy flag and unlocks the taps that were locked just before the
		// dialog opened.
		param.noButtonCallback = delegate() {
			isBusy = false;
			canDoEvolution = true;
			this.SetButtonActiveSwitch(canDoEvolution);
		};
		
		// The target button is captured by this closure. Its MyMonsterInfo is read again inside
		// the response handler for the favorite copy, the PvP update and the fusion effect.
		param.yesButtonCallback = delegate() {
			//IsBusyは進化通信のときtrue、進化成功画面が閉じたらfalseにする
			AnalyticsManager.EvolutionStarted(target.MyMonsterInfo, previewGoldCoin);
			MessageEvolutionSynthesisRequest request = new MessageEvolutionSynthesisRequest(
				target.MyMonsterInfo.Uid, 
				materials,
				previewGoldCoin);
			
			NetworkManager.Controller.AddRequest(
				request, 
				delegate(BaseMessage _response) {
					evolutionResponse = _response as MessageEvolutionSynthesisResponse;
					if (evolutionResponse != null) {
						bool ok = (evolutionResponse.Result == ResultCode.SUCCESS);
						if(ok == true){
							AnalyticsManager.BenefitMonsterGranted(evolutionResponse.Monster, AnalyticsManager.BenefitSource.EVOLUTION);
							// The bonus monster is reported only when the reply has one with a
							// positive MonsterId.
							if(evolutionResponse.BonusMonster != null
								&& evolutionResponse.BonusMonster.MonsterId > 0){
								AnalyticsManager.BenefitMonsterGranted(evolutionResponse.BonusMonster, AnalyticsManager.BenefitSource.EVOLUTION_BONUS);
							} // if(evolutionResponse.BonusMonster != null && evolutionResponse.BonusMonster.MonsterId > 0)
							
							// The evolved monster keeps the target's favorite mark under its new
							// id.
							if (target.MyMonsterInfo.IsFavorite == true) {
								//お気に入りリストに追加する
								MonsterFavoriteUtility.Add(evolutionResponse.Monster.Id);
							}
							
							//PVP 進化：使用
							PlayerPvpInfo.MonsterEvolved(target.MyMonsterInfo.Uid, evolutionResponse.Monster.Id);
							
							// The fusion effect is attached to this menu's GameObject. Its
							// Callback leads to CallbackAfterFusion, which is the point where
							// isBusy goes back to false.
							FusionPlayer fusion = 
								GameObjectUtility
									.CreateWithComponent<FusionPlayer>(this.gameObject);
							fusion.MonsterIds = ids;
							fusion.TargetMonsterInfo = target.MyMonsterInfo;
							fusion.evolutionResponse = this.evolutionResponse;
							fusion.Callback += CallbackAfterFusion;
						} else {
							// For a non-success result or a reply of another type, both flags are
							// cleared and taps are unlocked. Nothing on screen changes.
							isBusy = false;
							canDoEvolution = true;
							this.SetButtonActiveSwitch(canDoEvolution);
						}
					} else {
						isBusy = false;
						canDoEvolution = true;
						this.SetButtonActiveSwitch(canDoEvolution);
					}
				});
			// データの更新します。
			PlayerUpdater.AddRequestMonsterStatus();
			// The monster status request is queued after the evolution request, and both are sent
			// by this single PostRequest.
			NetworkManager.Controller.PostRequest();
		};
		
		// Taps are locked while the confirm dialog is open. Each dialog path and each reply path
		// unlocks them again.
		canDoEvolution = false;
		this.SetButtonActiveSwitch(canDoEvolution);
		
		ModalDialog.Small.Open(param);
	}
	
	/// <summary>
	/// After any drag-and-drop change, the cost is recomputed from the current target and the text
	/// is refreshed.
	/// </summary>
	public override void ApplyDragDropChanged()
	{
		PreviewGoldCoin();
		UpdateText();
	}
	
	/// <summary>
	/// The list is rebuilt without the monsters in the target and team slots. Only the reserve
	/// buttons are replaced; the target and team buttons stay where they are.
	/// </summary>
	public override void ReservePageSorted()
	{
		UpdateReserveMonsterList(SortOrder);
		UpdateMonsterIconButton();
		sortNameText.Text = MonsterMenuSortOrder.GetName(SortOrder);
		pageNumText.Text = CurrentPage.ToString() + "/" + MaxPage.ToString();
	}
	
	public override void ReservePageChanged()
	{
		UpdateMonsterIconButton();
		pageNumText.Text = CurrentPage.ToString() + "/" + MaxPage.ToString();
	}

	//ゴールドコインを計算して表示する
	//飲み込まれるモンスターの情報は未使用
	private void PreviewGoldCoin()
	{
		// The cost depends only on the target's rarity. The materials do not affect it, and with
		// no target it is 0.
		MonsterIconButton target = targetPos.GetComponentInChildren<MonsterIconButton>();
		if (target == null) {
			previewGoldCoin = 0;
			return;
		}
		
		previewGoldCoin = DataTableUtility.GetEvolveGoldCoin(target.MyMonsterInfo.Rarity);
	}
	
	//パーティのモンスターボタンドロップ完了時に指定（自分で指定してる）
	public void CallbackAfterDragDroped()
	{
		//進化可能かチェック
		MonsterIconButton target = targetPos.GetComponentInChildren<MonsterIconButton>();
		// Called after a drop. If the target slot is empty, the materials are cleared, their
		// buttons go back to the reserve, and the banners are reset. A target without evolution
		// data only resets the panel parts and leaves the team slots as they are.
		if (target == null) {
			ResetMaterials();
			return;
		}
		
		//進化先のモンスターと素材の情報取得
		DataEvolutionRow evolutionRow = DataTableUtility.GetEvolutionData(target.MyMonsterInfo.Id);
		if (evolutionRow == null) {
			ResetMenuParts();
			return; //進化不可モンスターは素材を押しても何も起こらない
		}
		
		//適正レベル素材と足りてないか気にしないで選んだ素材それぞれで
		//MonsterInfoの有無とかレベルが条件に合ってるかの判定と警告画像出。
		materialMonsterInfo.Clear();
		// Only material columns with an id above 0 are added, packed in column order. For example,
		// ids in columns 0 and 2 become list entries 0 and 1 and fill team slots 0 and 1.
		if (evolutionRow.material_monster_id_0 > 0) {
			materialMonsterInfo.Add(new MaterialMonsterInfo(evolutionRow.material_monster_id_0, evolutionRow.material_monster_need_level_0));
		}
		if (evolutionRow.material_monster_id_1 > 0) {
			materialMonsterInfo.Add(new MaterialMonsterInfo(evolutionRow.material_monster_id_1, evolutionRow.material_monster_need_level_1));
		}
		if (evolutionRow.material_monster_id_2 > 0) {
			materialMonsterInfo.Add(new MaterialMonsterInfo(evolutionRow.material_monster_id_2, evolutionRow.material_monster_need_level_2));
		}
		if (evolutionRow.material_monster_id_3 > 0) {
			materialMonsterInfo.Add(new MaterialMonsterInfo(evolutionRow.material_monster_id_3, evolutionRow.material_monster_need_level_3));
		}
		if (evolutionRow.material_monster_id_4 > 0) {
			materialMonsterInfo.Add(new MaterialMonsterInfo(evolutionRow.material_monster_id_4, evolutionRow.material_monster_need_level_4));
		}
		
		ResetButtonParts();
		
		// Candidate materials come from the player's evolution material list. The target is taken
		// out so it cannot be chosen as its own material.
		List<MonsterInfo> allMember = PlayerDataUtility.PlayerData.PlayerMyMonster.EvolutionMaterials;

		//進化先モンスターを演出用リストから抜く(通信前だから中のGameObject落とすのはやめて除外する処理のみ)
		{
			long myMonsterUid = target.MyMonsterInfo.Uid;
			foreach (MonsterInfo item in allMember) {
				// The loop stops right after Remove, because continuing a foreach over a List
				// after changing it would throw.
				if(item.Uid == myMonsterUid) {
					allMember.Remove(item);
					break;
				}
			}
		}
		
		SelectMaterialMonsterAuto(materialMonsterInfo, allMember);

		materialAllCollected = false;
		bool isLevelEnough = false;
		
		int index = 0;
		int collectedCount = 0;
		int okCount = 0;
		foreach (MaterialMonsterInfo item in materialMonsterInfo)
		{
			// A matched monster is moved or created in team slot index. An unmatched requirement
			// gets a placeholder with the blackout overlay over it.
			if (item.Monster != null) {
				SetMaterialMonster(index, item.Monster); //reserveから見つけたらinsert、なかったら足す。
				++collectedCount;
			}
			else {
				SetMaterialDummyMonster(index, item);
				blackOut[index].SetActive(true);
			}
			
			if (item.IsLevelOk == true) {
				++okCount;
			}
			
			++index;
		}
		//全部util使った素材が集まったか
		materialAllCollected = collectedCount == materialMonsterInfo.Count;
		//素材レベルが全部足りてるか
		isLevelEnough = okCount == materialMonsterInfo.Count;
		
		//足りない素材枠を表示する
		for (int i = materialMonsterInfo.Count; i < 5; ++i) {
			// Frames after the last requirement show as empty. For example, with 3 requirements,
			// emptyButton 3 and 4 are turned on. Five frames are assumed.
			emptyButton[i].SetActive(true);
		}
		
		// The explanation panel is hidden once the slots have been filled.
		ExplainOn(false);
		
		//進化先モンスター、素材キャラのそれぞれの警告が残ってるか判定
		bool targetLevelOk = (target.MyMonsterInfo.Level >= evolutionRow.need_level);

		//警告メッセージがあれば表示
		int playerCoin = PlayerDataUtility.PlayerParameter.GoldCoin;
		// Same rarity-based cost as PreviewGoldCoin, computed here again so the coin check below
		// uses the current target.
		previewGoldCoin = DataTableUtility.GetEvolveGoldCoin(target.MyMonsterInfo.Rarity);
		
		//警告対象は進化先モンスターと素材キャラ両方
		LevelWarningOn(!(targetLevelOk && isLevelEnough));
		
		// CoinWarningOn(true) has no effect while the level warning flag is set, so the level
		// warning takes priority.
		if (playerCoin >= previewGoldCoin)
		{
			//ゴールドコイン不足はレベル不足でも表示が更新される。
			CoinWarningOn(false);
		}
		else
		{
			CoinWarningOn(true);
		}
		
		// The button is enabled only when FindTeamMember returns false, the target and all
		// materials meet their levels, every requirement found a monster, and the player has
		// enough coins.
		bool isEmptyTeamMemer = MonsterMenuUtility.FindTeamMember(teamPos);
		if (!isEmptyTeamMemer && (targetLevelOk && isLevelEnough) && materialAllCollected && (playerCoin >= previewGoldCoin))
		{
			synthesisButton.controlIsEnabled = true;
		}
		else
		{
			synthesisButton.controlIsEnabled = false;
		}


		
		UpdateLackLevelImage();
	}
	
	/// <summary>
	/// For each requirement in order, owned monsters of the same type id are split four ways by
	/// level met and favorite. The first one is taken, in this priority: non-favorite met,
	/// non-favorite unmet, favorite met, favorite unmet. The chosen monster is removed from
	/// myMonsterList, so two requirements for the same type get different monsters.
	/// </summary>
	private void SelectMaterialMonsterAuto(List<MaterialMonsterInfo> materials, List<MonsterInfo> myMonsterList)  // materials : monster needed, myMonsterList : have monster
	{
		List<MonsterInfo> hasList1 = new List<MonsterInfo>();
		List<MonsterInfo> hasList2 = new List<MonsterInfo>();
		List<MonsterInfo> noList1  = new List<MonsterInfo>();
		List<MonsterInfo> noList2  = new List<MonsterInfo>();
		
		foreach (MaterialMonsterInfo item in materials)
		{
			hasList1.Clear();
			hasList2.Clear();
			noList1 .Clear();
			noList2 .Clear();
			
			foreach (MonsterInfo myMonster in myMonsterList)
			{
				// Id is the monster type, not the instance Uid, so any owned copy of that type is
				// a candidate.
				if (item.Id == myMonster.Id)
				{
					//レベルで分類
					if (item.NeedLevel <= myMonster.Level)
					{
						if (myMonster.IsFavorite == true) {
							hasList2.Add(myMonster);
						} else {
							hasList1.Add(myMonster);
						}
					}
					else {
						//レベルが足りてないモンスターは降順
						if (myMonster.IsFavorite == true) {
							noList2.Add(myMonster);
						} else {
							noList1.Add(myMonster);
						}
					}
				}
			}
			
			//レベル上昇、作成日時上昇
			hasList1.Sort(CompareLevelAscend);
			//レベル上昇、作成日時上昇
			hasList2.Sort(CompareLevelAscend);
			//レベル下降、作成日時上昇
			noList1 .Sort(CompareLevelDscend);
			//レベル下降、作成日時上昇
			noList2 .Sort(CompareLevelDscend);
			
			//今の優先順位はお気に入りじゃない、レベル足りてる
			//お気に入りじゃない、レベル足りてない
			//お気に入り、レベル足りてる
			//お気に入り、レベル足りてない
			
			if (hasList1.Count > 0) {
				// Among the monsters that meet the level, the lowest one is taken. For example,
				// with need 10 and non-favorites at 15, 12 and 8, the order is [12, 15], so 12 is
				// picked. If only 8 and 5 existed, the unmet list would be sorted [8, 5], 8 would
				// be picked, and IsLevelOk would be false.
				MonsterInfo monster = hasList1[0];
				myMonsterList.Remove(monster);
				item.Monster = monster;
				item.IsLevelOk = true;
			}
			else if (noList1.Count > 0) {
				MonsterInfo monster = noList1[0];
				myMonsterList.Remove(monster);
				item.Monster = monster;
				item.IsLevelOk = false;
			}
			else if (hasList2.Count > 0) {
				MonsterInfo monster = hasList2[0];
				myMonsterList.Remove(monster);
				item.Monster = monster;
				item.IsLevelOk = true;
			}
			else if (noList2.Count > 0) {
				MonsterInfo monster = noList2[0];
				myMonsterList.Remove(monster);
				item.Monster = monster;
				item.IsLevelOk = false;
			}
		}
	}
	/// <summary>
	/// Lower level sorts first. Equal levels fall back to the earlier CreateDate.
	/// </summary>
	private int CompareLevelAscend(MonsterInfo lhs, MonsterInfo rhs)
	{
		int level = lhs.Level.CompareTo(rhs.Level);
		if(level > 0){
			return 1;
		}
		else if(level < 0){
			return -1;
		}
		return lhs.CreateDate.CompareTo(rhs.CreateDate);
	}
	/// <summary>
	/// Higher level sorts first. Equal levels still use the earlier CreateDate.
	/// </summary>
	private int CompareLevelDscend(MonsterInfo lhs, MonsterInfo rhs)
	{
		int level = lhs.Level.CompareTo(rhs.Level);
		if(level > 0){
			return -1;
		}
		else if(level < 0){
			return 1;
		}
		return lhs.CreateDate.CompareTo(rhs.CreateDate);
	}
	
	/// <summary>
	/// Returns the screen to the no-target state: zero cost, synthesis off, both warnings
	/// dismissed, explanation shown, and the slot decorations hidden.
	/// </summary>
	private void ResetMenuParts()
	{
		previewGoldCoin = 0;
		synthesisButton.controlIsEnabled = false;
		CoinWarningOn(false);
		LevelWarningOn(false);
		ExplainOn(true);
		ResetButtonParts();
	}
	/// <summary>
	/// Hides the empty frames, question marks and blackout overlays in every slot. It does not move
	/// any buttons.
	/// </summary>
	private void ResetButtonParts()
	{
		foreach (GameObject item in emptyButton)
		{
			item.SetActive(false);
		}
		foreach (GameObject item in questionButton)
		{
			item.SetActive(false);
		}
		foreach (GameObject item in blackOut)
		{
			item.SetActive(false);
		}
	}
	
	//====MonsterInfo
	private void SetMaterialMonster(int index, MonsterInfo monster)
	{
		// If the monster's button is on the current reserve page, that button is moved into the
		// team slot and the reserve slot it came from loses its black panel. Otherwise a pooled
		// button is set up for it. RemovePanelStatue is called in both cases.
		int freePosIndex = -1;
		GameObject result = MonsterMenuUtility.FindMonsterButton(ref freePosIndex, monster.Uid, reservePos);
		
		if (result != null) {
			result.transform.parent = teamPos[index].transform;
			result.transform.localPosition = MenuVector.localPos;
			if ((freePosIndex >= 0) && (freePosIndex < blackPanel.Length)){
				blackPanel[freePosIndex].SetActive(false);
			}
		}
		else 
		{
			MonsterMenuCommon common = MonsterMenuCommon.Instance;
			GameObject next = common.FreeButton;
			if (next != null)
			{
				next.SetActive(true);
				next.transform.parent = teamPos[index].transform;
				next.transform.localPosition = MenuVector.localPos;
				
				MonsterIconButton button = next.GetComponent<MonsterIconButton>();
				button.SetupImages(monster);
			}
		}
		RemovePanelStatue(monster);
	}
	//===DataMonsterRow
	private void SetMaterialDummyMonster(int index, MaterialMonsterInfo material)
	{
		// Shows a placeholder built from the data row with the "not owned" banner. No MonsterInfo
		// is set up for it, and nothing happens when the pool has no free button.
		MonsterMenuCommon common = MonsterMenuCommon.Instance;
		GameObject next = common.FreeButton;
		if (next != null)
		{
			next.SetActive(true);
			next.transform.parent = teamPos[index].transform;
			next.transform.localPosition = MenuVector.localPos;
			
			MonsterIconButton button = next.GetComponent<MonsterIconButton>();
			button.SetupBookImages(material.Row);
			button.Image.SetupBannerText(
				StaticMessage.GetMessage("$_NONOWNER"));
		}
	}

	private void ResetMaterialPanel()
	{
		// Material buttons that hold a MonsterInfo get rows again from InsertPanelStatus. Those on
		// the current page move back into reserve slots, blacked out when the monster cannot
		// evolve. Whatever is still in the team slots afterwards, such as placeholders and
		// off-page monsters, is returned to the pool.
		int beginRow = (CurrentPage - 1) * ReservePosNum;
		int finRow = beginRow + ReservePosNum;
		
		//使ってたgoを予備モンスターのスロットに移動し、表記を未所持から通常に戻し
		//進化出来ないモンスターを黒塗りする
		List<GameObject> gos = MonsterMenuUtility.GetMonsterButtonWithMonsterInfoList(teamPos);
		foreach (GameObject go in gos)
		{
			MonsterIconButton button = go.GetComponent<MonsterIconButton>();
			if (button != null)
			{
				int row = InsertPanelStatus(button.MyMonsterInfo);
				if ((beginRow <= row) && (row < finRow))
				{
					int offset = row - beginRow;
					go.transform.parent = reservePos[offset].transform;
					go.transform.localPosition = MenuVector.localPos;
					if (DataTableUtility.ExistsEvolutionData(button.MyMonsterInfo.Id) == true) {
						blackPanel[offset].SetActive(false);
					} else {
						blackPanel[offset].SetActive(true);
						//不足表記にする必要はない。
					}
				}
			}
		}
		
		//========パーティ情報を取得してMonsterIconButtonのパーツを全部戻す
		List<GameObject> gos2 = MonsterMenuUtility.GetMonsterButtonList(teamPos);
		MonsterMenuCommon common = MonsterMenuCommon.Instance;
		foreach (GameObject item in gos2)
		{
			common.RevertHierarchy(item);
		}
	}
	
	/// <summary>
	/// Order matters: the panel parts are cleared first, then the buttons are moved back, then the
	/// reserve banners are reset on the buttons that now sit there.
	/// </summary>
	public void ResetMaterials()
	{
		ResetMenuParts();
		ResetMaterialPanel();
		RevertLackLevelImage();
	}
	
	/// <summary>
	/// Returns true if any requirement with this type id is met at this level. For example, with
	/// two requirements for one type at 10 and 20, level 15 passes through the first. An empty
	/// requirement list always gives false.
	/// </summary>
	private bool IsLevelEnough(int monster_data_id, int level)
	{
		foreach (MaterialMonsterInfo item in materialMonsterInfo)
		{
			if (item.Id == monster_data_id) {
				if (item.NeedLevel <= level) {
					return true;
				}
			}
		}
		return false;
	}
	
	//モンスターボタンのドロップ成功時に呼ばれる
	public void CheckMaterialLevelAndGoldCoin()
	{
		// Called after a successful drop. It checks the target's level and then each material,
		// stopping at the first material that fails and giving it the "lack level" banner. It then
		// updates both warnings and sets the synthesis button, which stays off while
		// materialAllCollected is false.
		bool levelCheckOk = true;
		
		//ターゲットモンスターがちゃんとレベル足りてるか
		MonsterIconButton targetButton = targetPos.GetComponentInChildren<MonsterIconButton>();
		if (targetButton != null) {
			DataEvolutionRow evolutionRow = DataTableUtility.GetEvolutionData(targetButton.MyMonsterInfo.Id);
			if (evolutionRow != null)
			{
				bool targetLevelOk = (evolutionRow.need_level <= targetButton.MyMonsterInfo.Level);
				if (targetLevelOk == false) {
					levelCheckOk = false;
				}
			}
		}
		
		//チーム
		List<GameObject> materials = MonsterMenuUtility.GetMonsterButtonList(teamPos);
		
		foreach (GameObject item in materials) {
			MonsterIconButton materialButton = item.GetComponentInChildren<MonsterIconButton>();
			if (materialButton != null) {
				if (materialButton.MyMonsterInfo == null) {
					continue;
				}
				bool materialLevelOk = IsLevelEnough(
                                materialButton.MyMonsterInfo.Id, materialButton.MyMonsterInfo.Level);
	            if (materialLevelOk == false) {
	                materialButton.Image.SetupBannerText(
						StaticMessage.GetMessage("$_LACK_LEVEL"));
					levelCheckOk = false;
					// The loop stops after the first failing material, so later materials keep
					// whatever banner they had.
					break;
	            }
			}
		}
		LevelWarningOn(!levelCheckOk);
		
		
		int playerCoin = PlayerDataUtility.PlayerParameter.GoldCoin;
		if (playerCoin >= previewGoldCoin)
		{
			CoinWarningOn(false);
		}
		else
		{
			CoinWarningOn(true);
		}
		
		if(materialAllCollected == false) {
			synthesisButton.controlIsEnabled = false;
		} else {
			if (levelCheckOk && (playerCoin >= previewGoldCoin))
			{
				synthesisButton.controlIsEnabled = true;
			}
			else
			{
				synthesisButton.controlIsEnabled = false;
			}
		}
		
		// This only resets banners on reserve buttons. Team banners set above are left in place.
		RevertLackLevelImage();
	}
	
	//素材キャラが正しく設定されていない警告を表示する。
	//「足りない」「間違い」の区別はなし。とりあえず正しくない = 足りない扱い
	public void UpdateLackLevelImage()
	{
		// Marks the target and each material that lacks level with the "lack level" banner and
		// restores the normal banner on the rest. The target is checked only when it has evolution
		// data, and placeholder buttons without a MyMonsterInfo are skipped.
		MonsterIconButton targetButton = MonsterMenuUtility.GetMonsterIconButton(targetPos);
		if (targetButton != null)
		{
			DataEvolutionRow evolutionRow = DataTableUtility.GetEvolutionData(targetButton.MyMonsterInfo.Id);
			if (evolutionRow != null) 
			{
				bool targetLevelOk = (evolutionRow.need_level <= targetButton.MyMonsterInfo.Level);
				if (targetLevelOk == false) {
					targetButton.Image.SetupBannerText(
						StaticMessage.GetMessage("$_LACK_LEVEL"));
				} else {
					targetButton.Image.RevertBannerText(targetButton.MyMonsterInfo);
				}
			}
		}
		
		List<MonsterIconButton> materialButtonList = MonsterMenuUtility.GetMonsterIconButtonList(teamPos);
		foreach (MonsterIconButton item in materialButtonList)
		{
			if (item.MyMonsterInfo != null) {
				if (IsLevelEnough(item.MyMonsterInfo.Id, item.MyMonsterInfo.Level) == true) {
					item.Image.RevertBannerText(item.MyMonsterInfo);
				} else {
					//アイテム情報入れる時点で進化できる比較はしてるのであってないから。
					item.Image.SetupBannerText(
						StaticMessage.GetMessage("$_LACK_LEVEL"));
				}
			}
		}
	}
	
	//不足警告を消す
	public void RevertLackLevelImage()
	{
		//リザーブ表示上のレベル足りない警告を戻す
		List<MonsterIconButton> reserveButtonList = MonsterMenuUtility.GetMonsterIconButtonList(reservePos);
		// Reserve buttons get their normal banner back, or the "cannot evolve" banner when the
		// monster has no evolution data.
		foreach (MonsterIconButton item in reserveButtonList)
		{
			if (item.MyMonsterInfo != null)
			{
				if (DataTableUtility.ExistsEvolutionData(item.MyMonsterInfo.Id)) {
					item.Image.RevertBannerText(item.MyMonsterInfo);
				} else {
					item.Image.SetupBannerText(
						StaticMessage.GetMessage("$_EVOLVE_DISABLE"));
				}
				
			}
		}
	}
	
	//mainに選んだ素材(teamPos)も使っちゃだめなので反映する
	//プレイヤーからもらってるのはチーム分は入ってないので渡す
	private void UpdateReserveMonsterList(int sortOrder)
	{
		// The uids in the team slots, plus the target uid when it is above 0, are passed to
		// GetMonsterList. The result is sorted and becomes the new panel rows.
		List<long> teamMonsterList = MonsterMenuUtility.GetMonsterUidList(teamPos);
    	long uid = MonsterMenuUtility.GetMonsterUid(targetPos);
    	if (uid > 0) {
			teamMonsterList.Add(uid);
   	 	}
		
		List<MonsterInfo> tempMonsterList = PlayerDataUtility.PlayerData.PlayerMyMonster.GetMonsterList(teamMonsterList);
		MonsterMenuUtility.Sort(tempMonsterList, sortOrder);
		UpdatePanelStatus(tempMonsterList);
	}
	
	// Setup MonsterIconButton.
	private void SetupMonsterIconButton()
	{
		//素材のMonsterIconButtonが合体ボタン扱いで合体ボタンと同期する。
		MonsterMenuCommon common = MonsterMenuCommon.Instance;
		// Every pooled button is reverted first, because this path is used on a full refresh when
		// no slot should keep a button.
		common.RevertHierarchy(); // delete children transform
		UpdateReserveMonsterIconButton();
		
		GetMonsterIconButtonList();
		SetButtonActiveSwitch(true); // タップ可否を戻しておく
	}
	// Update MonsterIconButton.
	private void UpdateMonsterIconButton()
	{
		// get old button
		List<GameObject> monsterList = MonsterMenuUtility.GetMonsterButtonList(reservePos);
		
		// delete old button
		MonsterMenuCommon common = MonsterMenuCommon.Instance;
		// Only buttons in reserve slots are returned to the pool, so the target and materials stay
		// in place through a page change or a sort.
		foreach (GameObject item in monsterList) {
			common.RevertHierarchy(item);
		}
		
		UpdateReserveMonsterIconButton();
		
		GetMonsterIconButtonList();
		SetButtonActiveSwitch(true); // タップ可否を戻しておく
	}

	// Update Reserve MonsterIconButton.
	private void UpdateReserveMonsterIconButton()
	{
		MonsterMenuCommon common = MonsterMenuCommon.Instance;

		foreach (GameObject item in blackPanel)
		{
			item.SetActive(false);
		}
		
		// Slot index and row advance together. For example, page 2 with 10 slots fills slots 0 to
		// 9 from rows 10 to 19, and rows missing from panelStatus leave their slots empty.
		int beginRow = (CurrentPage - 1) * ReservePosNum;
		for (int index = 0; index < ReservePosNum; ++index, ++beginRow) 
		{
			if (panelStatus.ContainsKey(beginRow)) 
			{
				GameObject next = common.FreeButton;
				if (next != null)
				{
					next.SetActive(true);
					next.transform.parent = reservePos[index].transform;
					next.transform.localPosition = MenuVector.localPos;

					MonsterInfo info = panelStatus[beginRow];
					MonsterIconButton button = next.GetComponent<MonsterIconButton>();
					button.SetupImages(info);
					if (DataTableUtility.ExistsEvolutionData(button.MyMonsterInfo.Id))
					{
						button.SetDraggable(true);
						blackPanel[index].SetActive(false);
						button.Image.RevertBannerText(button.MyMonsterInfo);
					}
					else 
					{
						button.SetDraggable(false);
						blackPanel[index].SetActive(true);
						button.Image.SetupBannerText(
							StaticMessage.GetMessage("$_EVOLVE_DISABLE"));
					}
				}
			}
		}
	}
	
	//素材が全部スロットでexplainを隠す
	private void ExplainOn(bool enabled)
	{
		// Calls BringIn or Dismiss only when the requested state differs from the tracked one.
		if (enabled && !explainIsEnabled) {
			explainPanel.BringIn();
			explainIsEnabled = true;
		}
		if (!enabled && explainIsEnabled) {
			explainPanel.Dismiss();
			explainIsEnabled = false;
		}
	}
	
	//素材のレベルが足りない表示
	private void LevelWarningOn(bool enabled)
	{
		// This only ever dismisses the level warning. A true argument leaves the panel and its
		// flag unchanged.
		if (!enabled && warningLevelIsEnabled) {
			warningLevel.Dismiss();
			warningLevelIsEnabled = false;
		}
	}
	//ゴールドコインが足りない警告表示
	private void CoinWarningOn(bool enabled)
	{
		// While the level warning flag is set, a request to show the coin warning is ignored. A
		// request to hide it still goes through.
		if (enabled && (warningLevelIsEnabled == true)) {
			return;
		}
		
		if (enabled && !warningCoinIsEnabled) {
			warningCoin.BringIn();
			warningCoinIsEnabled = true;
		}
		if (!enabled && warningCoinIsEnabled) {
			warningCoin.Dismiss();
			warningCoinIsEnabled = false;
		}
	}
}
