/*
 * Builds and refreshes the scrolling summon list: a magical-summon panel, fixed-type panels, a
 * normal panel, rare-info entries and an optional guide banner. Every container is created once in
 * CallbackAfterStart and reused; InitCachePos parks them and UpdateView re-adds the ones the
 * responses need. Opening the menu takes the gacha lists from the message cache or the server,
 * preloads pickup monster textures, then builds the list and opens the menu. A roll request queues
 * the roll plus fresh list requests, and a final status callback refreshes the panels, prepares
 * the demo and expires related caches. GachaIndexOffSet counts the items placed before the
 * fixed-type panels so a sold-out deluxe panel can be removed by list index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// 通常召喚メニュー
/// </summary>
public class GachaMenu : GachaMenuBase
{
	#region Field
	public UIScrollList scrollList = null;
	public UIListItemContainer gachaPanelPrefab = null;
	public UIListItemContainer gachaPanelNormalPrefab = null;
	public UIListItemContainer gachaPanelMagicalPrefab = null;
	public UIListItemContainer gachaInformationPrefab = null;
	public UIListItemContainer rareInfoPrefab = null;
	public UIPanel panel = null;

	public ScrollBar scrollBar = null;

	public UnityEngine.Object guideImagePrefab = null;

	/// <summary>
	/// Copy of the scrollBar prefab, parented to the panel and re-set up during transitions.
	/// </summary>
	private ScrollBar scrollBarClone;

	private UIListItemContainer guideImage;

	/// <summary>
	/// Previous frame's IsTransitioning, so UpdateStep can act on the frame a transition ends.
	/// </summary>
	private bool befTransition = false;

	public bool canRollGacha = true;

	/// <summary>
	/// Set by UpdateGachaData when the deluxe type drops out of the list; read and reset by
	/// UpdatePanelView, which then removes that panel.
	/// </summary>
	private bool isDeluxeGachaSoldOut = false;

	private Dictionary<int, UIListItemContainer> cacheGachaPanels = new Dictionary<int, UIListItemContainer>();
	private UIListItemContainer cacheGachaInfo;
	private List<UIListItemContainer> cacheRareInfos = new List<UIListItemContainer>();

	/// <summary>
	/// Number of items added before the GachaPanel entries: one for the magical panel and one for
	/// the guide banner when each is present.
	/// </summary>
	private int GachaIndexOffSet = 0;

	public bool canChangeNormalGachaMessage = false;

	private MessageRollGachaResponse responseBak;

	private MessageGachaInfo gachaBak;

	public bool isBusy;

	/// <summary>
	/// True while WaitImageLoading fetches textures, false once the view is built and the menu
	/// opened.
	/// </summary>
	public static bool IsLoading { get; private set; }

	#endregion Field

	public MessageGetGachaListResponse response { get; private set; }

	public MessageGetMagicalGachaListResponse magicalResponse { get; private set; }

	public override void UpdateStep()
	{
		// Repositions items and re-fits the scroll bar every frame of a panel transition, and once
		// more on the frame it ends.
		if (this.panel.IsTransitioning || (this.befTransition && !this.panel.IsTransitioning))
		{
			if (this.scrollBarClone != null)
			{
				this.scrollList.RepositionItems();

				this.scrollBarClone.Setup(
					this.scrollList,
					ScrollBar.scrollBarType.Gacha);
			}
		}
		this.befTransition = this.panel.IsTransitioning;

		// 時刻に依存した文字列を指定した時刻のものに変更
		if (this.canChangeNormalGachaMessage)
		{
			GachaPanelNormal panelN = this.scrollList.GetComponentInChildren<GachaPanelNormal>();
			if (panelN != null)
			{
				panelN.ChangeGachaMessage();
			}
			GachaPanelMagical panelM = this.scrollList.GetComponentInChildren<GachaPanelMagical>();
			if (panelM != null)
			{
				panelM.ChangeGachaMessage();
			}

			this.canChangeNormalGachaMessage = false;
		}
	}
	/// <summary>
	/// 利用する前に確保しておかないと落ちるので
	/// 必ずStart から呼ばされます
	/// </summary>
	public override void CallbackAfterStart()
	{
		//魔法召喚
		UIListItemContainer gPanelMagical = UnityEngine.Object.Instantiate(
			this.gachaPanelMagicalPrefab,
			Vector3.zero, Quaternion.identity) as UIListItemContainer;
		// One container per summon type, keyed by type, so UpdateView can reuse them instead of
		// instantiating each time.
		this.cacheGachaPanels[ConstGacha.TYPE_MAGICAL] = gPanelMagical;

		//神降臨、チャレンジ、プレミアム、デラックス
		int[] gachaTypes = new int[] { ConstGacha.TYPE_SPECIAL, ConstGacha.TYPE_BIG, ConstGacha.TYPE_PREMIUM, ConstGacha.TYPE_DELUXE };
		foreach (int gachaType in gachaTypes)
		{
			UIListItemContainer gPanel = UnityEngine.Object.Instantiate(
				this.gachaPanelPrefab,
				Vector3.zero, Quaternion.identity) as UIListItemContainer;
			this.cacheGachaPanels[gachaType] = gPanel;
		}

		//ノーマル召喚
		UIListItemContainer gPanelNormal = UnityEngine.Object.Instantiate(
			this.gachaPanelNormalPrefab,
			Vector3.zero, Quaternion.identity) as UIListItemContainer;
		this.cacheGachaPanels[ConstGacha.TYPE_NORMAL] = gPanelNormal;

		this.cacheGachaInfo = UnityEngine.Object.Instantiate(
			this.gachaInformationPrefab,
			Vector3.zero,
			Quaternion.identity) as UIListItemContainer;

		// Three rare-info containers; UpdateView fills rare info i into container i.
		for (int index = 0; index < 3; index++)
		{
			this.cacheRareInfos.Add(
				UnityEngine.Object.Instantiate(
				this.rareInfoPrefab,
				Vector3.zero,
				Quaternion.identity) as UIListItemContainer);
		}

		this.scrollBarClone = UnityEngine.Object.Instantiate(this.scrollBar) as ScrollBar;
		this.scrollBarClone.transform.parent = panel.transform;

		
		var guide = GameObject.Instantiate(this.guideImagePrefab) as GameObject;
		this.guideImage = guide.GetComponent<UIListItemContainer>();

		InitCachePos();
	}


	/// <summary>
	/// Reparents every cached container to this object at the standby position, taking them out of
	/// the scroll list's way before they are re-added.
	/// </summary>
	private void InitCachePos()
	{
		var containers = new List<UIListItemContainer>();
		containers.AddRange(this.cacheGachaPanels.Values);
		containers.Add(this.cacheGachaInfo);
		containers.AddRange(this.cacheRareInfos);
		containers.Add(this.guideImage);

		foreach (var c in containers)
		{
			c.transform.parent = this.gameObject.transform;
			c.transform.localPosition = MenuVector.standbyPos;
			c.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 塔（ガチャ）情報取得要求
	/// </summary>
	public override void RequestMenuOpen()
	{
		// キャッシュに保存されているか確認
		if (MessageCacheData.Expired(MessageCacheData.Key.Gacha))
		{
			// Both list requests are queued and sent by one PostRequest. Only the normal list's
			// callback starts loading, and on failure the list is emptied and the containers
			// parked.
			NetworkManager.Controller.AddRequest(
				new MessageGetMagicalGachaListRequest(),
				(BaseMessage _response) =>
				{
					MessageGetMagicalGachaListResponse response = _response as MessageGetMagicalGachaListResponse;
					if (response.Result == ResultCode.SUCCESS)
					{
						MessageCacheData.Add(MessageCacheData.Key.MagicalGacha, response);
						this.magicalResponse = response;
					}
				});

			NetworkManager.Controller.AddRequest(
				new MessageGetGachaListRequest(),
				(BaseMessage _response) =>
				{
					MessageGetGachaListResponse response = _response as MessageGetGachaListResponse;
					if (response.Result == ResultCode.SUCCESS)
					{
						MessageCacheData.Add(MessageCacheData.Key.Gacha, response);
						this.response = response;

						StartCoroutine(WaitImageLoading(this.response));
					}
					else
					{
						scrollList.ClearList(false);
						InitCachePos();
					}
				});

			NetworkManager.Controller.PostRequest();
		}
		// 保存されていればそれを利用する
		else
		{
			// Cache still valid: reuse both stored responses; the expiry check looks only at the
			// Gacha key.
			this.response = MessageCacheData.Get<MessageGetGachaListResponse>(MessageCacheData.Key.Gacha);
			this.magicalResponse = MessageCacheData.Get<MessageGetMagicalGachaListResponse>(MessageCacheData.Key.MagicalGacha);
			StartCoroutine(WaitImageLoading(this.response));
		}

		// Busyではない
		this.isBusy = false;
	}

	/// <summary>
	/// Loads the textures needed by every pickup monster before the menu is shown. If the cache
	/// manager object is missing it stops before IsLoading is set, and neither the view is built
	/// nor the menu opened.
	/// </summary>
	private IEnumerator WaitImageLoading(MessageGetGachaListResponse response)
	{
		GameObject acmObj = GameObject.Find("AssetCacheManager");
		if (acmObj == null)
		{
			Debug.LogError("not found asset cache manager.");
			yield break;
		}

		AssetCacheManager cacheManager = acmObj.GetComponent<AssetCacheManager>();
		AssetLoader assetLoader = AssetLoader.Create();

		List<int> monsterIds = new List<int>();
		foreach (var gacha in response.Gachas)
		{
			foreach( var monsterId in gacha.PickupMonsters )
			{
				monsterIds.Add( monsterId );

				//進化後のモンスターも、合成召喚で当たるので
				DataEvolutionRow evoData = DataTableUtility.GetEvolutionData(monsterId);
				if (evoData != null )
				{
					// The evolved form is preloaded too, since it can also be drawn.
					monsterIds.Add(evoData.evolution_monster_id);
				}
			}
		}

		List<string> relativeAssetPath = new List<string>();
		foreach (var mons_id in monsterIds)
		{
			DataMonsterRow monsProperty = DataTableUtility.GetMonsterData(mons_id);

			if (monsProperty != null)
			{
				// Skips images already cached or already queued, so each path is requested at most
				// once.
				if (cacheManager.Cache.ContainsKey(monsProperty.image))
				{
					continue;
				}

				string assetPath = assetLoader.monsterAssetPath + monsProperty.image;
				if (relativeAssetPath.Contains(assetPath))
				{
					continue;
				}

				relativeAssetPath.Add(assetPath);
			}
		}

		GachaMenu.IsLoading = true;

		// ロードするファイルをパッケージ別の辞書に分割する
		Dictionary<string, GenericPair<int, List<string>>> package = AssetBundleUtility.GetPackageDictionary(
			assetLoader,
			relativeAssetPath);

		Dictionary<string, UnityEngine.Object> result = new Dictionary<string, UnityEngine.Object>();
		foreach (var p in package)
		{
			result.Clear();
			// Loads one package at a time; results go into the shared cache only when the loader
			// reports isDone.
			yield return StartCoroutine(assetLoader.Load<Texture2D>(
				result,
				p.Key,
				p.Value.A,
				p.Value.B));

			if (assetLoader.isDone)
			{
				foreach (var r in result)
				{
					cacheManager.Cache.Add(r.Key, r.Value);
				}
			}
		}

		//キャッシュされたガチャ情報から獲得可能モンスター、可能性を作成
		this.UpdateView();

		//HomeMenuで待機状態へ
		this.OpenMenu(HomeMenuController.MenuType.Gacha);

		GachaMenu.IsLoading = false;

		yield break;
	}

	/// <summary>
	/// キャッシュされたガチャ情報から獲得可能モンスター、可能性を作成
	/// </summary>
	private void UpdateView()
	{

		// The scroll position is kept across the rebuild so the user's place in the list survives.
		float scrollPos = this.scrollList.ScrollPosition;
		this.scrollList.ClearList(false);
		this.InitCachePos();

		GachaIndexOffSet = 0;
		
		StopCoroutine("LoadGachaGuideImage");
		// Restarted by name so only one guide loader runs. When the guide is added it happens
		// before this call returns, since SetGachaGuideImage adds it before its first yield. That
		// puts it ahead of the magical panel and raises GachaIndexOffSet first.
		StartCoroutine("LoadGachaGuideImage");

		MessageMagicalGachaInfo mMessageGacha = new MessageMagicalGachaInfo();
		mMessageGacha = this.magicalResponse != null ? this.magicalResponse.MagicalGachas : null;

		if ( mMessageGacha != null )
		{
			//魔法召喚
			var gachaPanelMagical = this.cacheGachaPanels[ConstGacha.TYPE_MAGICAL];

			GachaPanelMagical panelM = gachaPanelMagical.GetComponentInChildren<GachaPanelMagical>();
			panelM.Setup(this, mMessageGacha);

			this.scrollList.AddItem(gachaPanelMagical);
			GachaIndexOffSet++;
		}
		
		//神降臨、チャレンジ、プレミアム、デラックス
		int[] gachaTypes = new int[] { ConstGacha.TYPE_SPECIAL, ConstGacha.TYPE_BIG, ConstGacha.TYPE_PREMIUM, ConstGacha.TYPE_DELUXE };
		// Panels are added in this fixed type order; types missing from the response are skipped.
		foreach (int gachaType in gachaTypes)
		{
			MessageGachaInfo gachaInfo = this.response.Gachas.Where(gacha => gacha.GachaType == gachaType).FirstOrDefault();
			
			if (gachaInfo == null)
			{
				continue;
			}

			var gachaPanel = this.cacheGachaPanels[gachaType];

			GachaPanel panel = gachaPanel.GetComponentInChildren<GachaPanel>();
			panel.Setup(this, gachaInfo);

			this.scrollList.AddItem(gachaPanel);
		}

		//ノーマル召喚
		MessageGachaInfo gachaInfoNormal = this.response.Gachas.Where(gacha => gacha.GachaType == ConstGacha.TYPE_NORMAL).FirstOrDefault();

		if (gachaInfoNormal != null)
		{
			var gachaPanelNormal = this.cacheGachaPanels[ConstGacha.TYPE_NORMAL];

			GachaPanelNormal panelN = gachaPanelNormal.GetComponentInChildren<GachaPanelNormal>();
			panelN.Setup(this, gachaInfoNormal);

			this.scrollList.AddItem(gachaPanelNormal);
		}

		// The information header is added only when there is at least one rare info.
		if (0 < this.response.RareInfos.Count)
		{
			this.scrollList.AddItem(this.cacheGachaInfo);
		}

		for (int i = 0; i < this.response.RareInfos.Count; i++)
		{
			MessageGachaRareInfo rareInfo = this.response.RareInfos[i];
			var cacheRare = this.cacheRareInfos[i];

			GachaRareInfo info = cacheRare.GetComponentInChildren<GachaRareInfo>();
			info.Setup(rareInfo);

			this.scrollList.AddItem(cacheRare);
		}	

		this.scrollList.ScrollPosition = scrollPos;
	}

	#region SendRollGachaRequest

	/// <summary>
	/// ResourceType and Price come from the last request passed to SendRollGachaRequest, so they
	/// are only valid after that call.
	/// </summary>
	public override int ResourceType
	{
		get { return this.RequestBak.ResourceType; }
	}

	public override int Price
	{
		get { return this.RequestBak.Price; }
	}

	public MessageRollGachaRequest RequestBak { get; private set; }

	public void SendRollGachaRequest(MessageRollGachaRequest request, MessageGachaInfo gacha)
	{
		// The request and gacha are stored for the base class coroutine and the callbacks that
		// follow.
		this.RequestBak = request;
		this.gachaBak = gacha;

		StartCoroutine(this.RollGacha());
	}

	protected override IEnumerator SendRollGachaRequest()
	{
		Debug.LogError("donot use this function.");

		// Input is blocked for one second and isBusy stays set until the status callback clears
		// it.
		InputBlocker.Instance.TimerLock(1f);
		this.isBusy = true;

		//抽選リクエスト
		NetworkManager.Controller.AddRequest(
			this.RequestBak,
			(BaseMessage _response) =>
			{
				MessageRollGachaResponse response = _response as MessageRollGachaResponse;

				//演出用にデータを保存
				this.responseBak = response;
			});

		//魔法召喚使用回数の確認
		NetworkManager.Controller.AddRequest(
			new MessageGetMagicalGachaListRequest(),
			(BaseMessage _response) =>
			{
				MessageGetMagicalGachaListResponse response = _response as MessageGetMagicalGachaListResponse;
				if (response.Result == ResultCode.SUCCESS)
				{
					//情報保存、パネル更新
					UpdateMagicalGachaData(response);
				}
			});

		//各ガチャの獲得可能数の確認
		NetworkManager.Controller.AddRequest(
			new MessageGetGachaListRequest(),
			(BaseMessage _response) =>
			{
				MessageGetGachaListResponse response = _response as MessageGetGachaListResponse;
				if (response.Result == ResultCode.SUCCESS)
				{
					//情報更新、パネル更新
					this.UpdateGachaData(response);
				}
			});

		//リクエスト後処理
		PlayerUpdater.AddRequestMonsterStatus(
			(bool success) =>
			{
				// 魔法召喚では持ってるか持ってないかわからないので、同じ処理で回しちゃいけない。
				bool isEnoughMoney = this.RequestBak.ServiceType == ConstGacha.SERVICE_NONE &&
					this.RequestBak.Price <= PlayerDataUtility.PlayerParameter.GetNumResources(this.RequestBak.ResourceType);

				//パネル更新
				this.UpdatePanelView();

				if (this.responseBak.Result == ResultCode.SUCCESS)
				{
					//抽選成功時は演出を準備
					GachaUtility.Demo.Setup(
						this.gachaBak.GachaType,
						this.responseBak.Monsters, null, false);

					//だいたい更新要求
					MessageCacheData.SetExpired(MessageCacheData.Key.Gacha);
					MessageCacheData.SetExpired(MessageCacheData.Key.Shop);
					MessageCacheData.SetExpired(MessageCacheData.Key.ScCharge);

					bool isMagical = this.RequestBak.ServiceType == ConstGacha.SERVICE_MAGICAL_COIN ||
					this.RequestBak.ServiceType == ConstGacha.SERVICE_MAGICAL_POINT_0 ||
					this.RequestBak.ServiceType == ConstGacha.SERVICE_MAGICAL_POINT_1 ||
					this.RequestBak.ServiceType == ConstGacha.SERVICE_MAGICAL_POINT;

					// For magical service types, the magical-info-available bit is cleared in the
					// cached status response, if there is one.
					if (isMagical)
					{
						MessageGetStatusResponse mMesgetStatusResponse = MessageCacheData.Get<MessageGetStatusResponse>(MessageCacheData.Key.News);
						if (mMesgetStatusResponse != null)
						{
							mMesgetStatusResponse.Flags = BitUtility.Reset(
							mMesgetStatusResponse.Flags, 
							ClientDataType.CDT_MAGICAL_INFO_AVAIL);
						}
					}
				}
				else
				{
					GachaUtility.Demo.ReturnCameraPos();
				}

				this.isBusy = false;

				// 魔法召喚として開いていた場合を想定
				if (!this.canRollGacha)
				{
					// Re-enables rolling, since the magical-summon path may have disabled it.
					this.canRollGacha = true;
				}
			});

		yield return StartCoroutine(ServerConnection.PostRequest());
	}
	#endregion SendRollGachaRequest

	#region GachaUpdate

	/// <summary>
	/// Stores the new list and updates each fixed-type panel whose type is still present. A deluxe
	/// panel whose type has gone is flagged for removal instead.
	/// </summary>
	private void UpdateGachaData(MessageGetGachaListResponse gachaListResponse)
	{
		this.response = gachaListResponse;

		//パネル更新
		foreach (GachaPanel gachaPanel in this.scrollList.GetComponentsInChildren<GachaPanel>())
		{
			//このスクロールアイテムのガチャ情報、更新要求を検索
			MessageGachaInfo targetGachaInfo = gachaListResponse.Gachas.Where(gacha => gacha.GachaType == gachaPanel.Gacha.GachaType).FirstOrDefault();
			
			//デラックス限定召喚で、排出可能モンスターが0になっているか
			if (gachaPanel.Gacha.GachaType == ConstGacha.TYPE_DELUXE && targetGachaInfo == null)
			{
				this.isDeluxeGachaSoldOut = true;
			}

			if (targetGachaInfo != null)
			{
				//更新要求があった場合は更新
				gachaPanel.UpdateGachaInfo(targetGachaInfo);
			}
		}

		//ノーマル召喚
		GachaPanelNormal gachaPanelNormal = this.scrollList.GetComponentInChildren<GachaPanelNormal>();
		if (gachaPanelNormal != null)
		{
			MessageGachaInfo targetGachaInfoNormal = gachaListResponse.Gachas.Where(gacha => gacha.GachaType == ConstGacha.TYPE_NORMAL).FirstOrDefault();
			if (targetGachaInfoNormal != null)
			{
				gachaPanelNormal.UpdateGachaInfo(targetGachaInfoNormal);
			}
		}
	}

	private void UpdateMagicalGachaData(MessageGetMagicalGachaListResponse gachaListResponse)
	{
		this.magicalResponse = gachaListResponse;

		GachaPanelMagical gachaPanelMagical = this.scrollList.GetComponentInChildren<GachaPanelMagical>();
		if (gachaPanelMagical != null)
		{
			MessageMagicalGachaInfo targetGachaInfo = new MessageMagicalGachaInfo();
			targetGachaInfo = gachaListResponse.MagicalGachas;
			if (targetGachaInfo != null)
			{
				gachaPanelMagical.UpdateGachaInfo(targetGachaInfo);
			}
		}
	}

	#endregion GachaUpdate

	private void UpdatePanelView()
	{
		// List index of the first GachaPanel, e.g. guide plus magical panel gives 2.
		int panelItemIndex = 0;

		panelItemIndex += GachaIndexOffSet;

		GachaPanelMagical gachaPanelMagical = this.scrollList.GetComponentInChildren<GachaPanelMagical>();
		if (gachaPanelMagical != null)
		{
			gachaPanelMagical.UpdateView();
		}

		foreach (GachaPanel gachaPanel in this.scrollList.GetComponentsInChildren<GachaPanel>())
		{
			//デラックスが0排出で完売した場合は、送られて来るボタン情報にデラックスが無いので、このパネルを削除する
			if (this.isDeluxeGachaSoldOut && gachaPanel.Gacha.GachaType == ConstGacha.TYPE_DELUXE)
			{
				this.scrollList.RemoveItem(panelItemIndex, false);
				this.isDeluxeGachaSoldOut = false;
				continue;
			}

			gachaPanel.UpdateView();
			panelItemIndex++;
		}

		GachaPanelNormal gachaPanelNormal = this.scrollList.GetComponentInChildren<GachaPanelNormal>();
		if (gachaPanelNormal != null)
		{
			gachaPanelNormal.UpdateView();
		}
	}

	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		// Closing needs no cleanup, so the home controller is told Ok straight away.
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}

	private IEnumerator LoadGachaGuideImage()
	{
		// A cached miracle guide image is used first, keyed by the first dictionary entry.
		// Otherwise the id comes from the first MIRACLE_GACHA entry in the information menu's
		// guide list, and an id of 0 or less means no banner.
		var miracleGuideImages = GuideImageManager.Instance.CacheMiracleGuideImages;
		if (0 < miracleGuideImages.Count)
		{
			var query = miracleGuideImages.First();
			yield return StartCoroutine(this.SetGachaGuideImage(query.Key, miracleGuideImages));
		}
		else
		{
			InformationMenu menu = InformationMenu.Instance;
			if (menu == null)
			{
				yield break;
			}

			if (menu.GuideList == null)
			{
				yield break;
			}

			int guideImageId = -1;
			foreach (var info in menu.GuideList)
			{
				if (info.A.GuideType == ConstGuideImage.MIRACLE_GACHA)
				{
					guideImageId = info.A.Id;
					break;
				}
			}

			if (guideImageId <= 0)
			{
				yield break;
			}

			yield return StartCoroutine(this.SetGachaGuideImage(guideImageId, miracleGuideImages));
		}
	}

	private IEnumerator SetGachaGuideImage(int id, Dictionary<int, Texture2D> dict)
	{
		// The banner is added and counted in GachaIndexOffSet right away, hidden with clear
		// sprites until its texture arrives.
		this.scrollList.AddItem(this.guideImage);
		this.GachaIndexOffSet++;

		var obj = this.guideImage.gameObject;
		foreach (SimSprite ss in obj.GetComponentsInChildren<SimSprite>())
		{
			ss.Color = Color.clear;
		}

		var banner = obj.GetComponentInChildren<BannerBase>();
		banner.OnButtonClick = () =>
			{
				SceneLoader.Instance.RequestLoadLevel(HomeMenuController.MenuType.GachaMiracle);
			};

		var sprite = obj.GetComponentInChildren<SimpleSprite>();

		var isLoading = true;
		// Checks the dictionary once per second until the id appears, then sets the texture and
		// shows the sprites.
		while (isLoading)
		{
			if (dict.ContainsKey(id))
			{
				sprite.renderer.material.mainTexture = dict[id];
				foreach (SimSprite ss in obj.GetComponentsInChildren<SimSprite>())
				{
					ss.Color = Color.white;
				}
				isLoading = false;
			}
			yield return new WaitForSeconds(1f);
		}
	}
}
