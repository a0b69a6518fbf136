/*
 * Lists raid entries five to a page and lets the player collect raid rewards before a deadline.
 * Opening the menu builds a pool of five list items once, requests the raid list, and on success
 * caches the response and fills the first page. Paging reuses the same pooled items with the
 * matching slice of the cached raids. UpdateStep counts down to the reward deadline and turns off
 * every reward button when it passes. Reward callbacks change the cached raid status bits, which
 * later decide the receive button state and whether the cached mission area flags are cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MissionRaidMenu : MenuBase {
	public GameObject RaidListItemPrefab;
	public UIScrollList scrollList;
	public SpriteText limitTime;
	public SpriteText limitTimeLabel;
	public UIPanel panel;
	public UIButton3D receiveButton;
	public SimpleAtlasSprite receiveButtonImage;
	public UIButton3D[] pageButtons;

	public UIPanel panelMission;
	public SpriteText selectDesc;

	//初回のみ処理
	bool isInitialized;
	/// <summary>
	/// Parent of the pooled items, parked far above the view at y 10000 so items not in the scroll
	/// list stay out of sight.
	/// </summary>
	GameObject listItemPoolList;
	/// <summary>
	/// Fixed pool of five item objects with their components; index i is always the i-th row of
	/// whatever page is shown.
	/// </summary>
	private List<GenericPair<GameObject,MissionRaidListItem>> raidListItem;
	/// <summary>
	/// The pool entries currently in the scroll list, always the first showNum pool entries.
	/// </summary>
	private List<MissionRaidListItem> usedRaidListItem;

	private DateTime limitDateTime = new DateTime();
	private bool isTimeOver = false;
	private bool canGetBonus = false;
	/// <summary>
	/// Last successful raid list response; paging and all status-bit checks read and change this
	/// object.
	/// </summary>
	private MessageGetRaidListResponse messageResponse;

	private int pageIndex = 0;
	private int pageNum = 0;

	/// <summary>
	/// Runs only once because of isInitialized, so reopening the menu reuses the same pool.
	/// </summary>
	void InitComponents()
	{
		if (isInitialized) {
			return;
		}
		isInitialized = true;

		listItemPoolList = new GameObject( "ListItemPoolList" );
		listItemPoolList.transform.parent = gameObject.transform;
		listItemPoolList.transform.localPosition = new Vector3(0.0f, 10000.0f, 0.0f);

		//1ページの表示数だけレイドリストを用意しておく
		raidListItem = new List<GenericPair<GameObject,MissionRaidListItem>>();
		for (int i = 0; i < 5; i++) {

			GameObject listItem = GameObject.Instantiate( RaidListItemPrefab ) as GameObject;
			listItem.transform.parent = listItemPoolList.transform;
			listItem.transform.localPosition = Vector3.zero;

			MissionRaidListItem rli = listItem.GetComponentInChildren<MissionRaidListItem> ();
			raidListItem.Add (new GenericPair<GameObject, MissionRaidListItem> (listItem, rli));
		}

		usedRaidListItem = new List<MissionRaidListItem> ();
	}

	/// <summary>
	/// Waits until InitComponents has run, because the pool and the response do not exist before
	/// the menu is first opened.
	/// </summary>
	public override void UpdateStep ()
	{	
		//初期化がされていなかったら更新しない
		if(!isInitialized)
		{
			return;
		}

		//トランジション中ならばリストを更新しておく
		if( ((UIPanelBase)panel).IsTransitioning || ((UIPanelBase)panelMission).IsTransitioning) {
			scrollList.RepositionItems();
		}

		//報酬ボタンアイテムがある
		if(canGetBonus)
		{
			if(limitTime.gameObject.activeSelf == false)
			{
				limitTime.gameObject.SetActive(true);
			}
			if (limitTimeLabel.gameObject.activeSelf == false) {
				limitTimeLabel.gameObject.SetActive(true);
			}

			if (isTimeOver == false) {
				TimeSpan span = DateTimeUtility.TimeSpanFromStartToEnd (limitDateTime);

				limitTime.Text = DateTimeUtility.ToRaidDateTimeString (span);
				// Once the span reaches zero isTimeOver stays true, so the next frame takes the
				// else branch and disables the buttons once.
				isTimeOver = span.Ticks <= 0;
			} else {
				//レイドの報酬期限が過ぎたらボタンを非活性にしておく
				if(receiveButton.controlIsEnabled)
				{
					InactivateButtonRecursively();
				}
			}
		}
		else
		{
			if(limitTime.gameObject.activeSelf)
			{
				limitTime.gameObject.SetActive(false);
			}

			if (limitTimeLabel.gameObject.activeSelf) {
				limitTimeLabel.gameObject.SetActive(false);
			}
		}
	}

	public override void RequestMenuOpen()
	{
		// Started as a coroutine, but it finishes in the same call because its only yield is the
		// early break.
		StartCoroutine(CheckStatusAndOpenMenu());
	}

	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		// Closing needs no cleanup, so it answers Ok at once.
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}

	public override void CallbackAfterBringIn()
	{
		StartCoroutine(RepositionItems(panel, scrollList));
	}

	private IEnumerator CheckStatusAndOpenMenu()
	{
		// モンスター預かり所が満タンの時Openしない
		if(MonsterTeamUtility.IsMonsterBoxOverloaded())
		{
			yield break;
		}

		//初期化
		InitComponents();

		// The checker is added as a component on this object; the response handler below is
		// attached right after it is created.
		var checker = GameObjectUtility.CreateWithComponent<MissionRaidListChecker> (gameObject);
		// リスト取得に成功
		checker.OnReceiveResponse += (MessageGetRaidListResponse response) =>
		{
			// A null or non-SUCCESS response is ignored, so nothing is cached and the menu stays
			// closed.
			if(response != null)
			{
				if(response.Result == ResultCode.SUCCESS)
				{
					MessageCacheData.SetRaidAttackTypeInfo(response);
					MessageCacheData.CacheTime = DateTime.Now;
					SetupListItem( response );
					OpenMenu(HomeMenuController.MenuType.MissionRaid);
				}
			}
		};
	}

	/// <summary>
	/// Resets to the first page and works out the page count, deadline and receive-button state
	/// from a new response.
	/// </summary>
	private void SetupListItem( MessageGetRaidListResponse response )
	{
		//情報を取っておく
		messageResponse = response;

		pageIndex = 0;

		//表示するページ数を取得しておく
		//割り切れない場合は＋１する
		pageNum = messageResponse.Raids.Count / raidListItem.Count;
		// Example: 12 raids over 5 rows gives 12/5 = 2 with remainder 2, so pageNum becomes 3;
		// exactly 10 raids gives 2. With 0 raids pageNum is 0 and the page shows no rows.
		pageNum = (messageResponse.Raids.Count % raidListItem.Count) > 0 ? ++pageNum : pageNum;

		//pageを指定して、リストをセットする
		SetupListItem (messageResponse, pageIndex);

		//報酬期間を取得しておく
		limitDateTime = DateTimeUtility.LocalTimeAtEnd( messageResponse.GetLimit );
		TimeSpan span = DateTimeUtility.TimeSpanFromStartToEnd (limitDateTime);
		limitTime.Text = DateTimeUtility.ToRaidDateTimeString ( span );
		isTimeOver = span.Ticks <= 0;

		bool getableBonus = false;
		// Bit 3 of any raid's Status enables the bulk receive button; the loop stops at the first
		// match.
		foreach(var info in messageResponse.Raids)
		{
			//報酬取得可能
			if(BitUtility.Test(info.Status, 3)){
				getableBonus = true;
				break;
			}
		}

		SetReceiveButton(!isTimeOver && getableBonus);

		canGetBonus = !isTimeOver && getableBonus;
	}

	/// <summary>
	/// Fills the pool rows for one page. Example with 12 raids on page 2: existingNum is 12 - 10 =
	/// 2, so rows 0 and 1 get raids 10 and 11.
	/// </summary>
	private void SetupListItem(MessageGetRaidListResponse response , int page)
	{
		//listに存在している数を取得する
		int existingNum = response.Raids.Count - page * raidListItem.Count;
		//片方数が１行表示数以上だったら、１行の表示数を返す
		int showNum = existingNum < raidListItem.Count ? existingNum : raidListItem.Count;

		//現在のリスト数と、表示するアイテムの数が同じじゃなかったら、リストとの紐づけをし直す
		if (scrollList.Count != showNum ) {

			scrollList.ClearList (false);
			usedRaidListItem.Clear();

			for (int i = 0; i < showNum; ++i) {
				GameObject listItem = raidListItem[i].A;
				scrollList.AddItem(listItem);

				MissionRaidListItem rli = raidListItem[i].B;
				usedRaidListItem.Add(rli);
			}
		}

		//listの中から、pageとraidListItemの数から取得する数を取得する
		int dataNum = page * raidListItem.Count;
		for (int i = 0; i < showNum; ++i) {
			MissionRaidListItem rli = raidListItem[i].B;
			rli.Setup( response.Raids[dataNum] );
			dataNum++;
		}

		//ページ数
		if (pageNum > 1) {
			string current_num = string.Format ("{0}/{1}", pageIndex+1, pageNum);
			selectDesc.Text = string.Format (StaticMessage.GetMessage("$_RAIDBOSS_PAGE_DESC"), current_num);

			foreach (var btn in pageButtons) {
				btn.gameObject.SetActive (true);
			}
		} else {
			selectDesc.Text = string.Format (StaticMessage.GetMessage("$_RAIDBOSS_PAGE_DESC"), string.Empty);

			foreach (var btn in pageButtons) {
				btn.gameObject.SetActive (false);
			}
		}

		// Every page change scrolls back to the top row.
		scrollList.ScrollToItem(0, 0.0f);
	}
	//一括ボタン
	private void OnButton()
	{
		// The bulk button sends boss ID 0; the result comes back through CallbackGetAllBonus.
		var bonus = GameObjectUtility.CreateWithComponent<GetRaidBonus>(gameObject);
		bonus.bossID = 0;
		bonus.ResponseCallback = CallbackGetAllBonus;
	}

	private void OnNextButton()
	{
		pageIndex++;

		//超えたら初期値に戻す
		if (pageIndex > pageNum-1) {
			pageIndex = 0;
		}

		SetupListItem (messageResponse, pageIndex);

		((UIPanelBase)panelMission).BringIn();
	}
	private void OnPrevButton()
	{
		pageIndex--;

		//0を超えたら最後に戻す
		if (pageIndex < 0) {
			// Wraps backward. With 3 pages, index -1 becomes 2.
			pageIndex = pageNum - 1;
		}

		SetupListItem (messageResponse, pageIndex);

		((UIPanelBase)panelMission).StartTransition("Bring In Back");
	}


	//戻るボタン
	private void OnReturnButton()
	{
		//真ん中の画面に戻る
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Mission);
	}

	private IEnumerator RepositionItems(UIPanel p, UIScrollList s)
	{
		// トランジションが完了するまで待機する
		while (p.IsTransitioning) yield return true;

		// 先に並び替えの計算を行っておく
		s.RepositionItems();
	}

	/// <summary>
	/// Sprite state 0 is shown when enabled and 1 when disabled, kept in step with the control's
	/// enabled flag.
	/// </summary>
	private void SetReceiveButton(bool enable)
	{
		if(enable)
		{
			receiveButtonImage.SetState( 0 );
		}
		else
		{
			receiveButtonImage.SetState( 1 );
		}
		receiveButton.controlIsEnabled = enable;
	}

	/// <summary>
	/// If no cached raid has bit 0 set, bits 1 and 2 of the cached mission area flags are cleared
	/// and UpdateEmergencyListItem is signalled.
	/// </summary>
	private void UpdateFlagsToAllCleared()
	{
		var flag = false;
		foreach(var info in messageResponse.Raids)
		{
			//取得可能
			if ( BitUtility.Test( info.Status, 0 ) == true )
			{
				flag = true;
				break;
			}
		}

		//全てクリアしてたら
		if(!flag)
		{
			var areaList = MessageCacheData.Get<MessageGetAreaListResponse>(MessageCacheData.Key.Mission);
			if(areaList != null)
			{
				// フラグ解除
				areaList.Flags = BitUtility.Reset(areaList.Flags, 1);
				areaList.Flags = BitUtility.Reset(areaList.Flags, 2);

				ParamBank.Put(ParamBank.Key.UpdateEmergencyListItem, ParamBank.Signal);
			}
		}
	}

	//1ブロック討伐したら
	public void CheckRaidFlags(int bossId)
	{
		var flag = false;
		foreach(var info in messageResponse.Raids)
		{
			//bossIDが違う場合は
			if(info.BossId != bossId)
			{
				//取得可能
				if ( BitUtility.Test( info.Status, 0 ) == true )
				{
					flag = true;
				}
			}
		}

		//全てクリアしてたら
		if(!flag)
		{
			var areaList = MessageCacheData.Get<MessageGetAreaListResponse>(MessageCacheData.Key.Mission);
			if(areaList != null)
			{
				// フラグ解除
				areaList.Flags = BitUtility.Reset(areaList.Flags, 1);
				ParamBank.Put(ParamBank.Key.UpdateEmergencyListItem, ParamBank.Signal);
			}
		}
	}

	//1つ1つ個別受け取ったら
	public void NotifyGetBonus()
	{
		var flag = false;
		foreach(var info in messageResponse.Raids)
		{
			if ( BitUtility.Test( info.Status, 3) == true )
			{
				flag = true;
				break;
			}
		}

		//全てクリアしてたら
		if(!flag)
		{
			ResetButtonRecursively();
		}

		UpdateFlagsToAllCleared();
	}

	//その場に居るすべてのボタンを非活性化
	private void InactivateButtonRecursively()
	{
		foreach(var listItem in raidListItem)
		{
			listItem.B.InactivateButtonAll();
		}

		SetReceiveButton(false);
		canGetBonus = false;
	}

	//今受け取れない状態と同じにする
	private void ResetButtonRecursively()
	{
		foreach(var listItem in usedRaidListItem)
		{
			listItem.Reset();
		}
		SetReceiveButton(false);
		canGetBonus = false;
	}

	//一括ボタンで受け取った時の処理
	private void CallbackGetAllBonus()
	{

		//取れるものを全部セットする
		foreach(var info in messageResponse.Raids)
		{
			if ( BitUtility.Test( info.Status, 3 ) == true )
			{
				info.Status = BitUtility.Reset( info.Status, 3 );
				info.Status = BitUtility.Set( info.Status, 4 );
			}
		}

		ResetButtonRecursively();

		UpdateFlagsToAllCleared();
	}
}
