/*
 * Runs a menu where the player places one monster in a target slot and others in the material
 * slots, previews the experience gain and gold cost, asks for confirmation in a modal dialog, and
 * sends a synthesis request. RefreshMenu builds the reserve pages from all owned monsters, and
 * each drag-and-drop comes back through ApplyDragDropChanged, which recomputes the preview.
 * OnButton is guarded by isBusy and canDoSynthesis and picks a confirmation text. On a successful
 * response it spawns a FusionPlayer whose Callback leads to CallbackAfterFusion, which clears the
 * preview, refreshes the target icon and opens the detail dialog. SetButtonActiveSwitch walks
 * monsterIconList, which GetMonsterIconButtonList fills during RefreshMenu, so the menu must be
 * refreshed before the icons are switched.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System.Collections.Generic;

/// <summary>
/// 錬金？
/// </summary>
public class MonsterSynthesisMenu : MonsterMenuBase
{
	public SpriteText monsterNumText;
	public SpriteText pageNumText;
	public SpriteText myCoinText;
	public SpriteText needCoinText;
	public SpriteText needCoinLabel;
	public SpriteText sortNameText;
	public SpriteText expPreviewText;

	public GameObject targetPos;
	public GameObject[] teamPos;
	public GameObject[] reservePos;

	public UIProgressBar progressBarNow;
	public UIProgressBar progressBarNew;

	public UIButton[] pageButton;		// 01:playerMenus_01/Image_panel_list0/btns_list/btn_list_idx0
	public UIButton synthesisButton;	// 01:playerMenus_01/Image_panel_list0/btn_default_center

	public UIPanel warningCoin;

	/// <summary>
	/// Gold cost computed by PreviewExpAndGoldCoin for the current target and materials. It is
	/// shown in needCoinText, put into the confirmation text and sent with the synthesis request,
	/// and it is reset to 0 whenever the preview is cleared.
	/// </summary>
	int previewGoldCoin = 0;
	/// <summary>
	/// Set when OnButton commits to an attempt, and cleared by the dialog callbacks, the failure
	/// branches of the response handler and CallbackAfterFusion. While it is set, OnButton returns
	/// at once.
	/// </summary>
	bool isBusy;
	/// <summary>
	/// Tracks whether warningCoin is shown, so that BringIn and Dismiss are called only when the
	/// state changes.
	/// </summary>
	bool warningIsEnabled;
	// 初回SelectedMonsterのNullチェックを行わないと強制終了が発生
	private bool canDoSynthesis = true;
    /// <summary>
    /// Icon buttons found under targetPos, teamPos and reservePos, in that order. It lets tapping
    /// be enabled or disabled on all of them at once.
    /// </summary>
    List<MonsterIconButton> monsterIconList;
	/// <summary>
	/// SynthesisResult from the last successful response. It is handed to
	/// MonsterDetailDialog.ShowDialog once the fusion animation ends.
	/// </summary>
	int fusionResult;

	public override void CallbackAfterStart ()
	{
		needCoinLabel.Text = StaticMessage.GetMessage ("$_NEED");
	}
	public override void RequestMenuOpen ()
	{
		// Reads the stored sort order before RefreshMenu, so the reserve list opens sorted the way
		// it was left.
		SortOrder = MenuSettings.SortOrder;
		RefreshMenu ();
		OpenMenu (HomeMenuController.MenuType.MonsterSynthesis);
	}
	public override void RequestMenuClose (HomeMenuController.ResponseParameter param)
	{
		// Cancels any drag in progress and stores the sort order for the next open. It then
		// reports Ok so the controller moves on to param.NextMenu.
		MonsterMenuCommon.Instance.CancelDrag ();
		MenuSettings.SortOrder = SortOrder;
		param.Callback (HomeMenuController.Result.Ok, param.NextMenu);
	}
	private void RefreshMenu ()
	{
		// 状態初期化
		isBusy = false;

		// 予約ページと最大ページ
		CurrentPage = 1;

		// プログレスバー
		progressBarNow.Value = 0;
		// Resets the preview state so that nothing from a previous visit carries over.
		progressBarNew.Value = 0;
		previewGoldCoin = 0;
		expPreviewText.Text = string.Empty;

		// ボタン
		synthesisButton.controlIsEnabled = false;

		// 警告
		warningIsEnabled = false;
		warningCoin.Dismiss ();

		// モンスターのステータス
		List<MonsterInfo> list = PlayerDataUtility.PlayerData.PlayerMyMonster.AllMember;

		// 最大ページを計算
		MaxPage = list.Count
						/ reservePos.Length;
		// Rounds the page count up. For 23 monsters and 10 reserve slots, 23 / 10 = 2 and 23 % 10
		// = 3 > 0, so MaxPage becomes 3. With no monsters, MaxPage stays 0.
		MaxPage = list.Count % reservePos.Length > 0
						? ++MaxPage
						: MaxPage;

		// SortOrderは引き継ぎ
		// パネルの数
		ReservePosNum = reservePos.Length;
		// ページボタン
		bool haveTwoOrMorePages = MaxPage > 1 ? true : false;
		// The page buttons are usable only when there are two or more pages.
		foreach (UIButton button in pageButton) {
			button.controlIsEnabled = haveTwoOrMorePages;
		}

		// SortOrder順にパネルステータスを作成
		MonsterMenuUtility.Sort (list, SortOrder);
		// The list is sorted before UpdatePanelStatus, and UpdateReserveMonsterIconButton later
		// reads panelStatus by index, one page at a time.
		UpdatePanelStatus (list);

		// ボタン情報の設定
		SetupMonsterIconButton ();

		// その他TEXT情報の更新
		UpdateText ();
	}

    /// <summary>
    /// Runs when the FusionPlayer finishes. It clears the preview, returns the material buttons,
    /// refreshes the target icon from the player's current monster list, recomputes the preview and
    /// texts, and shows the detail dialog with the target's earlier stats.
    /// </summary>
    void CallbackAfterFusion(MessageMonsterInfo newinfo)
	{
		isBusy = false;
		canDoSynthesis = true;
        // Re-enables tapping on the icons that were disabled while the confirmation dialog was
        // open.
        SetButtonActiveSwitch(canDoSynthesis);

		// プログレスバー減算
		progressBarNow.Value = 0;
		progressBarNew.Value = 0;
		previewGoldCoin = 0;
		expPreviewText.Text = string.Empty;

		// 錬金ボタンを押せなく
		synthesisButton.controlIsEnabled = false;

		// 画像の差し替え
		MonsterMenuCommon common = MonsterMenuCommon.Instance;
		// Each button in the material slots is returned through RevertHierarchy.
		List<GameObject> monsterList = MonsterMenuUtility.GetMonsterButtonList (teamPos);
		foreach (GameObject button in monsterList) {
			common.RevertHierarchy (button);
		}

		//対象モンスターの入れ替え
		List<MonsterInfo> list = PlayerDataUtility.PlayerData.PlayerMyMonster.AllMember;
		MonsterIconButton targetbutton = MonsterMenuUtility.GetMonsterIconButton (targetPos);

		// The attack, level, max HP and skill level are read from the target button before
		// SetupImages receives the entry from the player's list.
		MonsterDetailDialog.PreviousParameter param = new MonsterDetailDialog.PreviousParameter( );
		param.AttackPt = targetbutton.MyMonsterInfo.AttackPoint;
		param.Level = targetbutton.MyMonsterInfo.Level;
		param.HpMax = targetbutton.MyMonsterInfo.MaxHp;
		param.skillLevel = targetbutton.MyMonsterInfo.SkillLevel;

		// Looks up the player's entry with the same Uid. If none is found, the icon keeps its
		// previous data.
		MonsterInfo target = list.Find (
		    delegate(MonsterInfo obj) {
					return obj.Uid == targetbutton.MyMonsterInfo.Uid;
		 	});

		if (target != null) {
            targetbutton.SetupImages(target);
        }

        //ソート結果が変わる可能性がある
        OverridePanelStatus(list);

        PreviewExpAndGoldCoin();

        // その他TEXT情報の更新
        UpdateText();

		MonsterDetailDialog.ResponseParameter response = new MonsterDetailDialog.ResponseParameter();
		response.Dialog = MonsterDetailDialog.DialogType.Monster;
		response.MyMonsterInfo = targetbutton.MyMonsterInfo;
		// When the dialog closes, the favorite mark is redrawn from MyMonsterInfo and
		// monsterIconList is collected again.
		response.CloseButtonCallback = delegate() {
				// 閉じるボタンが押された時、お気に入り表示を更新する
				targetbutton.Image.SetupFavoriteImage(targetbutton.MyMonsterInfo.IsFavorite);
                
                //背景色を設定する
                GetMonsterIconButtonList();

			};

        MonsterDetailDialog.Instance.ShowDialog(response
            , param, fusionResult);
    } 

	/// <summary>
	/// Fills the coin, cost, box count, page and sort labels, and does nothing while PlayerData is
	/// null. The cost uses the "#,0" format, so 12345 shows as 12,345.
	/// </summary>
	private void UpdateText ()
	{
		PlayerData playerData = PlayerDataUtility.PlayerData;
		if(playerData != null) {
			PlayerParameter playerParameter = playerData.PlayerParameter;
			PlayerMyMonsterInfo playerMyMonsterInfo = playerData.PlayerMyMonster;

			// プレイヤー情報
			// 金貨
			myCoinText.Text = playerParameter.GoldCoinString;
			// 必要金貨
			needCoinText.Text = previewGoldCoin.ToString ("#,0");
			// モンスター保持数
			monsterNumText.Text = GetMonsterNumText (playerMyMonsterInfo.MyMonsterInfoList.Count, playerParameter.MonsterBoxMax);

			// ページ情報
			pageNumText.Text = CurrentPage + "/" + MaxPage;

			// モンスターのソート項目
			sortNameText.Text = MonsterMenuSortOrder.GetName (SortOrder);
		}
	}

    void GetMonsterIconButtonList()
    {
        // Starts from a new list each time, so buttons from earlier calls are not kept. Empty
        // slots are skipped.
        monsterIconList = new List<MonsterIconButton>();

        //合成先
        MonsterIconButton targetbutton = targetPos.GetComponentInChildren<MonsterIconButton>();
        if (targetbutton != null)
        {
            monsterIconList.Add(targetbutton);
        }

        //清算ボタン
        foreach (GameObject team in teamPos)
        {
            MonsterIconButton teambutton = team.GetComponentInChildren<MonsterIconButton>();
            if (teambutton != null)
            {
                monsterIconList.Add(teambutton);
            }
        }

        //予備ボタン
        foreach (GameObject reserve in reservePos)
        {
            MonsterIconButton reservebutton = reserve.GetComponentInChildren<MonsterIconButton>();
            if (reservebutton != null)
            {
                monsterIconList.Add(reservebutton);
            }
        }
    }

    /// <summary>
    /// Returns false only when a MonsterDetailDialog instance exists and is open. A missing
    /// instance counts as closed.
    /// </summary>
    bool IsMonsterDetailDialogClosed()
    {
        MonsterDetailDialog monsterDetailDialog = MonsterDetailDialog.Instance;
        if (monsterDetailDialog != null && monsterDetailDialog.Opened == true)
        {
            return false;
        }
        else {
            return true;
        }
    }

    /// <summary>
    /// Acts only on the icons collected by the last GetMonsterIconButtonList call.
    /// </summary>
    void SetButtonActiveSwitch(bool canTapButton)
    {
        foreach (MonsterIconButton monsterIconButton in monsterIconList)
        {
            monsterIconButton.buttonActiveSwitch(canTapButton);
        }
    }


	/// <summary>
	/// 錬金
	/// </summary>
	private void OnButton ()
	{
		// Ignores taps while an attempt is already in progress.
		if (isBusy)
			return;

		// MonsterDetailDialogが表示中は無視する
		canDoSynthesis = IsMonsterDetailDialogClosed();
		if (!canDoSynthesis)
			return;

		MonsterMenuCommon.Instance.CancelDrag ();

		MonsterIconButton target = targetPos.GetComponentInChildren<MonsterIconButton> ();
		// A target and at least one material are required. Both checks return before isBusy is
		// set, so nothing has to be undone.
		if (target == null)
			return;
		List<long> materials = MonsterMenuUtility.GetMonsterUidList (teamPos);
		if (materials.Count == 0)
			return;

		isBusy = true;

		List<int> ids = MonsterMenuUtility.GetMonsterIdList (teamPos);
		bool isLevelMax = target.MyMonsterInfo.IsLevelMax;
		bool isSkillLevelMax = target.MyMonsterInfo.IsSkillLevelMax;
		// Synthesis goes ahead unless the target is at both max level and max skill level. In that
		// case the else branch shows $_SYNTHESIS_ERROR instead.
		bool doSynthesis = !(isLevelMax && isSkillLevelMax);
		if (doSynthesis) {
			// αが重複しているか確認する
			bool havingRarityType = false;
			bool havingFavoriteType = false;
			// monsterの確認
			foreach (GameObject team in teamPos) {
				MonsterIconButton teambutton = team.GetComponentInChildren<MonsterIconButton>();
				if (teambutton != null){
					// Any material of rarity 5 or higher selects the _RARE confirmation texts, and
					// any favorite material stops the attempt.
					if (teambutton.MyMonsterInfo.Rarity >= 5) {
						havingRarityType = true;
					}
					if (teambutton.MyMonsterInfo.IsFavorite) {
						havingFavoriteType = true;
					}
				}
			}

			// Favorites are refused before any confirmation. The OK callback clears only isBusy,
			// leaving canDoSynthesis and the icons unchanged.
			if (havingFavoriteType) {
				ModalDialog.ResponseParameter favoriteresponse = new ModalDialog.ResponseParameter
                        (StaticMessage.GetMessage("$_ERROR_SYNTHESIS_FAVORITE"), delegate{
                            // OKなら何もする必要がない
                            isBusy = false;
				            return;
				        });
				ModalDialog.Small.Open (favoriteresponse);
                return;
			}

			ModalDialog.ResponseParameter response = new ModalDialog.ResponseParameter ();
			response.buttonType = ModalDialog.Button.YesNo;

			// Six texts are possible: rare or not, each split into level max, skill level max, or
			// neither. Level max is checked first, and because the case where both are at max was
			// already excluded, each branch is reached by exactly one combination.
			if (havingRarityType) {
				if(isLevelMax) {
					response.text = string.Format(
						StaticMessage.GetMessage ("$_SYNTHESIS_CONFIRM_RARE_LVMAX"),
						CommonUtils.FormatPrice (previewGoldCoin, "$_GOLD_COIN"));
				} else if (isSkillLevelMax) {
					response.text = string.Format(
						StaticMessage.GetMessage ("$_SYNTHESIS_CONFIRM_RARE_SKILLMAX"),
						CommonUtils.FormatPrice (previewGoldCoin, "$_GOLD_COIN"));
				} else {
					response.text = string.Format(
						StaticMessage.GetMessage ("$_SYNTHESIS_CONFIRM_RARE"),
						CommonUtils.FormatPrice (previewGoldCoin, "$_GOLD_COIN"));
				}
			} else {
				if(isLevelMax) {
					response.text = string.Format(
						StaticMessage.GetMessage ("$_SYNTHESIS_CONFIRM_LVMAX"),
						CommonUtils.FormatPrice (previewGoldCoin, "$_GOLD_COIN"));
				} else if (isSkillLevelMax) {
					response.text = string.Format(
						StaticMessage.GetMessage ("$_SYNTHESIS_CONFIRM_SKILLMAX"),
						CommonUtils.FormatPrice (previewGoldCoin, "$_GOLD_COIN"));
				} else {
					response.text = string.Format(
						StaticMessage.GetMessage ("$_SYNTHESIS_CONFIRM"),
						CommonUtils.FormatPrice (previewGoldCoin, "$_GOLD_COIN"));
				}
			}

			// Declining clears the busy state and turns the icons back on.
			response.noButtonCallback = delegate() {
				isBusy = false;
				canDoSynthesis = true;
                SetButtonActiveSwitch(canDoSynthesis);
				return;
			};

			// Queues the synthesis request and then a monster status request. Nothing is sent
			// until PostRequest is called.
			response.yesButtonCallback = delegate () {

                AnalyticsManager.FusionStarted(target.MyMonsterInfo, previewGoldCoin);

				// 錬金メッセージを送信
				MessageReinforceSynthesisRequest request = new MessageReinforceSynthesisRequest(
					target.MyMonsterInfo.Uid,
					materials,
					previewGoldCoin);

				NetworkManager.Controller.AddRequest (request,
                    (BaseMessage _response) => {
					MessageReinforceSynthesisResponse synthesisResponse = _response as MessageReinforceSynthesisResponse;
					// A response of another type, or a result other than SUCCESS, ends the attempt
					// by clearing isBusy.
					if (synthesisResponse != null) {
						if (synthesisResponse.Result == ResultCode.SUCCESS) {

                            AnalyticsManager.BenefitMonsterGranted(synthesisResponse.Monster,
                                AnalyticsManager.BenefitSource.FUSION);

							// ここから演出
							fusionResult = synthesisResponse.SynthesisResult;

							// The FusionPlayer is added to this object. Its Callback leads to
							// CallbackAfterFusion, which clears isBusy.
							FusionPlayer fusionPlayer = GameObjectUtility.CreateWithComponent<FusionPlayer> (gameObject);
							fusionPlayer.MonsterIds = ids;
							fusionPlayer.TargetMonsterInfo = target.MyMonsterInfo;
							fusionPlayer.synthesisResponse = synthesisResponse;
							fusionPlayer.Callback += CallbackAfterFusion;
						} else {
							// エラー
							// 処理を抜ける
							// モーダルダイアログを出す
							isBusy = false;
						}
					} else {
						// 処理を抜ける
						// モーダルダイアログを出す
						isBusy = false;
					}
				});
                
                // モンスターステータス データ更新
                PlayerUpdater.AddRequestMonsterStatus();                
				// Sends both of the requests queued above.
				NetworkManager.Controller.PostRequest ();
			};
            // Icon taps stay disabled while the dialog is open, until the No callback or
            // CallbackAfterFusion turns them back on.
            canDoSynthesis = false;
            SetButtonActiveSwitch(canDoSynthesis);
			ModalDialog.Small.Open (response);

		} else {
			// αをreject
			ModalDialog.ResponseParameter response = new ModalDialog.ResponseParameter
			( StaticMessage.GetMessage ("$_SYNTHESIS_ERROR"),
                delegate() {
					isBusy = false;
				});
			ModalDialog.Small.Open (response);
		}
	}

	public override void ApplyDragDropChanged ()
	{
		// The preview runs first so that UpdateText shows the newly computed cost.
		PreviewExpAndGoldCoin ();
		UpdateText ();
	}
	public override void ReservePageSorted ()
	{
		// Rebuilds the reserve list in the new order, then refills the buttons on the current
		// page.
		UpdateReserveMonsterList (SortOrder);
		UpdateMonsterIconButton ();
		// ソート順表示の更新
		sortNameText.Text = MonsterMenuSortOrder.GetName (SortOrder);
		// ページ番号の更新
		pageNumText.Text = CurrentPage + "/" + MaxPage;
	}
	public override void ReservePageChanged ()
	{
		UpdateMonsterIconButton ();
		// ページ番号の更新
		pageNumText.Text = CurrentPage + "/" + MaxPage;
	}
	private void UpdateReserveMonsterList (int sortOrder)
	{
		// The uids in the material and target slots are collected and passed to GetMonsterList. A
		// target uid of 0 or less is not added.
		List<long> monsterUidList = MonsterMenuUtility.GetMonsterUidList (teamPos);
		long targetUid = MonsterMenuUtility.GetMonsterUid (targetPos);
		if (targetUid > 0) {
			monsterUidList.Add (targetUid);
		}

		// モンスターのステータス
		List<MonsterInfo> list = PlayerDataUtility.PlayerData.PlayerMyMonster.GetMonsterList (monsterUidList);
		// SortOrder順にパネルステータスを再作成
		MonsterMenuUtility.Sort (list, sortOrder);
		UpdatePanelStatus (list);
	}

	private void SetupMonsterIconButton ()
	{
		MonsterMenuCommon common = MonsterMenuCommon.Instance;
		// リバートする
		common.RevertHierarchy ();
		UpdateReserveMonsterIconButton ();

		GetMonsterIconButtonList();
		SetButtonActiveSwitch(true);
	}
	// 直近情報との整合性
	private void UpdateReserveMonsterIconButton ()
	{
		MonsterMenuCommon common = MonsterMenuCommon.Instance;

		// Computes the index range for the current page. With CurrentPage 2 and 10 slots, idx runs
		// from 10 to 19 while pos runs from 0 to 9 over reservePos.
		int startIndex = ((CurrentPage - 1)
						   * ReservePosNum);
		int endIndex = startIndex
						+ ReservePosNum;

		int pos = 0;
		for (int idx = startIndex;
				idx < endIndex;
				++idx) {

			// An index without panel status leaves its slot empty. pos still advances, so later
			// entries stay in their own slots.
			if (panelStatus.ContainsKey (idx)) {

				GameObject button = common.FreeButton;
				// If FreeButton returns null, the slot is left empty.
				if (button != null) {
					button.SetActive (true);
					button.transform.parent = reservePos [pos].transform;
					button.transform.localPosition = MenuVector.localPos;

					MonsterInfo info = panelStatus [idx];
					MonsterIconButton iconButton = button.GetComponent<MonsterIconButton> ();
					iconButton.SetupImages (info);
				}
			}
			++pos;
		}
	}
	private void UpdateMonsterIconButton ()
	{
		// Only the reserve slot buttons are reverted, so the target and material placements
		// survive page changes and re-sorting.
		List<GameObject> buttonList = MonsterMenuUtility.GetMonsterButtonList (reservePos);
		MonsterMenuCommon common = MonsterMenuCommon.Instance;
		foreach (GameObject button in buttonList) {
			common.RevertHierarchy (button);
		}
		UpdateReserveMonsterIconButton ();

		GetMonsterIconButtonList();
		SetButtonActiveSwitch(true);
	}

	// た〜げっとをmonsterにしたせつに現在のモンスターのレベルアップを表示
	private void PreviewExpAndGoldCoin ()
	{
		// Without a target, the bars animate to 0, the cost and label are cleared, the warning is
		// hidden and the button is disabled.
		MonsterIconButton target = targetPos.GetComponentInChildren<MonsterIconButton> ();
		bool isEnable = (target != null);

		if (!isEnable) {
			// 錬金ボタンを押せなくする
			// ゲージを消す
			StartCoroutine (ProgressBarUtility.Animator (progressBarNow
                    , progressBarNow.Value, 0));
			StartCoroutine (ProgressBarUtility.Animator (progressBarNew
                    , progressBarNew.Value, 0));
			previewGoldCoin = 0;
			expPreviewText.Text = string.Empty;
			// 警告が出ていたら、なくす
			if (warningIsEnabled) {
				warningCoin.Dismiss ();
				warningIsEnabled = false;
			}
			synthesisButton.controlIsEnabled = false;
			return;
		}

		// 錬金秘伝書リスト
		List<long> materials = new List<long> ();
		foreach (GameObject team in teamPos) {
			MonsterIconButton teambutton = team.GetComponentInChildren<MonsterIconButton> ();
			if (teambutton != null) {
				materials.Add (teambutton.MyMonsterInfo.Uid);
			}
		}

		// 錬金玉がない場合は何もしない
		if (materials.Count == 0) {
			// ゲージを消す
			previewGoldCoin = 0;
			expPreviewText.Text = string.Empty;
			// 警告が出ていたら、なくす
			if (warningIsEnabled) {
				warningCoin.Dismiss ();
				warningIsEnabled = false;
			}
			synthesisButton.controlIsEnabled = false;
		}

		// 現在の経験値、加算する経験値
		int beforeExp = 0;
		if (materials.Count > 0) {

			PlayerData playerData = PlayerDataUtility.PlayerData;
			// The value returned here is used below as the experience added to the target.
			beforeExp = playerData.PlayerMyMonster.PreviewExp (
				target.MyMonsterInfo.Uid, materials);

			previewGoldCoin = playerData.PlayerMyMonster.PreviewGoldCoin (
				target.MyMonsterInfo.Uid, materials);

			// 合成ボタン
			if (previewGoldCoin
					<= playerData.PlayerParameter.GoldCoin) {
				// 合成は可能
				// 警告が出ていたら、なくす
				if (warningIsEnabled) {
					warningCoin.Dismiss ();
					warningIsEnabled = false;
				}
				synthesisButton.controlIsEnabled = true;
			} else {
				// 警告を出す
				if (!warningIsEnabled) {
					warningCoin.BringIn ();
					warningIsEnabled = true;
				}
				synthesisButton.controlIsEnabled = false;
			}
		}

		// 配列なしから取得
		int currentLevelExp = 0; //今Lvのexp
		int nextLevelExp = DataTableUtility.GetExp (target.MyMonsterInfo.Level + 1, target.MyMonsterInfo);	//次Lvのexp
		bool isLevelMax = false;

		// A requirement of 0 or less for the next level is treated as max level.
		if (nextLevelExp > 0) {
			//0以上なら次のレベルアップに必要な経験値
			currentLevelExp = DataTableUtility.GetExp (target.MyMonsterInfo.Level, target.MyMonsterInfo);

		} else {
			//0以下なら最大レベルになっている
			//現在のレベルを-1して次のレベルを求めている
			currentLevelExp = DataTableUtility.GetExp (target.MyMonsterInfo.Level - 1, target.MyMonsterInfo);

			//経験値を上げても意味が無いのでこう処理している
			nextLevelExp = DataTableUtility.GetExp (target.MyMonsterInfo.Level, target.MyMonsterInfo);
			beforeExp = 0;

			isLevelMax = true;
		}

		// プログレスバー情報
		int diffExp = nextLevelExp - currentLevelExp;
		int currentExp = target.MyMonsterInfo.Exp - currentLevelExp;
		int futureExp = currentExp + beforeExp;

		// プログレスバーに設定する値
		float valueNow = (float)currentExp / (float)diffExp;
		float valueNew = (float)futureExp / (float)diffExp;

		// labelの表示
		if (isLevelMax) {
			expPreviewText.Text = "MAX";
		} else {
			expPreviewText.Text = string.Format ("{0}/{1}", futureExp, diffExp);
		}

		// プログレスバーに値を設定する
		StartCoroutine (ProgressBarUtility.Animator (progressBarNow,
											progressBarNow.Value,
											Mathf.Clamp (valueNow, 0F, 1F)));
		// Both values are clamped to the range 0 to 1, so a gain past the next level fills the bar
		// while the label can exceed diffExp.
		StartCoroutine (ProgressBarUtility.Animator (progressBarNew,
											progressBarNew.Value,
											Mathf.Clamp (valueNew, 0F, 1F)));

	}
}
