/*
 * Runs a party mission menu. It shows the player's floor points and a bonus list. The player can
 * recruit a room or join a nearby room found from the device location, and the menu polls that
 * room every five seconds while members gather. It then moves to a tiled floor map whose tiles,
 * helper list and remaining time come from server requests. Each request is queued with
 * NetworkManager.Controller.AddRequest plus a callback and then posted; coroutines that need the
 * result first wait on ServerConnection.PostRequest. Room items, member items, helper items,
 * monster icons and map tiles are built once at start and reused from pools. Shared fields such as
 * requestType, waiting, connectingError and roomId carry state between buttons, dialogs and
 * polling loops, and InitPartyMission resets them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// Menu controller for the party mission screens; it is driven by the MenuBase callbacks and by
/// button handlers, and keeps one live instance reachable through Instance.
/// </summary>
public class PartyMissionMenu : MenuBase
{
	#region constructor

	public PartyMissionMenu() { }

	#endregion

	#region singleton

	/// <summary>
	/// Assigned in CallbackAfterStart, so Instance returns null until that callback has run.
	/// </summary>
	private static PartyMissionMenu instance = null;
	public static PartyMissionMenu Instance
	{
		get { return instance; }
	}

	#endregion

	#region constant

	/// <summary>
	/// Sizes the identifiers array, the member item pool and the WaitBG slot lookup, so at most
	/// three members are shown.
	/// </summary>
	private const int memberMAX = 3;
	/// <summary>
	/// Size of the helper item and icon pools that SetupHelper pops from.
	/// </summary>
	private const int helperListMAX = 20;
	/// <summary>
	/// Number of map tile objects; SetupTiles and UpdateMapInfo ignore any tiles in a response
	/// beyond this count.
	/// </summary>
	private const int tileMAX = 12;
	private const string dorbetorLat = "35.000";
	private const string dorbetorLon = "139.000";

	/// <summary>
	/// Values held by requestType: none means no flow is active, recruit means this player creates
	/// or leads a room, join means this player looks for or joins another room.
	/// </summary>
	private const int none = -1;
	private const int recruit = 0;
	private const int join = 1;

	#endregion

	#region UI widget

	public UIScrollList bonusList;
	public UIScrollList roomList;
	public UIScrollList helperList;

	public UIPanel panel;
	public UIPanel mainPanel;
	public UIPanel roomPanel;
	public UIPanel memberPanel;
	public UIPanel mapPanel;
	public UIPanel helperPanel;

	public UIButton GoButton;

	public SpriteText[] missionNameText;
	public SpriteText[] floorPointText;

	#endregion

	#region Prefabs

	public GameObject partyMissionDetailPrefab;
	public GameObject bonusListItemPrefab;

	public Transform[] WaitBG; // 待機中のエリア
	public Transform memberItemParent;

	public GameObject roomItemPrefab;
	public GameObject mapTilePrefab;
	public GameObject monsterIconPrefab;
	public GameObject friendListItemPrefab;
	public PartyMissionMapHeader headerPrefab;
	public PartyMissionHurryUp hurryUpPrefab;

	public SimpleSprite partyMissionBG;
	public SimpleSprite backBG;

	public GameObject floorCutIn;
	public GameObject floorLetter;
	public SpriteText NoticeText;

	#endregion

	#region member variable

	private PartyMissionMapHeader header;
	private GameObject mapTilesParent;
	private UIPanel shortcutBar;

	/// <summary>
	/// floorPoint is the player's current point total and maxFloorPoint is the cap sent with the
	/// bonus list; they choose which text format and time-up message is used.
	/// </summary>
	private int floorPoint;
	private int maxFloorPoint;
	/// <summary>
	/// Once true, GetFloorPoint skips the resource request and only reloads the bonus list;
	/// FinishPartyMission sets it after it takes the new total from its own response.
	/// </summary>
	private bool floorPointReceived = false;

	private long leaderId;
	private int roomId;
	private bool waiting;
	private bool connectingError;

	/// <summary>
	/// Keeps the recruit and join flows apart: each button returns early while the other flow is
	/// active, and OnReturnMemberCallback reads it to pick the panel to return to.
	/// </summary>
	private int requestType = none;
	private bool buttonLock;
	private int partySearchType;

	/// <summary>
	/// Each holds the panel's IsTransitioning value from the previous UpdateStep, so the lists are
	/// repositioned once more on the frame after a transition ends.
	/// </summary>
	private bool mainTransitionBef;
	private bool roomTransitionBef;
	private bool helperTransitionBef;
	private bool mapTileSetupEnded;

	/// <summary>
	/// The lists hold every pooled object; the stacks below are refilled from them by ResetStack
	/// and popped when a list is built.
	/// </summary>
	private List<GameObject> roomMonsterIconList = new List<GameObject>();
	private List<GameObject> roomListItemList = new List<GameObject>();

	private List<GameObject> memberMonsterIconList = new List<GameObject>();
	private List<GameObject> memberListItemList = new List<GameObject>();

	private List<GameObject> helperMonsterIconList = new List<GameObject>();
	private List<GameObject> helperListitemList = new List<GameObject>();

	private List<GameObject> upperHurryUpList = new List<GameObject>();
	private List<GameObject> downnerHurryUpList = new List<GameObject>();

	private List<GameObject> mapTiles = new List<GameObject>();

	private Stack<GameObject> roomMonsterIcons = new Stack<GameObject>();
	private Stack<GameObject> roomListItems = new Stack<GameObject>();

	private Stack<GameObject> memberListItems = new Stack<GameObject>();
	/// <summary>
	/// Helper identifier last shown in each member slot, with 0 for an empty slot; SetupMembers
	/// compares against it so that only newly arrived members slide in.
	/// </summary>
	private long[] identifiers = new long[memberMAX];

	private Stack<GameObject> helperMonsterIcons = new Stack<GameObject>();
	private Stack<GameObject> helperListItems = new Stack<GameObject>();
	/// <summary>
	/// Member count from the last room detail plus one; it fills the start confirmation text.
	/// </summary>
	private int playerNum = 1;

	/// <summary>
	/// X position from which a new member item starts its slide toward 0.
	/// </summary>
	private float defaultX = 800f;
	/// <summary>
	/// True until the first map response is laid out; later map responses go through the Expand
	/// zoom instead of a direct SetupTiles.
	/// </summary>
	private bool firstfloor = true;

	#endregion

	#region Initializing

	/// <summary>
	/// 初期動作をします
	/// </summary>
	public override void CallbackAfterStart()
	{
		// The search type cached here is sent with every create and search request, until a finish
		// or leave response replaces it.
		partySearchType = MessageCacheData.PartyMissionSearchType;
		floorCutIn.SetActive(false);
		instance = this;
		waiting = false;
		downStair = false;
		requestType = none;

		// ルーム募集中に使うアイテム
		GameObject roomParent = new GameObject("RoomListItemParent");
		// Five room items and five icons are made here, so one room search can show at most five
		// rooms.
		roomParent.transform.parent = roomPanel.transform;
		roomParent.transform.localPosition = Vector3.zero;
		for (int i = 0; i < 5; i++)
		{
			GameObject icon = (GameObject)Instantiate(monsterIconPrefab, Vector3.zero, Quaternion.identity);
			icon.transform.parent = roomParent.transform;
			icon.SetActive(false);
			roomMonsterIconList.Add(icon);

			GameObject room = (GameObject)Instantiate(roomItemPrefab, Vector3.zero, Quaternion.identity);
			room.transform.parent = roomParent.transform;
			room.transform.localPosition = Vector3.zero;
			room.SetActive(false);
			roomListItemList.Add(room);
		}

		// メンバー待機中に使うアイテム
		GameObject roomMemberParent = new GameObject("memberListItemParent");
		roomMemberParent.transform.parent = memberPanel.transform;
		roomMemberParent.transform.localPosition = Vector3.zero;
		for (int i = 0; i < memberMAX; i++)
		{
			GameObject icon = (GameObject)Instantiate(monsterIconPrefab, Vector3.zero, Quaternion.identity);
			icon.transform.parent = roomMemberParent.transform;
			icon.SetActive(false);
			memberMonsterIconList.Add(icon);

			GameObject member = (GameObject)Instantiate(friendListItemPrefab, Vector3.zero, Quaternion.identity);
			member.transform.parent = roomMemberParent.transform;
			member.transform.localPosition = Vector3.zero;
			member.SetActive(false);
			memberListItemList.Add(member);
		}

		// ヘルプ依頼確認中に使うアイテム
		GameObject roomHelperParent = new GameObject("helperListParent");
		roomHelperParent.transform.parent = helperPanel.transform;
		roomHelperParent.transform.localPosition = Vector3.zero;
		for (int i = 0; i < helperListMAX; i++)
		{
			GameObject icon = (GameObject)Instantiate(monsterIconPrefab, Vector3.zero, Quaternion.identity);
			icon.transform.parent = roomHelperParent.transform;
			icon.SetActive(false);
			helperMonsterIconList.Add(icon);

			GameObject helper = (GameObject)Instantiate(friendListItemPrefab, Vector3.zero, Quaternion.identity);
			helper.transform.parent = roomHelperParent.transform;
			helper.transform.localPosition = Vector3.zero;
			helper.SetActive(false);
			helperListitemList.Add(helper);
		}

		// マップタイル
		mapTilesParent = new GameObject("MapPanelParent");
		mapTilesParent.transform.parent = mapPanel.transform;
		mapTilesParent.transform.localPosition = Vector3.zero;
		for (int i = 0; i < tileMAX; i++)
		{
			GameObject tile = (GameObject)Instantiate(mapTilePrefab, Vector3.zero, Quaternion.identity);
			tile.transform.parent = mapTilesParent.transform;
			// Tiles are kept active but parked at y 10000, out of view, until SetupTiles moves
			// them to the origin.
			tile.transform.localPosition = new Vector3(0, 10000, 0);
			mapTiles.Add(tile);
		}

		float posY;
		float space = 30;
		float height = 0;

		// 画面上部に表示する方向矢印
		posY = -480;
		// Upper arrows start at y -480 and each next arrow is placed one sprite height plus 30
		// above the last one.
		for (int i = 0; i < 5; i++)
		{
			PartyMissionHurryUp hurryUp = (PartyMissionHurryUp)Instantiate(hurryUpPrefab, Vector3.zero, Quaternion.identity);
			hurryUp.Setup(true);
			height = hurryUp.GetComponentInChildren<SimSprite>().height;

			hurryUp.transform.parent = mapPanel.transform;
			hurryUp.transform.localPosition = new Vector3(PartyMissionHurryUp.upperX, posY, 0);
			hurryUp.posY = posY;

			posY += height + space;
			upperHurryUpList.Add(hurryUp.gameObject);
		}

		// 画面下部に表示する方向矢印
		posY = 480;
		// Lower arrows mirror the upper set: they start at y 480 and step downward by the same
		// amount.
		for (int i = 0; i < 5; i++)
		{
			PartyMissionHurryUp hurryUp = (PartyMissionHurryUp)Instantiate(hurryUpPrefab, Vector3.zero, Quaternion.identity);
			hurryUp.Setup(false);
			height = hurryUp.GetComponentInChildren<SimSprite>().height;

			hurryUp.transform.parent = mapPanel.transform;
			hurryUp.transform.localPosition = new Vector3(PartyMissionHurryUp.downnerX, posY, 0);
			hurryUp.posY = posY;

			posY -= height + space;
			downnerHurryUpList.Add(hurryUp.gameObject);
		}
		// Uses the height of the last arrow built. For example, with a sprite height of 40, maxY =
		// (40 + 30) * 5 - 480 - 20 = -150.
		PartyMissionHurryUp.maxY = (height + space) * 5 - 480 - height / 2;

		header = (PartyMissionMapHeader)Instantiate(headerPrefab);
		header.transform.parent = mapPanel.transform;
		header.transform.localPosition = new Vector3(0, 285, -1.5f);

		// The shared GUI background is moved out of view so that this menu's own backgrounds show.
		GameObject bg = GameObject.Find("GUI/BG");
		bg.transform.localPosition = new Vector3(0, 10000, 0);

		// 0.8 is the resting scale of backBG; Expand grows it toward 1 and then sets it back to
		// this value.
		backBG.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

		// シェルフバー
		GameObject bar = GameObject.Find("ShortcutBarExtraMenu");
		shortcutBar = bar.GetComponent<UIPanel>();
	}

	#endregion

	#region Update

	/// <summary>
	/// ステップ毎に動作をします
	/// </summary>
	public override void UpdateStep()
	{
		// A list is repositioned on every frame its panel moves and on one frame after, because
		// each flag still holds the previous frame's state.
		if (mainPanel.IsTransitioning || mainTransitionBef)
		{
			bonusList.RepositionItems();
		}

		if (roomPanel.IsTransitioning || roomTransitionBef)
		{
			roomList.RepositionItems();
		}

		if (helperPanel.IsTransitioning || helperTransitionBef)
		{
			helperList.RepositionItems();
		}

		mainTransitionBef = mainPanel.IsTransitioning;
		roomTransitionBef = roomPanel.IsTransitioning;
		helperTransitionBef = helperPanel.IsTransitioning;
	}

	#endregion

	#region for HomeMenuObserver

	/// <summary>
	/// Observerからメニュー開始が呼ばれた時の処理
	/// </summary>
	public override void RequestMenuOpen()
	{
		// If the ReturnFromTeamSelect value is present, the menu opens straight away with the
		// helper panel; otherwise WaitForSetup fetches the event data first and then opens it.
		object param = ParamBank.Retrieve<object>(
			ParamBank.Key.ReturnFromTeamSelect, null);

		if (param != null)
		{
			// フェード画像を挟まずにメニューを開始
			OpenMenu(HomeMenuController.MenuType.PartyMission);

			if (helperPanel != null)
			{
				helperPanel.BringIn();
			}
		}
		else
		{
			StartCoroutine(WaitForSetup());
		}
	}

	/// <summary>
	/// Observerからメニュー終了が呼ばれた時の処理
	/// </summary>
	/// <param name="param">param</param>
	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		// Closing never blocks: the observer is told Ok right away and goes on to the next menu.
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}

	#endregion

	#region MenuBase

	public override void CallbackBeforeBringIn()
	{
		bonusList.ScrollListTo(0.0f);  // スクロールリストを先頭に戻す
	}

	/// <summary>
	/// 画面移動を開始した時の動作をします
	/// </summary>
	public override void CallbackAfterBringIn()
	{
		// Started as a coroutine so that a list on a panel that is still moving is repositioned
		// one frame later.
		StartCoroutine(RepositionItems(panel, bonusList));
	}

	#endregion

	#region publick method

	/// <summary>
	/// 初期化処理
	/// </summary>
	public void InitPartyMission()
	{
		// Returns every flow to the idle main panel. It is the recovery path used after connection
		// errors, failed requests, a finished mission and leaving a room, so it resets the request
		// type, the member slots, the header and the map tiles.
		requestType = none;
		firstfloor = true;
		identifiers = new long[memberMAX];
		MessageCacheData.IsPlayPartyMission = false;
		PartyMissionHurryUp.isActive = false;
		waiting = false;
		header.isPlay = false;
		SetHeaderActive(false);
		DisplayOffMember();
		DisplayOffPanel();
		// Stores null under the Helpers key before the next GetHelperInside checks whether that
		// cache has expired.
		MessageCacheData.Add(MessageCacheData.Key.Helpers, null);
		// Reloads the floor text and the bonus list; because IsPlayPartyMission was set to false
		// just above, SetupBonus rebuilds the list.
		GetFloorPoint();

		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.PartyMission);

		mapPanel.Dismiss();
		helperPanel.Dismiss();
		roomPanel.Dismiss();
		memberPanel.Dismiss();
		mainPanel.BringIn();

		shortcutBar.BringIn();
	}

	/// <summary>
	/// ヘッダー表示および時間経過を設定する
	/// </summary>
	/// <param name="active">active</param>
	public void SetHeaderActive(bool active)
	{
		header.isActive = active;
	}

	public static bool downStair { get; set; }

	#endregion

	#region private method

	/// <summary>
	/// イベント情報を取得してからメニューを開始する
	/// </summary>
	/// <returns>IEnumerator</returns>
	private IEnumerator WaitForSetup()
	{
		// Fetches the event and puts its name in every mission name text. After the post,
		// IsPlayPartyMission chooses between the map panel and the main panel.
		NetworkManager.Controller.AddRequest(
			new MessageGetPartyMissionEventRequest(),
			delegate(BaseMessage _response)
		{
			MessageGetPartyMissionEventResponse response = _response as MessageGetPartyMissionEventResponse;

			if (response.Result == ResultCode.SUCCESS)
			{
				MessageCacheData.PartyMissionEvent = response;
				foreach (SpriteText text in missionNameText)
				{
					text.Text = MessageCacheData.PartyMissionEvent.EventName;
				}
			}
		});

		yield return StartCoroutine(ServerConnection.PostRequest());
		// Starts the bonus coroutine without waiting for it, so the menu can open before the bonus
		// list arrives.
		GetFloorPoint();

		if (MessageCacheData.IsPlayPartyMission)
		{
			mainPanel.Dismiss();
			mapPanel.BringIn();
			GetMapInfo();
		}
		else
		{
			mapPanel.Dismiss();
			mainPanel.BringIn();
		}
		OpenMenu(HomeMenuController.MenuType.PartyMission);
	}

	/// <summary>
	/// パネルの移動中なら1フレーム待ってからリストを再配置する
	/// </summary>
	/// <param name="p">panel</param>
	/// <param name="s">scroll list</param>
	/// <returns>IEnumerator</returns>
	private IEnumerator RepositionItems(UIPanel p, UIScrollList s)
	{
		// Waits a single frame only if the panel is moving when the coroutine starts; it does not
		// wait for the whole transition.
		if (p.IsTransitioning)
		{
			yield return true;
		}
		s.RepositionItems();
	}

	/// <summary>
	/// 使い回すリストアイテムをスタックに積み直す
	/// </summary>
	private void ResetStack()
	{
		// Clears each pool stack and pushes all pooled objects back in list order. Every rebuild
		// therefore pops the same objects in the same order, and a given member slot always gets
		// the same GameObject.
		roomListItems.Clear();
		roomMonsterIcons.Clear();
		memberListItems.Clear();
		helperListItems.Clear();
		helperMonsterIcons.Clear();

		foreach (GameObject item in roomListItemList)
		{
			roomListItems.Push(item);
		}
		foreach (GameObject icon in roomMonsterIconList)
		{
			roomMonsterIcons.Push(icon);
		}
		foreach (GameObject item in memberListItemList)
		{
			memberListItems.Push(item);
		}
		foreach (GameObject item in helperListitemList)
		{
			helperListItems.Push(item);
		}
		foreach (GameObject icon in helperMonsterIconList)
		{
			helperMonsterIcons.Push(icon);
		}
	}

	/// <summary>
	/// パーティメンバーの表示を消す
	/// </summary>
	private void DisplayOffMember()
	{
		foreach (GameObject item in memberListItemList)
		{
			item.SetActive(false);
		}
	}

	/// <summary>
	/// マップタイルの表示を消す
	/// </summary>
	private void DisplayOffPanel()
	{
		foreach (GameObject tile in mapTiles)
		{
			tile.transform.localPosition = new Vector3(0, 10000, 0);
			tile.SetActive(false);
		}
	}

	/// <summary>
	/// プレイヤーが所持しているフロアポイントを取得する
	/// </summary>
	private void GetFloorPoint()
	{
		// The first call asks the server for the point total and then loads the bonus list; once
		// floorPointReceived is set, only the bonus list is loaded again.
		if (floorPointReceived)
		{
			StartCoroutine(SetupBonus());
		}
		else
		{
			StartCoroutine(SetupFloorPointAndBonus());
		}
	}

	/// <summary>
	/// プレイヤーが所持しているフロアポイントを取得する
	/// </summary>
	private IEnumerator SetupFloorPointAndBonus()
	{
		List<int> resources = new List<int>();
		resources.Add(105);		// フロアポイント

		NetworkManager.Controller.AddRequest(
			new MessageGetResourcesRequest(resources),
			delegate(BaseMessage _response)
		{
			MessageGetResourcesResponse response = _response as MessageGetResourcesResponse;

			if (response.Result == ResultCode.SUCCESS)
			{
				foreach (MessageResourceInfo res in response.Resources)
				{
					// Takes the first entry of the floor point type. If the response has no such
					// entry, floorPoint keeps its previous value.
					if (res.ResType == ConstResourceType.FLOOR_POINT) { floorPoint = res.Num; break; }
				}
				floorPointReceived = true;
			}
		});

		yield return StartCoroutine(ServerConnection.PostRequest());
		yield return StartCoroutine(SetupBonus());
	}

	/// <summary>
	/// フロアポイントで獲得可能なボーナスリストを取得する
	/// </summary>
	private IEnumerator SetupBonus()
	{
		NetworkManager.Controller.AddRequest(
			new MessageGetPartyMissionBonusRequest(), 
			delegate(BaseMessage _response)
		{
			MessageGetPartyMissionBonusResponse response = _response as MessageGetPartyMissionBonusResponse;

			if (response.Result == ResultCode.SUCCESS)
			{
				// With floorPoint 30 and a max of 50, every text shows the normal format with 30;
				// at 50 or more, the max format shows 50.
				maxFloorPoint = response.MaxFloorPoint;
				foreach (SpriteText text in floorPointText)
				{
					if (floorPoint < maxFloorPoint)
					{
						text.Text = string.Format(StaticMessage.GetMessage("$_PARTYMISSION_FLOOR_POINT"), floorPoint);
					}
					else
					{
						text.Text = string.Format(StaticMessage.GetMessage("$_PARTYMISSION_FLOOR_POINT_MAX"), maxFloorPoint);
					}
				}
				
				// During a running mission only the point texts change; the bonus list is left as
				// it is.
				if (MessageCacheData.IsPlayPartyMission) return;

				// A detail item is always placed first, followed by one item per bonus.
				bonusList.ClearList(true);

				GameObject detail = (GameObject)Instantiate(partyMissionDetailPrefab, Vector3.zero, Quaternion.identity);
				bonusList.AddItem(detail);

				foreach (MessageBonusInfo bonus in response.Bonuses)
				{
					GameObject obj = (GameObject)Instantiate(bonusListItemPrefab, Vector3.zero, Quaternion.identity);
					PartyMissionBonus item = obj.GetComponentInChildren<PartyMissionBonus>();
					// A bonus counts as reached when its Num is at or below the current points;
					// for example, a bonus at 20 is reached with 30 points.
					item.Setup(bonus, bonus.Num <= floorPoint ? true : false);
					bonusList.AddItem(obj);
				}
			}
		});

		yield return StartCoroutine(ServerConnection.PostRequest());
	}

	/// <summary>
	/// 戻るボタンを押した時の動作をします
	/// </summary>
	private void OnReturnButton()
	{
		// buttonLock is set while CreateRoom waits for the server, so the return button does
		// nothing during that request.
		if (buttonLock) return;
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Mission);
	}

	/// <summary>
	/// 募集掛けるをタップした時の動作をします
	/// </summary>
	private void OnRecruitButton()
	{
		// A join already in progress blocks recruiting. The recruiter's GO button is enabled,
		// because a recruiter leads the room.
		if (requestType == join) return;
		requestType = recruit;
		GoButton.controlIsEnabled = true;
		StartCoroutine(RecruitInternal());
	}

	private IEnumerator RecruitInternal()
	{
		// The success callback is empty and failure sets requestType back to none; the check after
		// the yield therefore creates a room only when a position was obtained.
		yield return StartCoroutine(GetLocationUtility.GetPosition(
			delegate()
			{
			},
			delegate()
			{
				requestType = none;
			}
		));

		if (requestType != none)
		{
			yield return StartCoroutine(CreateRoom());
		}
	}

	private IEnumerator CreateRoom()
	{
		// Uses the device's last location fix, which GetPosition has just obtained, as the room's
		// coordinates.
		string lat = Input.location.lastData.latitude.ToString();
		string lon = Input.location.lastData.longitude.ToString();

		// The shortcut bar and the return button are disabled only for the duration of the create
		// request.
		HomeMenuObserver.ShortcutDisable();
		buttonLock = true;

		MessageCreatePartyMissionRoomResponse response = null;
		MessageCreatePartyMissionRoomRequest request = new MessageCreatePartyMissionRoomRequest(lat, lon, partySearchType);
		NetworkManager.Controller.AddRequest(
			request,
			delegate(BaseMessage _response)
		{
			response = _response as MessageCreatePartyMissionRoomResponse;
		});

		yield return StartCoroutine(ServerConnection.PostRequest());
		HomeMenuObserver.ShortcutEnable();
		buttonLock = false;

		// On success the room id is stored and the member wait begins. This coroutine stays inside
		// WaitPartyMember until waiting turns false.
		if (response != null && response.Result == ResultCode.SUCCESS)
		{
			roomId = response.RoomId;
			shortcutBar.Dismiss();
			mainPanel.Dismiss();
			memberPanel.BringIn();
			waiting = true;
			buttonLock = false;
			yield return StartCoroutine(WaitPartyMember());
		}
	}

	/// <summary>
	/// 参加するボタンを押した時の動作をします
	/// </summary>
	private void OnJoinButton()
	{
		// Mirrors OnRecruitButton: an active recruit blocks joining, and the GO button is disabled
		// because a joiner does not start the mission.
		if (requestType == recruit) return;
		requestType = join;
		GoButton.controlIsEnabled = false;
		// GetRoomsList runs as the location success callback; a failure sets requestType back to
		// none.
		StartCoroutine(GetLocationUtility.GetPosition(GetRoomsList, delegate() { requestType = none; }));
	}

	/// <summary>
	/// 現在位置を送信し、
	/// その周辺にいるプレイヤーが募集をかけているパーティのリストを取得する
	/// </summary>
	private void GetRoomsList()
	{
		string lat = Input.location.lastData.latitude.ToString();
		string lon = Input.location.lastData.longitude.ToString();

		MessageGetPartyMissionRoomsRequest request = 
			new MessageGetPartyMissionRoomsRequest(lat, lon, partySearchType);
		NetworkManager.Controller.AddRequest(
			request, 
			delegate(BaseMessage _response)
		{
			MessageGetPartyMissionRoomsResponse response = 
				_response as MessageGetPartyMissionRoomsResponse;

			if (response.Result == ResultCode.SUCCESS)
			{
				// The pools are refilled before the list is rebuilt, so each search reuses the
				// same five room items and icons.
				ResetStack();
				roomList.ClearList(false);

				// With no rooms found, the flow resets to none and a dialog reports the failed
				// search; the main panel stays shown.
				if (response.Rooms.Count > 0)
				{
					foreach (MessagePartyRoomInfo room in response.Rooms)
					{
						GameObject icon = roomMonsterIcons.Pop();
						GameObject item = roomListItems.Pop();
						icon.SetActive(true);
						item.SetActive(true);

						RoomListItem listItem = item.GetComponentInChildren<RoomListItem>();
						listItem.Setup(room.LeaderInfo, icon, room.RoomId);
						roomList.AddItem(item);
					}
					mainPanel.Dismiss();
					roomPanel.BringIn();
				}
				else
				{
					requestType = none;
					ModalDialog.ResponseParameter p = new ModalDialog.ResponseParameter(
						StaticMessage.GetMessage("$_PARTYMISSION_SEARCH_FAILED"));
					ModalDialog.Small.Open(p);
				}
			}
		});

		// The post is not awaited here; the callback above runs when the response arrives.
		NetworkManager.Controller.PostRequest();
	}

	/// <summary>
	/// プレイヤーが募集したパーティでメンバーになることを通知する
	/// </summary>
	/// <param name="roomId">募集をかけているパーティのルームＩＤ</param>
	public void ChangeRoomToMember(int roomId)
	{
		// Entry point for joining a listed room by its id; the work runs in a coroutine because it
		// waits for the server.
		StartCoroutine(ChangeRoomToMemberInternal(roomId));
	}

	private IEnumerator ChangeRoomToMemberInternal(int roomId)
	{
		MessageSetPartyMissionRoomResponse response = null;
		MessageSetPartyMissionRoomRequest request = 
			new MessageSetPartyMissionRoomRequest(roomId, 1); // 1:メンバーになる
		NetworkManager.Controller.AddRequest(
			request, 
			delegate(BaseMessage _response)
		{
			response = _response as MessageSetPartyMissionRoomResponse;
		});
		
		yield return StartCoroutine(ServerConnection.PostRequest());

		if (response != null && response.Result == ResultCode.SUCCESS)
		{
			// this.roomId is the id later used to cancel, start or leave the room.
			this.roomId = roomId;
			ResetStack();
			roomPanel.Dismiss();
			shortcutBar.Dismiss();
			memberPanel.BringIn();
			waiting = true;
			yield return StartCoroutine(WaitPartyMember());
		}
	}

	private void OnReturnRoomButton()
	{
		// Going back from the room list ends the join flow, so either button can be used again.
		requestType = none;
		roomPanel.Dismiss();
		mainPanel.BringIn();
	}

	/// <summary>
	/// パーティメンバー待機状態を開始する
	/// </summary>
	/// <returns>IEnumerator</returns>
	private IEnumerator WaitPartyMember()
	{
		// Polls the room until waiting turns false: once right away, then whenever more than five
		// seconds of frame time have built up.
		connectingError = false;
		float waitSecond = 0;

		yield return StartCoroutine(UpdateMember());
		while (waiting)
		{
			// Polling pauses while the member panel is moving.
			while (memberPanel.IsTransitioning) { yield return null; }
			// A request retry counts as a lost connection: the dialog is closed, connectingError
			// is set and the menu is reset to idle.
			if (ServerConnection.IsRetrying)
			{
				ModalDialog.Small.Close();
				connectingError = true;
				InitPartyMission();
				yield break;
			}

			// waitSecond grows by Time.deltaTime each frame; at 60 fps the check runs about every
			// 300 frames, and the time spent in UpdateMember is not counted.
			if (waitSecond > 5) // 5秒に1回チェック
			{
				yield return StartCoroutine(UpdateMember());
				waitSecond = 0;
			}
			waitSecond += Time.deltaTime;
			yield return null;
		}
	}

	/// <summary>
	/// パーティメンバーが確定したか、参加を待っている間か一定時間ごとに呼び出される
	/// </summary>
	/// <returns>IEnumerator</returns>
	private IEnumerator UpdateMember()
	{
		// サーバーから最新情報をとってくる
		MessageGetPartyMissionRoomDetailResponse response = null;
		// The second delegate is the error callback; it marks the connection as failed and resets
		// the menu, and the caller's loop then stops through connectingError.
		NetworkManager.Controller.AddRequest(
			new MessageGetPartyMissionRoomDetailRequest(),
			delegate(BaseMessage _response)
		{
			response = _response as MessageGetPartyMissionRoomDetailResponse;
		},
			delegate(BaseMessage _response)
		{
			connectingError = true;
			InitPartyMission();
			ModalDialog.Small.Close();
		});
		yield return StartCoroutine(ServerConnection.PostRequest());


		// 取得エラー
		if (response == null || connectingError) yield break;

		// After a failed request or an error callback, nothing further happens. Status 1 refreshes
		// the member list and 2 starts the mission; any other status is ignored.
		if (response.Result == ResultCode.SUCCESS)
		{
			if (response.Status == 1)
			{
				// メンバー招集中
				SetupMembers(response);
			}
			else if (response.Status == 2)
			{
				// 誰かが開始した
				MonsterDetailDialog.Instance.Close();	
				MissionStart();
			}
		}
	}

	/// <summary>
	/// パーティメンバーのリストを引数の内容に更新する
	/// </summary>
	/// <param name="response">response</param>
	private void SetupMembers(MessageGetPartyMissionRoomDetailResponse response)
	{
		// The role is worked out from the server's leader id on every poll. That role sets whether
		// GO is enabled and which panel a cancel returns to.
		playerNum = response.Members.Count + 1;
		leaderId = response.LeaderGameId;
		bool isLeader = leaderId == Observer.UserProfile.userIdentifier ? true : false;
		GoButton.controlIsEnabled = isLeader;
		requestType = isLeader ? recruit : join;

		// Target y values come from the WaitBG slots' world positions, one per member slot.
		float[] defaultArea = new float[memberMAX];
		for (int i = 0; i < memberMAX; i++)
		{
			defaultArea[i] = WaitBG[i].position.y;
		}

		// ResetStack is called before popping, so exactly memberMAX items are available: filled
		// slots take some and the loop below takes the rest.
		ResetStack();
		int num = 0;
		foreach (MessageHelperInfo member in response.Members)
		{
			GameObject item = memberListItems.Pop();
			item.SetActive(true);
			item.transform.parent = memberItemParent;

			FriendListItem listItem = item.GetComponentInChildren<FriendListItem>();
			listItem.Setup(member);

			// Only a slot whose identifier changed slides in from defaultX. For example,
			// identifiers [A,0,0] with members [A,B] leaves slot 0 alone and animates B into slot
			// 1.
			if (identifiers[num] != member.HelperIdentifier)
			{
				item.transform.localPosition = new Vector3(defaultX, 0, -2);
				StartCoroutine(MemberDirection(item, defaultArea[num]));
			}

			identifiers[num] = member.HelperIdentifier;

			num++;
			if (num >= memberMAX) break;
		}

		// Unused slots are hidden and set to 0, so a member who later fills that slot will slide
		// in.
		for (int i = num; i < identifiers.Length; i++)
		{
			GameObject item = memberListItems.Pop();
			item.SetActive(false);

			identifiers[i] = 0;
		}
	}

	/// <summary>
	/// パーティメンバーが追加された時の動きをコントロールする
	/// </summary>
	/// <param name="item">item</param>
	/// <param name="posY">posY</param>
	/// <returns>IEnumerator</returns>
	private IEnumerator MemberDirection(GameObject item, float posY)
	{
		// Eases the item toward x 0. Each frame posX drops by the item's current local x times 1 -
		// e^(-6·dt); at dt 1/60 that factor is about 0.095, so the first step from 800 is about
		// 76.
		float posX = defaultX;
		bool exit = false;

		while (memberPanel.IsTransitioning) { yield return null; }

		do
		{
			posX -= item.transform.localPosition.x * (1 - Mathf.Exp(-6 * Time.deltaTime));
			item.transform.position = new Vector3(posX, posY, -2);

			// Below 0.3 the item is snapped to exactly 0 and the slide ends.
			if (posX < 0.3f) // ピッタリにならないのでそのようにしました
			{
				item.transform.position = new Vector3(0, posY, -2);
				exit = true;
			}
			// If the main panel has moved more than 320 to either side, the slide stops and all
			// member items are hidden.
			if (panel.transform.position.x < -320 || panel.transform.position.x > 320)
			{
				exit = true;
				DisplayOffMember();
			}
			yield return null;
		}
		while (!exit);
	}

	/// <summary>
	/// 待機を中断する時の動作をします
	/// </summary>
	private void OnReturnMemberButton()
	{
		// Confirming runs OnReturnMemberCallback; the cancel delegate sets waiting to true so
		// polling continues.
		ModalDialog.ResponseParameter p = new ModalDialog.ResponseParameter(
			StaticMessage.GetMessage("$_PARTYMISSION_CANCEL_CONFIRM"),
			new ModalDialog.ResponseCallback(OnReturnMemberCallback),
			delegate() { waiting = true; }
		);
		ModalDialog.Small.Open(p);
	}

	/// <summary>
	/// 中止することを通知する
	/// </summary>
	private void OnReturnMemberCallback()
	{
		// Setting waiting to false ends the polling loop. After a connection error the menu has
		// already been reset, so no cancel request is sent.
		waiting = false;
		if (connectingError) return;

		MessageSetPartyMissionRoomRequest request = 
			new MessageSetPartyMissionRoomRequest(roomId, 2); // 2:中止
		NetworkManager.Controller.AddRequest(
			request, 
			delegate(BaseMessage _response)
		{
			MessageSetPartyMissionRoomResponse response = 
				_response as MessageSetPartyMissionRoomResponse;

			if (response.Result == ResultCode.SUCCESS)
			{
				// A new identifiers array makes every member slide in again the next time a room
				// is entered.
				identifiers = new long[memberMAX];

				DisplayOffMember();
				mapPanel.Dismiss();
				memberPanel.Dismiss();
				
				shortcutBar.BringIn();
				// A recruiter goes back to the main list and ends the flow; a joiner goes back to
				// the room list with requestType still join.
				if (requestType == recruit)
				{
					bonusList.ScrollListTo(0.0f);
					mainPanel.BringIn();
					requestType = none;
				}
				else if (requestType == join)
				{
					roomPanel.BringIn();
				}
			}
			else
			{
				InitPartyMission();
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	/// <summary>
	/// GOボタンを押した時の動作をします
	/// </summary>
	private void OnGoButton()
	{
		StartCoroutine(GoButtonInternal());
	}

	/// <summary>
	/// Waits frame by frame until the confirmation dialog closes. Yes stops the member polling, and
	/// No or cancel keeps it running.
	/// </summary>
	private IEnumerator GoButtonInternal()
	{
		bool yesSelected = false;
		bool isBusy = true;
		ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(
			string.Format(StaticMessage.GetMessage("$_PARTYMISSION_START_DIALOG"), playerNum),
			delegate() 
			{
				isBusy = false;
				if (connectingError) return;
				yesSelected = true;
				waiting = false;
			},
			delegate() 
			{ 
				isBusy = false;
				yesSelected = false;
				waiting = true;
			}
		);
		ModalDialog.Small.Open(param);

		do
		{
			yield return null;
		}
		while (isBusy);

		// A connection error while the dialog was open, or a No answer, ends here without sending
		// anything.
		if (connectingError) yield break;
		if (!yesSelected) yield break;

		// パーティミッション開始をサーバに通知
		MessageSetPartyMissionRoomResponse response = null;
		// The start request goes to the stored room id. A null response does nothing, success
		// starts the mission and any other result resets the menu.
		MessageSetPartyMissionRoomRequest request = 
			new MessageSetPartyMissionRoomRequest(roomId, 3);
		NetworkManager.Controller.AddRequest(
			request, 
			delegate(BaseMessage _response)
		{
			response = _response as MessageSetPartyMissionRoomResponse;
		});

		yield return StartCoroutine(ServerConnection.PostRequest());

		if (response != null)
		{
			if (response.Result == ResultCode.SUCCESS)
			{
				MissionStart();
			}
			else
			{
				InitPartyMission();
			}
		}
	}

	/// <summary>
	/// Used both by the leader after GO and by members who see status 2. downStair makes SetupTiles
	/// show the floor cut-in, and IsPlayPartyMission later makes SetupBonus and WaitForSetup go to
	/// the map.
	/// </summary>
	private void MissionStart()
	{
		downStair = true;
		MessageCacheData.OpenTileNo = 0;
		waiting = false;
		DisplayOffMember();
		mainPanel.Dismiss();
		roomPanel.Dismiss();
		memberPanel.Dismiss();
		GetMapInfo();
		shortcutBar.BringIn();
		mapPanel.BringIn();
		SetHeaderActive(true);
		MessageCacheData.IsPlayPartyMission = true;
	}

	/// <summary>
	/// Starts the combined panel and helpers request for the tile in MessageCacheData.TileInfo.
	/// </summary>
	public void GetHelper()
	{
		StartCoroutine(GetHelperInside());
	}

	/// <summary>
	/// connectCount counts finished parts. The panel callback adds one, and the helpers part adds
	/// one from its callback or at once when the cache has not expired; the coroutine waits until
	/// the count reaches 2.
	/// </summary>
	private IEnumerator GetHelperInside()
	{
		int connectCount = 0;
		NetworkManager.Controller.AddRequest(
			new MessageGetPartyMissionPanelRequest(MessageCacheData.TileInfo.No),
			delegate(BaseMessage _response)
		{
			MessageGetPartyMissionPanelResponse response = _response as MessageGetPartyMissionPanelResponse;
			if (response.Result == ResultCode.SUCCESS)
			{
				// Status 2 and status 1 show a dialog that refreshes the map when closed; only
				// status 0 goes on to the helper list below.
				MessageCacheData.PartyMissionPanel = response;

				// レスポンスに0以外のステータスがくる場合（売切れ、挑戦中）はポップアップを表示
				if (response.Status == 2)
				{
					ModalDialog.Small.Open(
						new ModalDialog.ResponseParameter(
						StaticMessage.GetMessage("$_PARTYMISSION_CLEARED"),
						delegate() { UpdateMapInfo(); }
					));
				}
				else if (response.Status == 1)
				{
					ModalDialog.Small.Open(
						new ModalDialog.ResponseParameter(
						string.Format(StaticMessage.GetMessage("$_PARTYMISSION_CHALLENGED"), response.Name),
						delegate() { UpdateMapInfo(); }
					));
				}
			}
			else if (response.Result == ConstResultCode.PARTY_MISSION_ROOM_GAME_EXPIRED) // time up
			{
				// An expired game ends the mission, and clearing the cached panel keeps the helper
				// list from opening.
				FinishPartyMission();
				MessageCacheData.PartyMissionPanel = null;
			}
			else
			{
				MessageCacheData.PartyMissionPanel = null;
			}
			connectCount++;
		});
		if (MessageCacheData.Expired(MessageCacheData.Key.Helpers))
		{
			NetworkManager.Controller.AddRequest(
				new MessageGetHelpersRequest(),
				delegate(BaseMessage _response)
			{
				MessageGetHelpersResponse response = _response as MessageGetHelpersResponse;
				if (response.Result == ResultCode.SUCCESS)
				{
					MessageCacheData.Add(MessageCacheData.Key.Helpers, response);
				}
				connectCount++;
			});
		}
		else { connectCount++; }

		NetworkManager.Controller.PostRequest();
		do { yield return null; } while (connectCount < 2);

		if (MessageCacheData.PartyMissionPanel != null && MessageCacheData.PartyMissionPanel.Status == 0)
		{
			SetupHelper(MessageCacheData.Get<MessageGetHelpersResponse>(MessageCacheData.Key.Helpers));
		}
	}

	/// <summary>
	/// Builds the helper list from the pool of helperListMAX items and icons, then swaps the map
	/// panel for the helper panel.
	/// </summary>
	private void SetupHelper(MessageGetHelpersResponse response)
	{
		ResetStack();
		helperList.ClearList(false);

		foreach (MessageHelperInfo helper in response.Helpers)
		{
			GameObject item = helperListItems.Pop();
			GameObject icon = helperMonsterIcons.Pop();
			item.SetActive(true);
			icon.SetActive(true);

			FriendListItem helperItem = item.GetComponentInChildren<FriendListItem>();
			helperItem.Setup(helper);
			helperList.AddItem(item);
		}
		mapPanel.Dismiss();
		helperPanel.BringIn();
	}

	/// <summary>
	/// Returns from the helper list to the map and restarts the header's time display.
	/// </summary>
	public void OnReturnMapButton()
	{
		SetHeaderActive(true);
		helperPanel.Dismiss();
		mapPanel.BringIn();
	}

	/// <summary>
	/// マップの状態を取得する
	/// </summary>
	public void GetMapInfo()
	{
		// Tile input stays blocked until SetupTiles has placed every tile. The first map response
		// is laid out directly, and each later one first plays the Expand zoom.
		MissionUtils.SetSelectedMissionParam(ParamBank.Key.SelectPartyMission, true);
		PartyMissionMapTile.inputBlock = true;
		// マップタイルを設置したい
		NetworkManager.Controller.AddRequest(
			new MessageGetPartyMissionMapRequest(),
			delegate(BaseMessage _response)
		{
			MessageGetPartyMissionMapResponse response = _response as MessageGetPartyMissionMapResponse;
			if (response.Result == ResultCode.SUCCESS)
			{
				if (firstfloor)
				{
					StartCoroutine(SetupTiles(response));
					firstfloor = false;
				}
				else
				{
					StartCoroutine(Expand(response));
				}

				// With a positive ClearNum the notice shows that count; otherwise it shows the
				// plain notice.
				if (response.ClearNum > 0)
				{
					NoticeText.Text = string.Format(StaticMessage.GetMessage("$_PARTYMISSION_NOTICE_CLEARED"), response.ClearNum);
				}
				else
				{
					NoticeText.Text = StaticMessage.GetMessage("$_PARTYMISSION_NOTICE");
				}
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	/// <summary>
	/// マップの状態を取得する
	/// </summary>
	public void UpdateMapInfo()
	{
		// Refreshes tile contents in place, with no layout, zoom or input block, for at most
		// tileMAX tiles.
		MissionUtils.SetSelectedMissionParam(ParamBank.Key.SelectPartyMission, true);
		// マップタイルを設置したい
		NetworkManager.Controller.AddRequest(
			new MessageGetPartyMissionMapRequest(),
			delegate(BaseMessage _response)
		{
			MessageGetPartyMissionMapResponse response = _response as MessageGetPartyMissionMapResponse;
			if (response.Result == ResultCode.SUCCESS)
			{
				int i = 0;
				foreach (MessagePartyMapInfo tile in response.Tile)
				{
					if (i >= tileMAX) break;
					PartyMissionMapTile mapTile = mapTiles[i].GetComponent<PartyMissionMapTile>();
					mapTile.UpdateTile(tile);
					i++;
				}
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	/// <summary>
	/// フロア下降演出
	/// </summary>
	private IEnumerator DispFloorNumber(int floor)
	{
		// Floor cut-in. The x scale grows at 5 per second, so it is full after 0.2 s; the number
		// shows once full and stays until SetupTiles sets mapTileSetupEnded, then the cut-in
		// shrinks at the same rate.
		floorCutIn.SetActive(true);
		SpriteText floorNum = floorLetter.GetComponentInChildren<SpriteText>();
		SimSprite basement = floorLetter.GetComponentInChildren<SimSprite>();
		floorNum.Text = floor.ToString();
		//中央に配置.
		float leftAdge = basement.TopLeft.x;
		// Centers the label from its left and right edges; for example, a left edge of -40 and a
		// right edge of 60 give a center of -10.
		float rightAdge = floorNum.BottomRight.x;
		float center = -(leftAdge + rightAdge) / 2;
		floorLetter.transform.localPosition = new Vector3(center, 0f, -0.5f);
		floorLetter.transform.localScale = Vector3.zero;
		Vector3 floorLetterScale = new Vector3(0f, 1f, 1f);
		float scale = 0f;
		// The flag is cleared here, and SetupTiles sets it after its last tile; SetupTiles starts
		// this coroutine before its first yield, so the clear always comes first.
		mapTileSetupEnded = false;
		while (!mapTileSetupEnded)
		{
			if(scale < 1f)
			{
				scale += Time.deltaTime * 5;
			}
			else
			{
				floorLetter.transform.localScale = Vector3.one;
				scale = 1f;
			}
			floorLetterScale.x = scale;
			floorCutIn.transform.localScale = floorLetterScale;
			yield return null;
		}
		floorLetter.transform.localScale = Vector3.zero;
		while(scale > 0f)
		{
			scale -= Time.deltaTime * 5;
			floorLetterScale.x = scale;
			floorCutIn.transform.localScale = floorLetterScale;
			yield return null;
		}
		floorCutIn.SetActive(false);
	}

	/// <summary>
	/// Zooms toward the last pressed tile while the old tiles fade. The loop runs until tileScale
	/// and posScale reach 3 (1 s each), backScale reaches 1 (about 1.33 s from 0.8) and alfa
	/// reaches 0 (about 1.67 s), so alfa sets the length.
	/// </summary>
	private IEnumerator Expand(MessageGetPartyMissionMapResponse response)
	{
		float posScale = 0;
		float tileScale = 1;
		float bgScale = 1;
		float alfa = 1;
		float backScale = 0.8f;
		Vector3 destination = PartyMissionMapTile.currentButtonPos;

		foreach (GameObject tile in mapTiles)
		{
			PartyMissionMapTile obj = tile.GetComponent<PartyMissionMapTile>();
			StartCoroutine(obj.FadeOut());
		}

		while (tileScale < 3 || alfa > 0 || posScale < 3 || backScale < 1)
		{
			backBG.SetColor(new Color(1,1,1, backScale));
			backBG.transform.localScale = new Vector3(backScale, backScale, backScale);
			backScale += Time.deltaTime * 0.15f;
			if (backScale > 1) backScale = 1;

			float x = -destination.x * posScale;
			float y = -destination.y * posScale;
			mapTilesParent.transform.localPosition = new Vector3(x, y, 0);
			posScale += Time.deltaTime * 3;
			mapTilesParent.transform.localScale = new Vector3 (tileScale, tileScale, tileScale);
			partyMissionBG.transform.localScale = new Vector3 (bgScale, bgScale, bgScale);
			tileScale += Time.deltaTime * 2;
			bgScale += Time.deltaTime * 1;
			partyMissionBG.SetColor(new Color(1f, 1f, 1f, alfa));
			alfa -= Time.deltaTime * 0.6f;

			yield return null;
		}

		// After the zoom every transform and color is set back to rest, the old tiles are parked
		// and the new floor is laid out.
		mapTilesParent.transform.localScale = Vector3.one;
		mapTilesParent.transform.localPosition = Vector3.zero;
		partyMissionBG.SetColor(new Color(1f, 1f, 1f, 1f));
		partyMissionBG.transform.localScale = Vector3.one;
		backBG.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		DisplayOffPanel();
		StartCoroutine(SetupTiles(response));
	}

	/// <summary>
	/// Records the floor number, starts the cut-in once when downStair is set, and places tiles 0.1
	/// s apart. The header takes its name from the cached event, which WaitForSetup fills in.
	/// </summary>
	private IEnumerator SetupTiles(MessageGetPartyMissionMapResponse response)
	{
		MessageCacheData.PartyMissionCurrentFloor = response.FloorNo;
		if (downStair)
		{
			StartCoroutine(DispFloorNumber(response.FloorNo));
			downStair = false;
		}
        header.Setup(MessageCacheData.PartyMissionEvent.EventName, response.TimeLimit, response.FloorNo);
		int i = 0;
		foreach (MessagePartyMapInfo tile in response.Tile)
		{
			if (i >= tileMAX) break;
			mapTiles[i].transform.localPosition = Vector3.zero;

			PartyMissionMapTile mapTile = mapTiles[i].GetComponent<PartyMissionMapTile>();
			StartCoroutine(mapTile.Setup(tile));

			i++;
			yield return new WaitForSeconds(0.1f);
		}
		// Signals the cut-in to close and lets the tiles accept input again.
		mapTileSetupEnded = true;
		partyMissionBG.transform.localScale = Vector3.one;
		PartyMissionMapTile.inputBlock = false;
	}

	/// <summary>
	/// 残り時間の更新をする
	/// </summary>
	public void UpdateRestTime()
	{
		// A positive TimeLimit updates the header clock; zero or less, or an expired result, ends
		// the mission.
		ModalDialog.Small.Close();
		NetworkManager.Controller.AddRequest(
			new MessageGetPartyMissionMapRequest(),
			delegate(BaseMessage _response)
		{
			MessageGetPartyMissionMapResponse response = _response as MessageGetPartyMissionMapResponse;
			if (response.Result == ResultCode.SUCCESS)
			{
				if (response.TimeLimit > 0)
				{
					header.UpdateTime(response.TimeLimit);
				}
				else
				{
					FinishPartyMission();
				}
			}
			else if (response.Result == ConstResultCode.PARTY_MISSION_ROOM_GAME_EXPIRED) // time up
			{
				FinishPartyMission();
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	/// <summary>
	/// Claims the bonus and picks a message. Still below the cap gives the normal text; crossing
	/// the cap now, for example 40 to 55 with a cap of 50, gives the max text; already at the cap
	/// gives a text without points.
	/// </summary>
	public void FinishPartyMission()
	{
		NetworkManager.Controller.AddRequest(
			new MessageReceivePartyMissionBonusRequest(),
			delegate(BaseMessage _response)
		{
			MessageReceivePartyMissionBonusResponse response = _response as MessageReceivePartyMissionBonusResponse;
			if (response.Result == ResultCode.SUCCESS)
			{
				int oldPoint = floorPoint;
				int newPoint = response.GetFloorPoint;
				floorPoint = response.NowFloorPoint;
				// The new total comes from this response, so the next GetFloorPoint only reloads
				// the bonus list.
				floorPointReceived = true;

				MonsterDetailDialog.Instance.Close();
				partySearchType = response.SearchType;

				int rooms = response.ClearNum;
				string mes = "";
				if (floorPoint < maxFloorPoint)
				{
					mes = string.Format(
						StaticMessage.GetMessage("$_PARTYMISSION_TIMEUP"),
						CommonUtils.FormatPrice(rooms, "room"),
						header.floorNum.Text,
						newPoint);
				}
				else if (oldPoint < maxFloorPoint)
				{
					mes = string.Format(
						StaticMessage.GetMessage("$_PARTYMISSION_TIMEUP_MAX"),
						CommonUtils.FormatPrice(rooms, "room"),
						header.floorNum.Text,
						newPoint);
				}
				else
				{
					mes = string.Format(
						StaticMessage.GetMessage("$_PARTYMISSION_TIMEUP_MAX_YET"),
						CommonUtils.FormatPrice(rooms, "room"),
						header.floorNum.Text);
				}

				ModalDialog.Small.Close();
				ModalDialog.ResponseParameter p = new ModalDialog.ResponseParameter(
					mes,
					delegate() { OpenBonusDialog(response); });
				ModalDialog.Small.Open(p);
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	/// <summary>
	/// Opens one dialog per bonus entry for its first item and one for its first monster;
	/// InitPartyMission then runs at once, without waiting for those dialogs.
	/// </summary>
	private void OpenBonusDialog(MessageReceivePartyMissionBonusResponse response)
	{
		foreach (MessageReceiveBonusInfo bonus in response.GetTotalBonuses)
		{
			// 2フロア同時に上がればアイテム2個以上出る可能性がある・・
			if (bonus.GetItems.Count > 0)
			{
				// Only GetItems[0] is shown even when the list holds more.
				ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(
					string.Format(
						StaticMessage.GetMessage("$_PARTYMISSION_GET_BONUS"),
						bonus.Num,
						CommonUtils.FormatPrice(bonus.GetItems[0].Num, bonus.GetItems[0].ResType)
					)
				);
				ModalDialog.Small.Open(param);
			}
			if (bonus.GetMonsters.Count > 0)
			{
				DataMonsterRow monster = DataTableUtility.GetMonsterData(bonus.GetMonsters[0].MonsterId);

				ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(
					string.Format(
						StaticMessage.GetMessage("$_PARTYMISSION_GET_BONUS"),
						bonus.Num,
						MonsterViewName.Name( monster )
					)
				);
				ModalDialog.Small.Open(param);
			}
		}

		InitPartyMission();
	}

	/// <summary>
	/// 左下のリーブボタンを押した時の動作をします
	/// </summary>
	public void OnLeaveButtonCallback()
	{
		// Sends the same value 2 as the cancel call for the current room. Success shows a dialog
		// whose callback resets the menu, expiry resets it at once, and any other result changes
		// nothing.
		SetHeaderActive(false);
		MessageSetPartyMissionRoomRequest request = new MessageSetPartyMissionRoomRequest(roomId, 2);
		NetworkManager.Controller.AddRequest(
			request,
			delegate(BaseMessage _response)
		{
			MessageSetPartyMissionRoomResponse response = _response as MessageSetPartyMissionRoomResponse;
			if (response.Result == ResultCode.SUCCESS)
			{
				partySearchType = response.SearchType;
				ModalDialog.ResponseParameter p = new ModalDialog.ResponseParameter(
					StaticMessage.GetMessage("$_PARTYMISSION_LEFT"),
					new ModalDialog.ResponseCallback(InitPartyMission));
				ModalDialog.Small.Open(p);
			}
			else if (response.Result == ConstResultCode.PARTY_MISSION_ROOM_GAME_EXPIRED) // time up
			{
				InitPartyMission();
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	#endregion
}
