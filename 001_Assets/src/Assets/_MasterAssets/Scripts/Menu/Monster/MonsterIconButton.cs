/*
 * Wraps a MonsterIcon in a button that remembers which monster or book row it shows and opens the
 * monster detail dialog on tap. Each Setup method records the source data (myMonsterInfo, or
 * myRawData with isBook), sets draggability, then forwards drawing to the icon. Drag begin and
 * drop events disable and re-enable the shared menu buttons through MonsterMenuCommon. Taps call
 * buttonCallback, which Awake sets to OpenMonsterDetailDialog, and are ignored while InputBlocker
 * is locked.
 */
using System;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// アイコン機能付きボタン
/// </summary>
public class MonsterIconButton : MonoBehaviour {
	private MonsterInfo myMonsterInfo = null;
	public MonsterInfo MyMonsterInfo {
		get {
			return this.myMonsterInfo;
		}
	}
	/// <summary>
	/// Public and assigned in Awake, so other code can replace the tap action after this object has
	/// woken.
	/// </summary>
	public Action buttonCallback;

	public MonsterIcon iconObj;

	public MonsterIcon Image {
		get {
			return this.iconObj;
		}
	}
	public UIButton button;
	DataMonsterRow myRawData = null;
	bool isBook = false;

	void Awake() {
		this.button.AddDragDropDelegate( this.OnEZDragDrop );
		this.buttonCallback = this.OpenMonsterDetailDialog;
		// Input(ボタンを押されたとき)の通知情報を自分のメソッドに登録
		this.button.AddInputDelegate(OnInputEvent);	
	}

	/// <summary>
	/// Forgets the stored data only; the icon's sprites keep what they last showed.
	/// </summary>
	public void Clear()
	{
		this.myMonsterInfo = null;
		this.myRawData = null;
		this.isBook = false;
	}

	/// <summary>
	/// モンスター情報の設定
	/// </summary>
	/// <param name="monsterInfo">Monster info.</param>
	public void SetupImages(MonsterInfo monsterInfo) {
		this.myMonsterInfo = monsterInfo;
		this.myRawData = null;
		this.isBook = false;

		this.button.IsDraggable = true;

		this.iconObj.SetupImages(this.myMonsterInfo);
	}

	/// <summary>
	/// モンスター情報の設定
	/// </summary>
	/// <param name="monsterInfo">Monster info.</param>
	public void SetupSellImages(MonsterInfo monsterInfo) {
		this.myMonsterInfo = monsterInfo;
		this.myRawData = null;
		this.isBook = false;

		// Team members cannot be dragged in this variant, and the leader marker is turned off
		// whatever the info says.
		this.button.IsDraggable = !this.myMonsterInfo.TeamMember;

		this.iconObj.SetupImages(this.myMonsterInfo);
		this.iconObj.SetupLeaderImage(false);
	}

	/// <summary>
	/// モンスター情報の設定
	/// </summary>
	/// <param name="row">Monster data row.</param>
	public void SetupBookImages(DataMonsterRow row) {
		this.myMonsterInfo = null;
		this.myRawData = row;
		this.isBook = true;

		this.button.IsDraggable = false;

		this.iconObj.SetupBookImages(row);
	}

	/// <summary>
	/// モンスター情報の設定
	/// </summary>
	/// <param name="info">Monster info.</param>
	public void SetupHelperImages(MessageMonsterInfo info) {

		this.myMonsterInfo = new MonsterInfo(info);
		// Update runs on the new MonsterInfo before its fields are passed on for drawing.
		this.myMonsterInfo.Update();
		this.myRawData = null;
		this.isBook = false;

		this.button.IsDraggable = false;

		this.iconObj.SetupFriendImages(
			this.myMonsterInfo.Id,
			this.myMonsterInfo.Level,
			this.myMonsterInfo.Exp,
			this.myMonsterInfo.SkillLevel,
			this.myMonsterInfo.LeaderSkillId
		);
	}

	/// <summary>
	/// フレンド情報の設定
	/// </summary>
	/// <param name="info">Friend info.</param>
	public void SetupFriendImages(MessageFriendInfo info) {
		// Forwards the friend's monster fields to the integer overload below.
		this.SetupFriendImages( info.Monster.MonsterId, info.Monster.Level, info.Monster.Exp, info.Monster.SkillLevel, info.Monster.LeaderSkillId );
	}

	public void SetupFriendImages(
		int monsterId,
		int level,
		int exp,
		int skilllevel,
		int leaderSkillId
	) {
		// Uid, flavor, tsubo and personalized are zero because only display fields are known for
		// another player's monster.
		MessageMonsterInfo monster = new MessageMonsterInfo(
			0,				// uid
			monsterId,			// monsterId
			level,				// level
			exp,				// exp
			skilllevel,			// skillLevel
			0,				// flavor
			leaderSkillId,	// leaderSkillId
			0,				// tsubo
			0				// personalized
		);
		myMonsterInfo = new MonsterInfo( monster );
		myMonsterInfo.Update();
		myRawData = null;
		isBook = false;

		button.IsDraggable = false;

		iconObj.SetupFriendImages(
			this.myMonsterInfo.Id,
			this.myMonsterInfo.Level,
			this.myMonsterInfo.Exp,
			this.myMonsterInfo.SkillLevel,
			this.myMonsterInfo.LeaderSkillId
		);
	}

	public void SetupSelectMenuImages( DataMonsterRow row ) {
		this.myMonsterInfo = null;
		this.myRawData = row;
		this.isBook = true;

		this.button.IsDraggable = false;

		this.iconObj.SetupSelectMenuImages( row );
	}

	/// <summary>
	/// リーダーモンスター表示
	/// </summary>
	public void SetupLeaderImage() {
		// Needs myMonsterInfo set, so it applies only after a monster-based setup and not after a
		// book or select-menu setup.
		this.iconObj.SetupLeaderImage( myMonsterInfo.Leader );
	}

	/// <summary>
	/// ドラッグ/ドロップの使用制御
	/// </summary>
	public void SetDraggable(bool draggable) {
		this.button.IsDraggable = draggable;
	}

	public void CancelDragDrop() {
		this.button.CancelDrag();
	}


	/// <summary>
	/// ボタンのドラッグイベント
	/// </summary>
	private void OnEZDragDrop(EZDragDropParams param) {
		// Begin passes the dragged object to ButtonDisabled, Dropped calls ButtonEnabled, other
		// events are ignored, and both are skipped when no MonsterMenuCommon exists.
		if (param.evt == EZDragDropEvent.Begin) {
			// ドラッグ開始
			MonsterMenuCommon common = MonsterMenuCommon.Instance;
			if (common != null) {
				common.ButtonDisabled(param.dragObj.gameObject);
			}
		}
		else if (param.evt == EZDragDropEvent.Dropped) {
			// ドラッグ終了
			MonsterMenuCommon common = MonsterMenuCommon.Instance;
			if (common != null) {
				common.ButtonEnabled();
			}
		}
	}

	/// <summary>
	/// モンスターの詳細表示
	/// </summary>
	private void OpenMonsterDetailDialog() {
		MonsterDetailDialog dlg = MonsterDetailDialog.Instance;
		// Returning early while the dialog is missing or already open stops repeated taps from
		// reopening it.
		if (dlg == null) { return; }
		if (dlg.Opened) { return; }

		// Book icons open a close-only dialog from the raw row; other icons pass the monster info
		// and offer a leader button only when LeaderSelectable is set.
		if (isBook) {
			MonsterDetailDialog.ResponseParameter response = new MonsterDetailDialog.ResponseParameter();
			response.Button = MonsterDetailDialog.ButtonType.Close;
			response.Dialog = MonsterDetailDialog.DialogType.Book;
			response.RawData = this.myRawData;

			dlg.ShowDialog(response);
		}
		else {
			MonsterDetailDialog.ResponseParameter response = new MonsterDetailDialog.ResponseParameter();
			if( this.myMonsterInfo.LeaderSelectable ) {
				response.Button = MonsterDetailDialog.ButtonType.LeaderAndClose;
				// After choosing the new leader by uid, and again on close, the favorite marker is
				// refreshed from MyMonsterInfo.
				response.LeaderButtonCallback = delegate() {
					MonsterMenuCommon.Instance.SetNewLeader( this.myMonsterInfo.Uid );
					this.iconObj.SetupFavoriteImage( MyMonsterInfo.IsFavorite );
				};
			}
			else {
				response.Button = MonsterDetailDialog.ButtonType.Close;
			}
			response.Dialog = MonsterDetailDialog.DialogType.Monster;
			response.MyMonsterInfo = this.MyMonsterInfo;
			response.CloseButtonCallback = delegate() {
				this.iconObj.SetupFavoriteImage( MyMonsterInfo.IsFavorite );
			};

			dlg.ShowDialog(response);
		}

		// The sound plays only when a dialog was shown, since both early returns skip it.
		SeHandler.Instance.Play(14); // id:14 スキル情報ボタン押下
	}

	/// <summary>
	/// ボタンの活性・非活性
	/// </summary>
	public void buttonActiveSwitch(bool active){
		button.controlIsEnabled = active;
	}

	/// <summary>
	/// ドラッグ中にポーズ＊ゲットデータでドラッグがキャンセルされずに自由になるのを防ぐ
	/// </summary>
	/// <param name="pause">If set to <c>true</c> pause.</param>
	void OnApplicationPause(bool pause){
		// A drag still running when the app pauses is cancelled so the icon is not left attached
		// to the finger on resume.
		if(pause == true
			&& this.button != null
			&& this.button.IsDragging){
			this.button.CancelDrag();
		}
	}

	// Input(タッチ関連)の通知情報を取得できる、
	void OnInputEvent( ref POINTER_INFO ptr )
	{		
		// Only tap events run the callback; other pointer events are ignored.
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )			// タップ確認
		{
			if(InputBlocker.Instance.IsLocked == false && this.buttonCallback != null)
			{
				this.buttonCallback();
			}
		}
	}

}
