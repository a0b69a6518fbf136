/*
 * Runs the home screen startup and loads extra menus on demand. Awake fills the base class lists.
 * The base state machine then loads each scene in sceneName additively, moves the objects named in
 * sceneRootName under "GUI" and calls CallbackAfterSetupGUI. That override starts a coroutine that
 * wires menu input and sends two batches of server requests, whose callbacks cache responses in
 * MessageCacheData and set the login bonus and ticker flags. It then opens the initial menu. The
 * first batch's status callback sets the flags that the second batch and later steps read, so the
 * batches must run in that order. LoadSceneAndSetup loads a menu's scenes later, wraps the work in
 * the static IsBusy flag and attaches that menu's input.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// ホーム画面 制御クラス
/// </summary>
public class HomeMenu : HomeMenuBase
{
	/// <summary>
	/// ホーム画面 UI制御クラスの参照
	/// </summary>
	public HomeMenuController homeMenuController;

	/// <summary>
	/// ログインボーナスが有効かどうか
	/// </summary>
	private bool hasLoginBonus = false;

	/// <summary>
	/// ティッカー通知が有効かどうか
	/// </summary>
	private bool hasTicker = false;

	/// <summary>
	/// ガシャティッカー通知が有効かどうか
	/// </summary>
	private bool hasGachaTicker = false;

	/// <summary>
	/// Unity runs Awake before the base class Start, so both lists are filled before the
	/// SceneLoading state indexes sceneName.
	/// </summary>
	private void Awake()
	{
		// シーンの読み込み/GUI作成 ステップで、GUI毎に読み込むシーンを指定
		string[] paramCommon = new string[]
		{ 
			"InformationMenu",
			"MissionMenuAll",
			"MonsterMenuAll",
			"SummonMenu",
		};
		
		// GUIに対応したGameObjectの取得元となるシーンのGameObjectを指定
		string[] param = new string[]
		{ 
			//共通
			"InformationMenu",
			"MissionMenu",
			"MissionSelectMenu",
			"MissionFriendMenu",
			"MissionTeamSelectMenu",
			"MissionRaidMenu",
			"MonsterMenu",
			"MonsterTeamMenu",
			"MonsterSelloutMenu",
			"MonsterSynthesisMenu",
			"MonsterEvolveMenu",
			"MonsterBookMenu",
			"MonsterPvpMenu",
			"LessonMenu",
			"FriendGreetingShortcutMenu",
			"PresentBoxMenu",
			"SummonMenu",
			"SummonableList",
		};
		
		// 配列内容を追加
		this.sceneName.AddRange(paramCommon);
		// The four sceneName entries are loaded one per state entry in this order. SetupGUI finds
		// each of the eighteen sceneRootName objects with GameObject.Find and uses the result
		// directly, so every name must exist in a scene loaded by then.
		this.sceneRootName.AddRange(param);
	}
	
	/// <summary>
	/// シーンとGUIのセットアップ完了通知
	/// </summary>
	public override void CallbackAfterSetupGUI()
	{
		// 以降の処理を行う
		StartCoroutine(CallbackAfterSetupGUIInternal());
	}
	
	/// <summary>
	/// シーンとGUIのセットアップ完了通知 処理部分
	/// </summary>
	private System.Collections.IEnumerator CallbackAfterSetupGUIInternal()
	{
		// UniRate の設定
		UniRateObserver.Instance.Setup();

		// 入力受付の設定を行う
		if (this.homeMenuController != null)
		{
			// Without an assigned controller, no menu buttons or panels get input delegates.
			this.SetupInput(this.homeMenuController);
		}

		// アクティブなレベルを要求
		SceneLoader.Instance.RequestActiveLevel();

		// メッセージキャッシュをクリアしておく
		MessageCacheData.Clear();
		// The flags are cleared before the first batch, and only the status callback in that batch
		// can set them again.
		this.hasLoginBonus = false;
		this.hasTicker = false;
		this.hasGachaTicker = false;

		// 先にメッセージを送っておきたいデータだけ追加
		this.AddMessageRequest1st();
		
		// 全部返ってくるまで待つ
		yield return StartCoroutine(ServerConnection.PostRequest());

		// If RequestAccepted became true while the first batch was in flight, the coroutine ends
		// here, so the second batch and the initial menu are never requested.
		if (SceneLoader.Instance.RequestAccepted == true)
		{
			yield break;
		}
		
		// あとでも大丈夫なので送信しておく
		this.AddMessageRequest2nd();
		
		// 全部返ってくるまで待つ
		yield return StartCoroutine(ServerConnection.PostRequest());

		// ログインボーナスが有効な場合は初期メニューをHOMEにする
		if (SceneLoader.Instance.RequestAccepted == true)
		{
			// The same check after the second batch stops before the login bonus handling, BGM and
			// initial menu.
			yield break;
		}

		// hasLoginBonus comes from the status response in the first batch. When set, it replaces
		// whatever initial menu was requested with Home.
		if (this.hasLoginBonus == true)
		{
			SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.Home;
		}

		GameObjectUtility.CreateWithComponent<AssetCacheManager>(this.gameObject);

		// BGM 再生
		SoundUtility.PlayBgm(10);

		// IAB トランザクションのチェック
		NativeObserver.Instance.CheckCurrentTransaction();

		// 通信のビジー待ち
		do
		{
			// The do/while yields at least one frame even when ServerConnection is already idle,
			// then keeps yielding while it is busy.
			yield return null;
		}
		while (ServerConnection.IsBusy == true);

		// GUIの表示対象addressに依存して"MissionSelect"で開始した事を判断できないため
		// GUIの表示後（直前）に変換処理を行う
		if (SceneLoader.Instance.RequestInitialMenu == HomeMenuController.MenuType.MissionSelect)
		{
			// A request to start at MissionSelect is rewritten. For example, MissionSelect becomes
			// Mission, and a SelectMissionDirectly entry is put in ParamBank for the mission menu
			// to read.
			SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.Mission;
			ParamBank.Put(ParamBank.Key.SelectMissionDirectly, new System.Object());
		}

		// 初期メニュー表示
		HomeMenuObserver.RequestMenu(SceneLoader.Instance.RequestInitialMenu);
		// After the menu is requested, the initial menu goes back to Home, so a later run starts
		// at Home unless something sets it again.
		SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.Home;

		// ログインボーナスが有効な場合は PlayHaven レポートを飛ばさない
		if (this.hasLoginBonus == false)
		{
			// PlayHaven トラッキング
			PlayHavenObserver.Instance.ContentRequest("main_menu");
		}
		
		yield break;
	}

	/// <summary>
	/// 画面切り替え前に送信したいメッセージを追加
	/// </summary>
	private void AddMessageRequest1st()
	{
		// プレイヤーステータス全体の取得要求
		PlayerUpdater.AddRequestAllStatus();

		// レッスンリスト
		NetworkManager.Controller.AddRequest(new MessageGetLessonListRequest(),
		(BaseMessage _response) => { 
			var response = _response as MessageGetLessonListResponse;
			// Only successful responses are cached. On failure the Lessons key is simply not
			// added.
			if (response.Result == ResultCode.SUCCESS)
			{
				// データ保持先へ格納
				MessageCacheData.Add(MessageCacheData.Key.Lessons, response);
			}
		});
		
		// ステータス情報の取得
		NetworkManager.Controller.AddRequest(new MessageGetStatusRequest(),
		(BaseMessage _response) => { 
			var response = _response as MessageGetStatusResponse;
			if (response != null && response.Result == ResultCode.SUCCESS)
			{
				// ログインボーナス有効設定
				this.hasLoginBonus = BitUtility.Test(response.Flags, ConstStatusFlag.LOGIN_BONUS);
				// These two fields decide, in AddMessageRequest2nd, whether each ticker message is
				// requested at all.
				this.hasTicker = BitUtility.Test(response.Flags, ConstStatusFlag.TICKER);
				this.hasGachaTicker = BitUtility.Test(response.Flags, ConstStatusFlag.GACHA_TICKER);
				// The ticker bits are cleared in the response before it is cached, so News readers
				// see them off, while LOGIN_BONUS stays as received. For example, Flags with
				// LOGIN_BONUS and TICKER set give hasLoginBonus and hasTicker true, and the cached
				// Flags keep only LOGIN_BONUS.
				response.Flags = BitUtility.Reset(response.Flags, ConstStatusFlag.TICKER);
				response.Flags = BitUtility.Reset(response.Flags, ConstStatusFlag.GACHA_TICKER);

				// データ保持先へ格納
				MessageCacheData.Add(MessageCacheData.Key.News, response);
			}
		});

		// ガイドイメージリスト
		NetworkManager.Controller.AddRequest(new MessageGetGuideImagesRequest(),
		(BaseMessage _response) => { 
			var response = _response as MessageGetGuideImagesResponse;
			// Like the other callbacks, this one ignores a response of another type or a
			// non-SUCCESS result and leaves its key uncached.
			if (response != null && response.Result == ResultCode.SUCCESS)
			{
				// データ保持先へ格納
				MessageCacheData.Add(MessageCacheData.Key.GuideImage, response);
			}
		});

		// ヘルパー情報
		NetworkManager.Controller.AddRequest(new MessageGetHelpersRequest(),
		(BaseMessage _response) => { 
			var response = _response as MessageGetHelpersResponse;
			if (response != null && response.Result == ResultCode.SUCCESS)
			{
				// データ保持先へ格納
				MessageCacheData.Add(MessageCacheData.Key.Helpers, response);
			}
		});

		// ショップリスト
		ShopManager.AddPreloadRequest();

		// 自分のPVP情報
		PlayerPvpInfo.AddPreloadRequest();

		// マジカルガシャ情報
		NetworkManager.Controller.AddRequest(new MessageGetMagicalGachaListRequest(),
		(BaseMessage _response) => { 
			var response = _response as MessageGetMagicalGachaListResponse;
			if (response != null && response.Result == ResultCode.SUCCESS)
			{
				// データ保持先へ格納
				MessageCacheData.Add(MessageCacheData.Key.MagicalGacha, response);
			}
		});
		
		// 大当たりガシャ情報
		NetworkManager.Controller.AddRequest(new MessageGetBoxGachaListRequest(),
		(BaseMessage _response) => {
			var response = _response as MessageGetBoxGachaListResponse;
			if (response != null && response.Result == ResultCode.SUCCESS)
			{
				// データ保持先へ格納
				MessageCacheData.Add(MessageCacheData.Key.BoxGacha, response);
			}
		});

		// モンスター図鑑
		NetworkManager.Controller.AddRequest(new MessageGetMonsterCollectionsRequest(),
		(BaseMessage _response) => {
			var response = _response as MessageGetMonsterCollectionsResponse;
			if (response != null && response.Result == ResultCode.SUCCESS)
			{
				// データ保持先へ格納
				MessageCacheData.Add(MessageCacheData.Key.Book, response);
			}
		});
		
		// 合成強化イベント情報
		NetworkManager.Controller.AddRequest(new MessageGetSynthesisCampaignTimeRequest(),
		(BaseMessage _response) => {
			var response = _response as MessageGetSynthesisCampaignTimeResponse;
			if (response != null && response.Result == ResultCode.SUCCESS)
			{
				// データ保持先へ格納
				MessageCacheData.Add(MessageCacheData.Key.SynthesisEvent, response);
			}
		});

		// 図鑑ポイントランキングイベントモンスター情報
		NetworkManager.Controller.AddRequest(new MessageGetRankingEventMonsterRequest(),
		(BaseMessage _response) => {
			var response = _response as MessageGetRankingEventMonsterResponse;
			if (response != null && response.Result == ResultCode.SUCCESS)
			{
				// データ保持先へ格納
				MessageCacheData.Add(MessageCacheData.Key.EventMonster, response);
			}
		});
	}
	
	/// <summary>
	/// 後から送信するメッセージを追加
	/// </summary>
	private void AddMessageRequest2nd()
	{
		// エリアリスト
		NetworkManager.Controller.AddRequest(new MessageGetAreaListRequest(),
		(BaseMessage _response) => { 
			var response = _response as MessageGetAreaListResponse;
			if (response != null && response.Result == ResultCode.SUCCESS)
			{
				// 受け取ったリストを Priority でソートしておく（降順 大きい方が上）
				System.Collections.Generic.List<MessageAreaInfo> areas = response.Areas;
				// The comparer y - x orders areas by descending Priority. For example, priorities
				// 1, 5, 3 become 5, 3, 1. The sort works in place on response.Areas, so the cached
				// response is already ordered.
				areas.Sort((MessageAreaInfo x, MessageAreaInfo y) => y.Priority - x.Priority);

				// 各エリアのクエストを Priority 順で並び変える（昇順 小さい方が上）
				foreach (MessageAreaInfo area in areas)
				{
					// Missions inside each area use x - y, the ascending order. For example, 4, 2
					// becomes 2, 4.
					area.Missions.Sort((MessageMissionInfo x, MessageMissionInfo y) => x.Priority - y.Priority);
				}

				// データ保持先へ格納
				MessageCacheData.Add(MessageCacheData.Key.Mission, response);
			}
		});

		// ティッカーメッセージ（ホーム画面）
		if (this.hasTicker == true)
		{
			// The request is queued only when the TICKER bit was seen in the first batch, which is
			// why this method runs after that batch has finished.
			NetworkManager.Controller.AddRequest(new MessageGetTickerMessageRequest(ConstTicker.TYPE_HOME),
			(BaseMessage _response) => { 
				var response = _response as MessageGetTickerMessageResponse;
				if (response != null && response.Result == ResultCode.SUCCESS)
				{
					// メッセージが空の場合は null を格納
					if (response.Message.Equals(string.Empty) == true)
					{
						// An empty message is stored as null under TickerHome, so readers of that
						// key get null rather than a response with no text.
						MessageCacheData.AddPersistent(MessageCacheData.Key.TickerHome, null);
					}
					else
					{
						// データ保持先へ格納
						MessageCacheData.AddPersistent(MessageCacheData.Key.TickerHome, response);
					}
				}
			});
		}

		// ティッカーメッセージ（ガシャメニュー）
		if (this.hasGachaTicker == true)
		{
			// This is the gacha menu counterpart, gated by the GACHA_TICKER bit from the same
			// status response.
			NetworkManager.Controller.AddRequest(new MessageGetTickerMessageRequest(ConstTicker.TYPE_GACHA),
			(BaseMessage _response) => { 
				var response = _response as MessageGetTickerMessageResponse;
				if (response != null && response.Result == ResultCode.SUCCESS)
				{
					// メッセージが空の場合は null を格納
					if (response.Message.Equals(string.Empty) == true)
					{
						// The same empty-message rule applies, stored under TickerGacha.
						MessageCacheData.AddPersistent(MessageCacheData.Key.TickerGacha, null);
					}
					else
					{
						// データ保持先へ格納
						MessageCacheData.AddPersistent(MessageCacheData.Key.TickerGacha, response);
					}
				}
			});
		}
	}

	/// <summary>
	/// GUIのinput制御の設定を行う
	/// </summary>
	/// <param name="controller">ホーム画面 UI制御クラスの参照</param>
	private void SetupInput(HomeMenuController controller)
	{
		// ショートカットボタン
		controller.AddShortcutButtonDelegate(HomeMenuController.MenuType.Shop, "ShopButton", "ShopMenu", "ShopMenu/Panel", true);
		// The shortcut buttons are registered through AddShortcutButtonDelegate, and their target
		// scenes are not in Awake's startup lists. LoadSceneAndSetup has cases for Shop and
		// SceneChange that load scenes and attach input.
		controller.AddShortcutButtonDelegate(HomeMenuController.MenuType.SceneChange, "FriendButton", "SceneChangeMenu", "SceneChangeMenu/Panel", true);

		// メニューリスト項目
		controller.AttachInputDelegate(HomeMenuController.MenuType.Home, "HomeButton", "InformationMenu", "InformationMenu/Panel", true);
		// The four main list entries pass a button name. The entries from MissionSelect on use the
		// overload without one.
		controller.AttachInputDelegate(HomeMenuController.MenuType.Mission, "MissionButton", "MissionMenu", "MissionMenu/Panel", true);
		controller.AttachInputDelegate(HomeMenuController.MenuType.Monster, "MonsterButton", "MonsterMenu", "MonsterMenu/Panel", true);
		controller.AttachInputDelegate(HomeMenuController.MenuType.Gacha, "GachaButton", "SummonMenu", "SummonMenu/Panel", true);

		// ミッションセレクト
		controller.AttachInputDelegate(HomeMenuController.MenuType.MissionSelect, "MissionSelectMenu", "MissionSelectMenu/Panel", true);
		// ミッションフレンド助っ人選択
		controller.AttachInputDelegate(HomeMenuController.MenuType.MissionFriend, "MissionFriendMenu", "MissionFriendMenu/Panel", true);
		// ミッションチーム選択
		controller.AttachInputDelegate(HomeMenuController.MenuType.MissionTeamSelect, "MissionTeamSelectMenu", "MissionTeamSelectMenu/Panel", true);
		// ミッションレイド選択
		controller.AttachInputDelegate(HomeMenuController.MenuType.MissionRaid, "MissionRaidMenu", "MissionRaidMenu/Panel", true);

		// モンスター関連メニュー
		controller.AttachInputDelegate(HomeMenuController.MenuType.MonsterTeam, "MonsterTeamMenu", "MonsterTeamMenu/Panel", false);
		// The monster submenus are registered here at startup, and LoadSceneAndSetup registers
		// them again with the same arguments after loading their scenes.
		controller.AttachInputDelegate(HomeMenuController.MenuType.MonsterSellout, "MonsterSelloutMenu", "MonsterSelloutMenu/Panel", false);
		controller.AttachInputDelegate(HomeMenuController.MenuType.MonsterSynthesis, "MonsterSynthesisMenu", "MonsterSynthesisMenu/Panel", false);
		controller.AttachInputDelegate(HomeMenuController.MenuType.MonsterEvolve, "MonsterEvolveMenu", "MonsterEvolveMenu/Panel", false);
		// モンスター図鑑メニュー
		controller.AttachInputDelegate(HomeMenuController.MenuType.MonsterBook, "MonsterBookMenu", "MonsterBookMenu/Panel", true);
		// モンスターPVPメニュー
		controller.AttachInputDelegate(HomeMenuController.MenuType.MonsterPvp, "MonsterPvpMenu", "MonsterPvpMenu/Panel", false);

		// レッスンメニュー
		controller.AttachInputDelegate(HomeMenuController.MenuType.Lesson, "LessonMenu", "LessonMenu/Panel", true);
		// フレンド挨拶ショートカットメニュー
		controller.AttachInputDelegate(HomeMenuController.MenuType.FriendGreetingShortcut, "FriendGreetingShortcutMenu", "FriendGreetingShortcutMenu/Panel", true);
		// プレゼントボックスメニュー
		controller.AttachInputDelegate(HomeMenuController.MenuType.PresentBox, "PresentBoxMenu", "PresentBoxMenu/Panel", true);
		// 指名できるモンスター一覧メニュー
		controller.AttachInputDelegate(HomeMenuController.MenuType.SummonableList, "SummonableList", "SummonableList/Panel", true);
	}
	
	/// <summary>
	/// シーンを読み込み、メニューの入力を設定する
	/// </summary>
	/// <returns>コルーチン</returns>
	/// <param name="menuType">ロードするシーンに該当するenum値</param>
	public System.Collections.IEnumerator LoadSceneAndSetup(HomeMenuController.MenuType menuType)
	{
		// IsBusy stays true until the final line, while the scenes load and input is attached.
		HomeMenu.IsBusy = true;

		// scenes holds the scenes to load, and menus holds the root objects to move under GUI. The
		// two can differ, as for SummonableList. A menuType without a case leaves both empty, so
		// nothing is loaded or attached.
		List<string> scenes = new List<string>();
		List<string> menus = new List<string>();

		// コンテキスト毎に処理を調整
		switch(menuType)
		{
		// モンスター
		case HomeMenuController.MenuType.MonsterTeam:
			scenes.Add("MonsterTeamMenu");
			menus.Add("MonsterTeamMenu");
			break;
		// モンスター図鑑メニュー
		case HomeMenuController.MenuType.MonsterBook:
			scenes.Add("MonsterBookMenu");
			menus.Add("MonsterBookMenu");
			break;
		case HomeMenuController.MenuType.MonsterSellout:
			scenes.Add("MonsterSelloutMenu");
			menus.Add("MonsterSelloutMenu");
			break;
		// 合成/進化は一緒に読み込む
		case HomeMenuController.MenuType.MonsterSynthesis:
		// Requesting either Synthesis or Evolve loads both scenes and moves both menus.
		case HomeMenuController.MenuType.MonsterEvolve:
			scenes.Add("MonsterSynthesisMenu");
			scenes.Add("MonsterEvolveMenu");
			menus.Add("MonsterSynthesisMenu");
			menus.Add("MonsterEvolveMenu");
			break;
		// モンスターPVPメニュー
		case HomeMenuController.MenuType.MonsterPvp:
			scenes.Add("MonsterPvpMenu");
			menus.Add("MonsterPvpMenu");
			break;

		// ショップ
		case HomeMenuController.MenuType.Shop:
			scenes.Add("ShopMenu");
			menus.Add("ShopMenu");
			break;

		// ガシャメニュー
		case HomeMenuController.MenuType.Gacha:
			scenes.Add("SummonMenu");
			menus.Add("SummonMenu");
			break;

		// 指名できるモンスター一覧メニュー
		case HomeMenuController.MenuType.SummonableList:
			// The SummonMenu scene is loaded, but the SummonableList object is the one reparented.
			scenes.Add("SummonMenu");
			menus.Add("SummonableList");
			break;

		// プレゼントボックスメニュー
		case HomeMenuController.MenuType.PresentBox:
			scenes.Add("PresentBoxMenu");
			menus.Add("PresentBoxMenu");
			break;

		// シーン切り替えメニュー
		case HomeMenuController.MenuType.SceneChange:
			// SceneChange loads and reparents EtcMenu.
			scenes.Add("EtcMenu");
			menus.Add("EtcMenu");
			break;
		}

		// Each scene finishes loading before the next one starts.
		for (int i = 0; i < scenes.Count; i++)
		{
			AsyncOperation ao = Application.LoadLevelAdditiveAsync(scenes[i]);
			yield return ao;
		}

		// シーンから抜き出したメニューを GUI の子に入れる
		GameObject rootObj = GameObject.Find("GUI");
		// Without a GUI object the reparenting is skipped, but the input attachment below still
		// runs.
		if (rootObj != null)
		{
			foreach (string name in menus)
			{
				GameObject menu = GameObject.Find(name);
				// The Find result is used directly, so each menus entry must exist once its scene
				// has loaded.
				menu.transform.parent = rootObj.transform;
			}
		}
		
		// Input is attached only after the menus sit under GUI. This switch mirrors the one above
		// case for case.
		switch(menuType)
		{
		// モンスター
		case HomeMenuController.MenuType.MonsterTeam:
			this.homeMenuController.AttachInputDelegate(HomeMenuController.MenuType.MonsterTeam, "MonsterTeamMenu", "MonsterTeamMenu/Panel", false);
			break;
		// モンスター図鑑メニュー
		case HomeMenuController.MenuType.MonsterBook:
			this.homeMenuController.AttachInputDelegate(HomeMenuController.MenuType.MonsterBook, "MonsterBookMenu", "MonsterBookMenu/Panel", true);
			break;
		case HomeMenuController.MenuType.MonsterSellout:
			this.homeMenuController.AttachInputDelegate(HomeMenuController.MenuType.MonsterSellout, "MonsterSelloutMenu", "MonsterSelloutMenu/Panel", false);
			break;
		case HomeMenuController.MenuType.MonsterSynthesis:
		case HomeMenuController.MenuType.MonsterEvolve:
			// Both menus get input regardless of which of the two types was requested.
			this.homeMenuController.AttachInputDelegate(HomeMenuController.MenuType.MonsterSynthesis, "MonsterSynthesisMenu", "MonsterSynthesisMenu/Panel", false);
			this.homeMenuController.AttachInputDelegate(HomeMenuController.MenuType.MonsterEvolve, "MonsterEvolveMenu", "MonsterEvolveMenu/Panel", false);
			break;
		// モンスターPVPメニュー
		case HomeMenuController.MenuType.MonsterPvp:
			this.homeMenuController.AttachInputDelegate(HomeMenuController.MenuType.MonsterPvp, "MonsterPvpMenu", "MonsterPvpMenu/Panel", false);
			break;

		// ショップ
		case HomeMenuController.MenuType.Shop:
			this.homeMenuController.AttachInputDelegate(HomeMenuController.MenuType.Shop, "ShopMenu", "ShopMenu/Panel", true);
			break;
		
		// ガシャメニュー
		case HomeMenuController.MenuType.Gacha:
			this.homeMenuController.AttachInputDelegate(HomeMenuController.MenuType.Gacha, "SummonMenu", "SummonMenu/Panel", true);
			break;

		// 指名できるモンスター一覧メニュー
		case HomeMenuController.MenuType.SummonableList:
			this.homeMenuController.AttachInputDelegate(HomeMenuController.MenuType.SummonableList, "SummonableList", "SummonableList/Panel", true);
			break;

		// プレゼントボックスメニュー
		case HomeMenuController.MenuType.PresentBox:
			this.homeMenuController.AttachInputDelegate(HomeMenuController.MenuType.PresentBox, "PresentBoxMenu", "PresentBoxMenu/Panel", true);
			break;
		
		// シーン切り替えメニュー
		case HomeMenuController.MenuType.SceneChange:
			this.homeMenuController.AttachInputDelegate(HomeMenuController.MenuType.SceneChange, "EtcMenu", "EtcMenu/Panel", true);
			break;
		}

		// Callers checking the static IsBusy see false only once loading and input setup for this
		// call are done.
		HomeMenu.IsBusy = false;
		yield break;
	}
}
