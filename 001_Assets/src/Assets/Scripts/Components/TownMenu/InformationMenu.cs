/*
 * Builds the town's home information screen: a scrolling list of banners chosen from the server's
 * news status flags, plus guide images and news headers. CallbackAfterStart creates pools of
 * reusable banners once. Each RequestMenuOpen starts WaitAndCheckNews, which runs a chain of
 * steps: the status check, an optional popup, the login bonus or all-presents step, and an
 * optional news refresh. Each step pauses mySequentialControl and resumes it from its callback,
 * and a yield on Wait follows it. The coroutine then waits for the ticker and calls SetupNews,
 * which moves every pooled banner back to the pool and re-adds the ones the flags call for.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

///////////////////////////////////////////
/// InformationMenu
///////////////////////////////////////////
public class InformationMenu : MenuBase
{
	public UIScrollList scrollList;
	/// <summary>
	/// Template that CreatePoolListItem instantiates ten times into bannerNewsList.
	/// </summary>
	public UnityEngine.Object newsBanner;
	public UnityEngine.Object giftBanner;
	public TickerMessage tickerMessage;
	/// <summary>
	/// Indexed by (int)BannerType, so the order of this array must match the order of the enum
	/// members.
	/// </summary>
	public GameObject[] bannerList;
	public GameObject autoImage;	// Auto image scroll banner
	/// <summary>
	/// Template that CreatePoolListItem instantiates ten times into bannerImageList.
	/// </summary>
	public GameObject pickupImage;	// Pick up image banner
	public UIPanel panel;
	public ScrollBar scrollBar;
	
	/// <summary>
	/// Holds the previous frame's panel.IsTransitioning, so UpdateStep can run one more scroll bar
	/// setup in the frame after a transition ends.
	/// </summary>
	private bool wasTransitioning = false;
	
	/// <summary>
	/// Found under autoImage in CreatePoolListItem; null if autoImage has no BannerAutoImage, and
	/// the code that uses it checks for that.
	/// </summary>
	private BannerAutoImage autoImageComponent;
	
	// お知らせ系表示モデルへのアクセス用リスト
	private MenuSequentialControl mySequentialControl;
	
	/// <summary>
	/// Each member's integer value is an index into bannerList.
	/// </summary>
	private enum BannerType
	{
		Lesson,
		Present,
		Friend,
		Quiz,
		Information,
		Gacha,
		FriendGreeting,
		Gift,
		BeginnerPack,
		RankingEvent,
		MoreGames,
		Applifier,
		PvpResults,
	}
	
	/// <summary>
	/// Ten instantiated news banners; SetupNews fills at most this many notifications.
	/// </summary>
	private List<GameObject>bannerNewsList;	// メンバ表示分のリスト
	private List<GameObject>bannerImageList;
	
	/// <summary>
	/// Parent object placed at MenuVector.standbyPos; every banner not in the scroll list is
	/// parented here.
	/// </summary>
	private GameObject poolList;			// 一時的に保存しておくリスト
	/// <summary>
	/// Set from the status response's RankUrl and opened through BannerUtility.RedirectURL when the
	/// ranking event banner is tapped.
	/// </summary>
	private string rankingEventUrl = string.Empty;
	
	///////////////////////////////////////////
	/// MenuSequentialControl
	///////////////////////////////////////////
	private class MenuSequentialControl : SequentialControl
	{
		public MenuSequentialControl()
		{
			Status 	  = new Dictionary<int, bool>();
			GuideList = new List<GenericTriplet<MessageGuideImageInfo, Texture2D, SimpleSprite>>();
		}
		
		/// <summary>
		/// Keyed by bit index: true when that bit was set in the last status response's Flags.
		/// </summary>
		public Dictionary<int, bool> Status
		{
			get;
			set;
		}
		
		/// <summary>
		/// Filled only while empty, so guide entries from the first successful guide response stay
		/// for the life of this control.
		/// </summary>
		public List<GenericTriplet<MessageGuideImageInfo, Texture2D, SimpleSprite>> GuideList
		{
			get;
			set;
		}
		
		/// <summary>
		/// Copied from the status response and put into ParamBank when the quiz banner is tapped.
		/// </summary>
		public int QuizSetId
		{
			get;
			set;
		}
		
		/// <summary>
		/// Returns false for any index not yet written by the flag loop, so checks made before the
		/// first status response read as off.
		/// </summary>
		public bool IsStatusOn(int i)
		{
			if (Status.ContainsKey(i)) {
				return Status[i];
			}
			return false;
		}
	}
	
	///////////////////////////////////////////
	/// Properties
	///////////////////////////////////////////
	public static InformationMenu Instance
	{
		// Searches the scene on every access and returns null when no InformationMenu exists.
		get {
			return FindObjectOfType(typeof(InformationMenu)) as InformationMenu;
		}
	}
	
	/// <summary>
	/// Null until CallbackAfterStart has created mySequentialControl.
	/// </summary>
	public List<GenericTriplet<MessageGuideImageInfo, Texture2D, SimpleSprite>> GuideList
	{
		get {
			if (mySequentialControl != null && mySequentialControl.GuideList != null) {
				return mySequentialControl.GuideList;
			}
			return null;
		}
	}
	
	///////////////////////////////////////////
	/// Process on Callback
	///////////////////////////////////////////
	public override void CallbackAfterStart()
	{
		// Must run before CreatePoolListItem and before any RequestMenuOpen, since
		// WaitAndCheckNews and SetupNews use this control.
		mySequentialControl = new MenuSequentialControl();
		CreatePoolListItem();
		RevertPoolListItem();
		
		// 再起動中にバックグラウンド動作で終端メッセージが通過した状態でも正しく表示するために、
		// 生成したゲームオブジェクトをメインパネル直下に再配置する
		tickerMessage.transform.parent = panel.transform;
		scrollBar.transform.parent = panel.transform;
	}
	
	public override void RequestMenuOpen()
	{	
		// Also passed as the close callback for the Applifier offer and the PvP results dialog, so
		// the whole check sequence reruns after those.
		StartCoroutine(WaitAndCheckNews());
	}
	
	private IEnumerator WaitAndCheckNews()
	{
		// Captured by the guide response handler and used after SetupNews to request the guide
		// image textures.
		List<MessageGuideImageInfo> cacheImageInfo = null;
		
		// The first Resume for this pause comes from OnReceiveGuideResponse, not from
		// OnReceiveResponse.
		mySequentialControl.Pause();
		{	
			PopupNewsChecker news = GameObjectUtility.CreateWithComponent<PopupNewsChecker>(gameObject);
			news.OnReceiveResponse += (response, responseFromServer) => {
				if (response.Result == ResultCode.SUCCESS) {
					// ステータスフラグを分解
					int flags = response.Flags;
					// Example: Flags = 5 (binary 101) sets Status[0] and Status[2] to true and
					// Status[1] to false, for every bit below ConstStatusFlag.MAX.
					for (int i = 0 ; i < ConstStatusFlag.MAX ; i++) {
						int bit = (int)(1 << i);
						mySequentialControl.Status[i] = ((flags & (int)bit) == (int)bit);
					}
					// クイズIDの保存しておく
					mySequentialControl.QuizSetId = response.QuizSetId;
					
					// ガチャが更新されていたらboxを捨てて、次回強制的に取得させる
					if (responseFromServer) {
						ParamBank.Put(ParamBank.Key.GachaListLatest, null);
					}
					
					// Set only on a successful status response; otherwise it keeps its previous
					// value.
					rankingEventUrl = response.RankUrl;
				}
			};
			//--------------------------------------------------------
			// guideImage の情報はこちらが取れるのでこちらから取得する.
			//--------------------------------------------------------
			news.OnReceiveGuideResponse += (response) => {
				// guideImage
				cacheImageInfo = response.GuideImages;
				
				if (response != null && response.Result == ResultCode.SUCCESS) {
					// Entries are added only while the list is empty, so a later guide response
					// does not replace or duplicate them.
					if (mySequentialControl.GuideList.Count == 0) {
						mySequentialControl.GuideList.Clear();
						foreach (MessageGuideImageInfo info in response.GuideImages) {
							mySequentialControl.GuideList.Add(
								new GenericTriplet<MessageGuideImageInfo, Texture2D, SimpleSprite>(
									info, null, null));
						}
					}
				}
				
				mySequentialControl.Resume();
			};
		}
		yield return StartCoroutine(mySequentialControl.Wait());
		
		// Runs only when the status flag is set; otherwise no Pause is made and the Wait that
		// follows has nothing to wait for.
		if (mySequentialControl.IsStatusOn(ConstStatusFlag.NOTIFICATION_POPUP)) {
			mySequentialControl.Pause();
			PopupNewsReader news = GameObjectUtility.CreateWithComponent<PopupNewsReader>(gameObject);
			news.OnClose += () => {
				ClearStatusFlag(ConstStatusFlag.NOTIFICATION_POPUP);
				mySequentialControl.Resume();
			};
		}
		
		yield return StartCoroutine(mySequentialControl.Wait());
		
		// The else-if means at most one of the login bonus and receive-all-present steps runs in a
		// single pass, and the login bonus takes precedence.
		if (mySequentialControl.IsStatusOn(ConstStatusFlag.LOGIN_BONUS)) {
			mySequentialControl.Pause();
			LoginBonusReader news = GameObjectUtility.CreateWithComponent<LoginBonusReader>(gameObject);
			news.OnClose += () => {
				ClearStatusFlag(ConstStatusFlag.LOGIN_BONUS);
				mySequentialControl.Resume();
			};
		}
		else if (mySequentialControl.IsStatusOn(ConstStatusFlag.RECEIVE_ALL_PRESENT)) {	// else if
			mySequentialControl.Pause();
			AllPresentChecker news = GameObjectUtility.CreateWithComponent<AllPresentChecker>(gameObject);
			news.OnClose += () => {
				ClearStatusFlag(ConstStatusFlag.RECEIVE_ALL_PRESENT);
				mySequentialControl.Resume();
			};
		}
		
		yield return StartCoroutine(mySequentialControl.Wait());
		
		// On failure the cached news is set to null, so SetupNews adds no news headers; the
		// refresh flag is cleared in both cases.
		if (mySequentialControl.IsStatusOn(ConstStatusFlag.NOTIFICATION_REFLESH)) {
			mySequentialControl.Pause();
			NewsChecker news = GameObjectUtility.CreateWithComponent<NewsChecker>(gameObject);
			news.OnReceiveResponse += (response) => {
				if (response.Result == ResultCode.SUCCESS) {
					MessageCacheData.News = response;
				} else {
					MessageCacheData.News = null;
				}
			
				ClearStatusFlag(ConstStatusFlag.NOTIFICATION_REFLESH);
			
				mySequentialControl.Resume();
			};
		}
		
		yield return StartCoroutine(mySequentialControl.Wait());
		
		// ここまででティッカーは取得されている
		// コールバックを登録して、終了時に表示を開始する
		bool isTickerReady = false;
		// Lays out the list for the ticker: with a ticker the viewable height is 680 and the list
		// sits at y -65; without one it is 740 at y -33.
		tickerMessage.Callback = () => {
			if (tickerMessage.Exist) {
				// Ticker message does exist.
				scrollList.viewableArea.y = 680f;
				scrollList.transform.localPosition = new Vector3(0, -65, -0.2f);
				scrollBar.Setup(scrollList, ScrollBar.scrollBarType.Menu);
			} else {
				scrollList.viewableArea.y = 740f;
				scrollList.transform.localPosition = new Vector3(0, -33, -0.2f);
				scrollBar.Setup(scrollList, ScrollBar.scrollBarType.Menu);
			}
			
			isTickerReady = true;
		};
		
		// 同時に表示しているのでTickerMessageから受け取る以上にインターバルはなし
		tickerMessage.ReceiveMessage(mySequentialControl.IsStatusOn(ConstStatusFlag.TICKER), 1);
		// 受け取れたからフラグをクリアする
		ClearStatusFlag(ConstStatusFlag.TICKER);
		
		// 表示準備完了するまで待つ
		while (!isTickerReady) {
			// Polls once per frame until the ticker callback sets isTickerReady.
			yield return null;
		}
	
		// SetupNews reads the Status values collected above, so it has to run after every step of
		// the chain.
		SetupNews();
		
		if (cacheImageInfo != null) {
			// As each image loads, its texture goes to the BannerImage registered under that Id in
			// SetupNews, and the auto-scroll banner is told about it.
			GuideImageManager.Instance.Request(cacheImageInfo, info => {
				if (requestGuideImageList.ContainsKey(info.Id)) {
					requestGuideImageList[info.Id].bannerImage.renderer.material.mainTexture = (Texture2D)GuideImageManager.Instance.GetTexture(info.Id);
				}
				if (autoImageComponent != null) {
					autoImageComponent.NotifyImageLoaded(info);
				}
			});
		}
		
		// IsCloseを立てておかないと動作しない
		OpenMenu(HomeMenuController.MenuType.Home);
	}
	/// <summary>
	/// Static, so it is shared by every InformationMenu instance; SetupNews clears and refills it
	/// on each build.
	/// </summary>
	private static Dictionary<int,BannerImage>	requestGuideImageList = new Dictionary<int, BannerImage>();
	
	/// <summary>
	/// Clears the GuideImageManager callbacks so the loaded-image lambda does not outlive this
	/// menu.
	/// </summary>
	void OnDestroy()
	{
		GuideImageManager instance = GuideImageManager.Instance;
		if (instance != null) {
			instance.ResetCallback();
		}
	}
	
	/// <summary>
	/// Sets up the scroll bar again on every frame of a panel transition and once more on the frame
	/// after it ends.
	/// </summary>
	public override void UpdateStep()
	{
		if (panel.IsTransitioning || wasTransitioning) {
			scrollBar.Setup(scrollList, ScrollBar.scrollBarType.Menu);
		}
		wasTransitioning = panel.IsTransitioning;
	}
	
	// 表示用の子をセットアップする
	void SetupNews()
	{
		// delete old list
		scrollList.ClearList(false);
		// put GameObject in the pool to the scrollList
		RevertPoolListItem();
		
		// レッスンボタンを作る
		if (mySequentialControl.IsStatusOn(ConstStatusFlag.LESSON_NEW) ||
			mySequentialControl.IsStatusOn(ConstStatusFlag.LESSON_CLEARED) ||
			mySequentialControl.IsStatusOn(ConstStatusFlag.LESSON)
		) {
			// LESSON takes precedence and gives the cleared message; LESSON_CLEARED alone gives
			// the new message; LESSON_NEW alone falls back to the cleared message.
			string bannerMessageKey = mySequentialControl.IsStatusOn(ConstStatusFlag.LESSON) ? "$_LESSON_BANNER_CLEARED"	:
									  (mySequentialControl.IsStatusOn(ConstStatusFlag.LESSON_CLEARED) ? "$_LESSON_BANNER_NEW" :
										   "$_LESSON_BANNER_CLEARED");
			GameObject bannerObj = bannerList[(int)BannerType.Lesson];
			BannerBase bannerComp = bannerObj.GetComponentInChildren<BannerBase>();
			bannerComp.OnButtonClick = () => {
				HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Lesson);
			};
			
			// レッスンメッセージを表示する
			MessageGetLessonListResponse response = MessageCacheData.Get<MessageGetLessonListResponse>(MessageCacheData.Key.Lessons);
			// Stay 0 when no lesson list is cached, and that hides the progress line below.
			int total = 0;
			int completed = 0;
			if (response != null) {
				total = response.Total;
				completed = response.Completed;
			}
			
			// レッスンの進捗度を入れる
			SpriteText[] texts = bannerObj.GetComponentsInChildren<SpriteText>();
			// Relies on the banner having at least two SpriteText children, with the title first
			// and the progress second.
			texts[0].Text = StaticMessage.GetMessage(bannerMessageKey);
			if (total == 0) {
				// 未読メッセージがないので非表示
				texts[1].enabled = false;
			} else {
				texts[1].enabled = true;
				texts[1].Text = string.Format(StaticMessage.GetMessage("$_LESSON_TOTALS"), completed, total);
			}
			scrollList.AddItem(bannerObj);
		}
		
		// 初心者パック告知
		if (mySequentialControl.IsStatusOn(ConstStatusFlag.SALES_BEGINNER_PACK)) {
			// The order of these AddItem calls sets the order of the banners in the list.
			GameObject bannerObj = bannerList[(int)BannerType.BeginnerPack];
			BannerBase bannerComp = bannerObj.GetComponentInChildren<BannerBase>();
			bannerComp.OnButtonClick = () => {
				HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Shop);
			};
			
			scrollList.AddItem(bannerObj);
		}
		
		// フレンド許可を受け取るボタンを作る
		if (mySequentialControl.IsStatusOn(ConstStatusFlag.FRIEND)) {
			GameObject bannerObj = bannerList[(int)BannerType.Friend];
			BannerBase bannerComp = bannerObj.GetComponentInChildren<BannerBase>();
			bannerComp.OnButtonClick = () => {
				// When the accept-all finishes, the banner removes itself from the list, goes back
				// to the pool, and clears the cached FRIEND flag without rebuilding the list.
				FriendAcceptAll news = GameObjectUtility.CreateWithComponent<FriendAcceptAll>(gameObject);
				news.Callback +=  () => {
					UIListItemContainer info = bannerObj.GetComponent<UIListItemContainer>();
					scrollList.RemoveItem(info, false);
					bannerObj.transform.parent = poolList.transform;
					bannerObj.transform.localPosition = Vector3.zero;
					ClearStatusFlag(ConstStatusFlag.FRIEND);
				};
			};
			
			scrollList.AddItem(bannerObj);
		}
		
		// プレゼントを受け取るボタンを作る
		if (mySequentialControl.IsStatusOn(ConstStatusFlag.PRESENT)) {
			GameObject bannerObj = bannerList[(int)BannerType.Present];
			BannerBase bannerComp = bannerObj.GetComponentInChildren<BannerBase>();
			bannerComp.OnButtonClick = () => {
				HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.PresentBox);
			};
			
			scrollList.AddItem(bannerObj);
		}
			
		// ガチャ宣伝ボタンを作る
		if (mySequentialControl.IsStatusOn(ConstStatusFlag.GACHA_FREE)) {
			GameObject bannerObj = bannerList[(int)BannerType.Gacha];
			BannerBase bannerComp = bannerObj.GetComponentInChildren<BannerBase>();
			bannerComp.OnButtonClick = () => {
				HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Gacha);
			};
			
			scrollList.AddItem(bannerObj);
		}
		
		// Applifier API
		if (ApplifierObserver.Instance.HasOfferAvailable()) {
			GameObject bannerObj = bannerList[(int)BannerType.Applifier];
			BannerBase bannerComp = bannerObj.GetComponentInChildren<BannerBase>();
			bannerComp.OnButtonClick = () => { OnApplifierTapped(); };
			
			scrollList.AddItem(bannerObj);
		}
		
		// Gift received
		if (mySequentialControl.IsStatusOn(ConstStatusFlag.GIFT_OPEN)) {
			GameObject bannerObj = bannerList[(int)BannerType.Gift];
			BannerBase bannerComp = bannerObj.GetComponentInChildren<BannerBase>();
			bannerComp.OnButtonClick = () => {
				// Open GiftCardSendAll dialog.
				GameObjectUtility.CreateWithComponent<GiftCardSendAll>(gameObject);
			};
			scrollList.AddItem(bannerObj);
		}
		
		// 通信対戦結果を受け取るボタンを作る
		if (mySequentialControl.IsStatusOn(ConstStatusFlag.PVP_RESULTS)) {
			GameObject bannerObj = bannerList[(int)BannerType.PvpResults];
			BannerBase bannerComp = bannerObj.GetComponentInChildren<BannerBase>();
			bannerComp.OnButtonClick = () => { OnPvpResultsTapped(); };
			
			scrollList.AddItem(bannerObj);
		}
		
		// ランキングエベントボタンを作る
		if (mySequentialControl.IsStatusOn(ConstStatusFlag.RANKING_EVENT)) {
			GameObject bannerObj = bannerList[(int)BannerType.RankingEvent];
			BannerBase bannerComp = bannerObj.GetComponentInChildren<BannerBase>();
			bannerComp.OnButtonClick = () => {
				// Nothing opens if no EventWebView is in the scene.
				EventWebView webview = FindObjectOfType(typeof(EventWebView)) as EventWebView;
				if (webview != null) {
					webview.Open(BannerUtility.RedirectURL(rankingEventUrl));
				}
			};
			
			scrollList.AddItem(bannerObj);
		}
		
		// 友達出し挨拶ボタンを作る
		if (mySequentialControl.IsStatusOn(ConstStatusFlag.FRIEND_GREETING)) {
			GameObject bannerObj = bannerList[(int)BannerType.FriendGreeting];
			BannerBase bannerComp = bannerObj.GetComponentInChildren<BannerBase>();
			bannerComp.OnButtonClick = () => {
				FriendGreetingAll news = GameObjectUtility.CreateWithComponent<FriendGreetingAll>(gameObject);
			};
			scrollList.AddItem(bannerObj);
		}
		
		// クイズ案内SlotBanner
		if (mySequentialControl.IsStatusOn(ConstStatusFlag.QUIZ)) {
			GameObject bannerObj = bannerList[(int)BannerType.Quiz];
			BannerBase bannerComp = bannerObj.GetComponentInChildren<BannerBase>();
			bannerComp.OnButtonClick = () => {
				// The quiz id is stored before the scene load so the quiz scene can read it from
				// ParamBank.
				ParamBank.Put(ParamBank.Key.QuizSetId, mySequentialControl.QuizSetId);
				SceneLoader.Instance.RequestLoadLevel(HomeMenuController.MenuType.Quiz);
			};
			
			scrollList.AddItem(bannerObj);
		}
		
		// Always-on button
		{
			// Added on every build whatever the flags say.
			GameObject bannerObj = bannerList[(int)BannerType.MoreGames];
			BannerBase bannerComp = bannerObj.GetComponentInChildren<BannerBase>();
			bannerComp.OnButtonClick = () => {
				PlayHavenObserver.Instance.MoreGamesRequest();
			};
			scrollList.AddItem(bannerObj);
		}
		
		// Now setup the banners
		bool hasAutoScroll = false;
		// Example: guide DispTypes [2, 1, 2] give two entries, so the auto-scroll banner shows
		// both type-2 images and one pickup banner shows the type-1 one. With [2, 1] only one
		// type-2 entry exists, so both are shown as pickup banners.
		List<MessageGuideImageInfo> dispTypeTwo = new List<MessageGuideImageInfo>();
		foreach (GenericTriplet<MessageGuideImageInfo, Texture2D, SimpleSprite> item in mySequentialControl.GuideList) {
			if (item.A.DispType == 2) {
				dispTypeTwo.Add(item.A);
			}
		}
		if (dispTypeTwo.Count > 1) {
			if (autoImageComponent != null) {
				autoImageComponent.Setup(dispTypeTwo);
			}
			scrollList.AddItem(autoImage);
			hasAutoScroll = true;
		}
		
		// Setup banner images
		requestGuideImageList.Clear();
		int imagePoolIndex = 0;
		foreach (GenericTriplet<MessageGuideImageInfo, Texture2D, SimpleSprite> item in mySequentialControl.GuideList)
		{
			if (hasAutoScroll && item.A.DispType == 2) continue;
			
			// At most ten pickup banners exist; once the pool runs out, the remaining guide
			// entries are not shown.
			var bObj = imagePoolIndex < bannerImageList.Count ? bannerImageList[imagePoolIndex++] : null;
			if (bObj == null) { break; }
			if (!bObj.activeSelf) { bObj.SetActive(true); }
			
			var bannerImage = bObj.GetComponentInChildren<BannerImage>();
			bannerImage.Setup(item);
			// Guide Ids must be unique here, because Dictionary.Add throws on a repeated key.
			requestGuideImageList.Add(item.A.Id, bannerImage);
			scrollList.AddItem(bObj);
		}
		
		// Always-on button
		{
			// Always added after the guide images and before the news headers.
			GameObject bannerObj = bannerList[(int)BannerType.Information];
			scrollList.AddItem(bannerObj);
		}
		
		// お知らせを作る
		if (MessageCacheData.News != null) {
			// Example: 14 notifications with the 10 pooled banners show the first 10.
			int dNews = Mathf.Min(bannerNewsList.Count, MessageCacheData.News.Notifications.Count);
			for (int i = 0 ; i < dNews ; i++) {
				MessageNotificationHeaderInfo info = MessageCacheData.News.Notifications[i];
				GameObject bannerObj = bannerNewsList[i];
				if (bannerObj != null) {
					BannerNews bannerComp = bannerObj.GetComponentInChildren<BannerNews>();
					bannerComp.Setup(info);
					scrollList.AddItem(bannerObj);
				}
			}
		}
		
		// clear flag
		if (mySequentialControl.IsStatusOn(ConstStatusFlag.UPDATE_SHOP)) {
			// Clears the cached flag and expires the shop and charge caches so both are fetched
			// again.
			ClearStatusFlag(ConstStatusFlag.UPDATE_SHOP);
			// expire SC and Shop because SC Present is found and can be opened
			MessageCacheData.SetExpired(MessageCacheData.Key.Shop);
			MessageCacheData.SetExpired(MessageCacheData.Key.ScCharge);
		}
	}
	
	/// <summary>
	/// Runs once from CallbackAfterStart; the lists it creates must exist before RevertPoolListItem
	/// or SetupNews touch them.
	/// </summary>
	void CreatePoolListItem()
	{
		poolList = new GameObject("PoolList");
		poolList.transform.parent = transform;
		poolList.transform.localPosition = MenuVector.standbyPos;
		
		foreach (GameObject banner in bannerList) {
			banner.transform.parent = poolList.transform;
			banner.transform.localPosition = Vector3.zero;
		}
		
		bannerNewsList = new List<GameObject>();
		for (int i = 0; i < 10; i++) {
			 bannerNewsList.Add(Instantiate(newsBanner) as GameObject);
		}
		
		bannerImageList = new List<GameObject>();
		for (int i = 0; i < 10; i++) {
			 bannerImageList.Add(Instantiate(pickupImage) as GameObject);
		}
		
		// Auto image scroll banner
		autoImageComponent = autoImage.GetComponentInChildren<BannerAutoImage>();
	}
	
	/// <summary>
	/// Reparents and reactivates every banner, including any that SetupNews hid or that the friend
	/// callback removed, so each build starts from the full pool.
	/// </summary>
	void RevertPoolListItem()
	{
		foreach (GameObject banner in bannerList) {
			banner.transform.parent = poolList.transform;
			banner.transform.localPosition = Vector3.zero;
			banner.SetActive(true);
		}
		foreach(GameObject banner in bannerNewsList) {
			banner.transform.parent = poolList.transform;
			banner.transform.localPosition = Vector3.zero;
			banner.SetActive(true);
		}
		foreach(GameObject banner in bannerImageList) {
			banner.transform.parent = poolList.transform;
			banner.transform.localPosition = Vector3.zero;
			banner.SetActive(true);
		}
	}
		
	// ニュースバッジのステータスフラグをクリアする
	private void ClearStatusFlag(int flag)
	{
		// Changes only the cached status response under the News key; mySequentialControl.Status
		// keeps its value until the next status check. Nothing happens if no status response is
		// cached.
		MessageGetStatusResponse cache = MessageCacheData.Get<MessageGetStatusResponse>(MessageCacheData.Key.News);
		if (cache != null) {
			cache.Flags = BitUtility.Reset(cache.Flags, (int)flag);
		}
	}
	
	// ニュースバッジのステータスフラグを立てる
	private void SetStatusFlag(int flag)
	{
		// Like ClearStatusFlag, this does nothing when no status response is cached.
		MessageGetStatusResponse cache = MessageCacheData.Get<MessageGetStatusResponse>(MessageCacheData.Key.News);
		if (cache != null) {
			cache.Flags = BitUtility.Set(cache.Flags, (int)flag);
		}
	}
	
	public void BuySalesBeginnerPack()
	{
		// Clears the beginner pack flag and sets the ticker flag in the cached status only; the
		// list is not rebuilt here.
		ClearStatusFlag(ConstStatusFlag.SALES_BEGINNER_PACK);
		SetStatusFlag(ConstStatusFlag.TICKER);
	}
	
	public void SendFriendGreetingAll()
	{
		ClearStatusFlag(ConstStatusFlag.FRIEND_GREETING);
	}
	
	///////////////////////////////////////////
	/// BackButton handler
	///////////////////////////////////////////
	public override void OnBackButton()
	{
		// The back button is handed to ResidentModule rather than handled by this menu.
		ResidentModule.Instance.OnBackButton();
	}
	
	///////////////////////////////////////////
	/// Event Handlers
	///////////////////////////////////////////
	private void OnApplifierTapped()
	{
		// When ShowOfferWithReward returns false, an unavailable dialog is shown and the list is
		// rebuilt from the current flags; otherwise RequestMenuOpen is handed over as the
		// callback.
		if (!ApplifierObserver.Instance.ShowOfferWithReward(RequestMenuOpen)) {
			ModalDialog.Small.Open(new ModalDialog.ResponseParameter(
				string.Format(StaticMessage.GetMessage("$_APPLIFIER_UNAVAILABLE"))));
			SetupNews();
		}
	}
	
	private void OnPvpResultsTapped()
	{
		// The request is queued with AddRequest, PlayerUpdater.AddParameterAndResources is called
		// next, and PostRequest comes last.
		var request = new MessageReceivePvpResultsRequest();
		NetworkManager.Controller.AddRequest(request, (response) => {
			var received = response as MessageReceivePvpResultsResponse;
			// A ranking-event-ended result also clears the flag, but it reopens the menu without a
			// dialog; any other result does neither.
			if (received.Result == ResultCode.SUCCESS || received.Result == ConstResultCode.RANKING_EVENT_ENDED) {
				ClearStatusFlag(ConstStatusFlag.PVP_RESULTS);
				if (received.Result == ResultCode.SUCCESS) {
					var ranking = received.RankInfo;
					var total = received.Losses + received.Wins;
					// Example: 3 wins and 1 loss give total 4 with the general title; 0 wins and 2
					// losses give the all-lost title; 0 losses gives the all-won title, even at 0
					// and 0.
					var titleKey = received.Losses != 0 ? (received.Wins != 0 ? "$_PVP_RESULTS"
									: "$_PVP_RESULTS_ALL_LOST") : "$_PVP_RESULTS_ALL_WON";
					var resultText = new StringBuilder();
					resultText.AppendLine(string.Format(StaticMessage.GetMessage(titleKey),
						CommonUtils.FormatPrice(total, "$_PVP_TIME"),
						CommonUtils.FormatPrice(received.Wins, "$_PVP_BATTLE"),
						CommonUtils.FormatPrice(received.Losses, "$_PVP_BATTLE"),
						CommonUtils.FormatPrice(received.CoinsWon, ConstResourceType.RAINBOW_COIN),
						CommonUtils.FormatPrice(received.CoinsLost, ConstResourceType.RAINBOW_COIN)
					));
					resultText.AppendLine();
					// Example: 2 wins and 2 losses add the hint paragraph; 3 wins and 1 loss do
					// not.
					if (received.Losses >= received.Wins) {
						resultText.AppendLine(StaticMessage.GetMessage("$_PVP_RESULTS_HINT"));
						resultText.AppendLine();
					}
					RankingUtils.AppendRankingResults(resultText, ranking, false);
					ModalDialog.Small.Open(
						new ModalDialog.ResponseParameter(resultText.ToString(), RequestMenuOpen));
				} else {
					RequestMenuOpen();
				}
			}
		});
		PlayerUpdater.AddParameterAndResources();
		NetworkManager.Controller.PostRequest();
	}
}
