/*
 * Runs a menu where the player drags owned monsters into material slots and pays rainbow or gold
 * coins to roll a gacha whose tier depends on the lowest material rarity and on whether one or
 * several materials are placed. Opening uses fresh or cached gacha data and then calls Setup,
 * which starts a rotating ticker, pages the sorted monster list into reserve slots and fills the
 * text fields. Each drag or drop recomputes gachaInfo through ApplyDragDropChanged and
 * UpdateAndCheckCoin, which enable the roll button or show the coin warning; UpdateBlackPanel
 * greys out reserve monsters that cannot join the selection. A roll is confirmed by dialog, then
 * sends the roll request followed by a player status update, and the status callback either plays
 * the result and resets the slots or returns to Home. isBusy and canRollMagicalGacha keep a second
 * roll from starting while one is pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;


public class GachaMagicalMenu : GachaMagicalMenuBase
{	
  private const float slideInSpeed = 960f;
  private const float slideOutSpeed = 80f;

  /// <summary>
  /// Plays the roll result after a successful roll, and is asked to return its camera to position
  /// when a roll fails.
  /// </summary>
  public GachaEvent gachaEvent;
	/// <summary>
	/// Icon buttons found under the material slots and then the reserve slots; rebuilt after every
	/// slot refresh so SetButtonActiveSwitch reaches each visible icon.
	/// </summary>
	private List<MonsterIconButton> monsterIconList;

	/// <summary>
	/// Current selection state, recomputed on every drag or drop and replaced by a new instance
	/// after a successful roll; the price text, the confirm dialog and the roll request all read
	/// it.
	/// </summary>
	private MagicalGachaInfo gachaInfo = new MagicalGachaInfo();
	
	/// <summary>
	/// Scratch value reset to 1 before each table lookup, so a monster with no table row counts as
	/// eligible and only a row value of 0 marks it as not covered.
	/// </summary>
	private int magicalFlag = 1;

	//==============================
	// path TextMeshComponents
	//==============================
	public SpriteText ownRainbowCoinText;
	public SpriteText ownCoinText;
	public SpriteText needRainbowCoinText;
	public SpriteText needCoinText;
  public SpriteText monsterNumText;
  public SpriteText pageNumText;
  public SpriteText sortNameText;
  public SpriteText magicalGachaTickerText;

	//==============================
	// path UI
	//==============================
  public UIButton3D monsterListButton; // 「変化の木」編集ボタン
  public SimpleAtlasSprite monsterListImage;

  /// <summary>
  /// Material slots; reservePos holds one page of owned monsters, and blackPanel is indexed in step
  /// with reservePos by ActivateBlackPanel.
  /// </summary>
  public GameObject[] magicalGachaPos;
  public GameObject[] reservePos;
  public GameObject[] blackPanel;
  public UIButton  magicalGachaButton; // ガチャ開始ボタン
  public UIButton[] pageButton;

  //==============================
	// 警告UI
	//==============================
	public UIPanel warningCoin;

	//============================================================
  //ガチャのティッカーメッセージ用
  //============================================================
  private List<string> magicalGachaTickerList = new List<string>();
  /// <summary>
  /// Index of the ticker line shown last; UpdateTickerMessage advances it before displaying and
  /// wraps to 0 after the last entry.
  /// </summary>
  private int gachaTickerIndex = 0;

  public bool canRollMagicalGacha = true;

  /// <summary>
  /// Gacha definition from the server or the cache; its Details give the price and point type for
  /// each magicalGachaType.
  /// </summary>
  private MessageMagicalGachaInfo gacha = new MessageMagicalGachaInfo();

  /// <summary>
  /// Roll response kept by the network callback so the later status-update callback can branch on
  /// its result.
  /// </summary>
  private MessageRollMagicalGachaResponse responseBak;

  private DataMonsterRow monsterData;

	public GachaMagicalMenu(){}

	public override void CallbackAfterStart(){}
	
	/// <summary>
	/// Setup always runs before OpenMenu, in both the cached and the fetched branch, so the ticker
	/// and slots are filled when the menu appears.
	/// </summary>
	public override void RequestMenuOpen()
	{
		// 魔女ガチャ情報更新チェック
    if (MessageCacheData.Expired(MessageCacheData.Key.MagicalGacha))
    {
      NetworkManager.Controller.AddRequest(new MessageGetMagicalGachaListRequest(),
          delegate (BaseMessage _response)
          {
            MessageGetMagicalGachaListResponse response = _response as MessageGetMagicalGachaListResponse;

            if(response.Result == ResultCode.SUCCESS)
            {
              // A GachaId of zero or below is treated as the event having ended: nothing is cached
              // and the dialog's close button reloads Home.
              if(response.MagicalGachas.GachaId > 0)
              {
                MessageCacheData.Add(MessageCacheData.Key.MagicalGacha, response);
                this.gacha = response.MagicalGachas;
                this.Setup();
                this.OpenMenu(HomeMenuController.MenuType.GachaMagical);
              }
              else
              {
                // 開催終了
                ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter();
                param.text = "$_ROLL_GACHA_TIMEOUT";
                param.yesButtonText = "$_CLOSE";
                param.yesButtonCallback = delegate()
                {
                  SceneLoader.Instance.RequestLoadLevel("Home", true, 2, true);
                };

                ModalDialog.Small.Open(param);
              }
            }
          });

      // Sends the queued request; the callback above runs when its response arrives.
      NetworkManager.Controller.PostRequest();
    }
    else
    {
      MessageGetMagicalGachaListResponse response = MessageCacheData.Get<MessageGetMagicalGachaListResponse>(MessageCacheData.Key.MagicalGacha);

      this.gacha = response.MagicalGachas;
      this.Setup();
      this.OpenMenu(HomeMenuController.MenuType.GachaMagical);
    }

	}

	private static ModalDialog.ResponseCallback vb;
	
	/// <summary>
	/// Cancels any drag before leaving, and stores the sort order in MenuSettings so the next Setup
	/// restores it, then reports Ok with the requested next menu.
	/// </summary>
	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
    // ドラッグ中ステータス解除
    MonsterMenuCommon.Instance.CancelDrag();

    MenuSettings.SortOrder = this.SortOrder;

		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}

	public override void UpdateStep(){}

	private bool isBusy = false;

	private void Setup()
	{
		// Clearing isBusy here lets a freshly opened menu roll even if an earlier roll left the
		// flag set.
		isBusy = false;

    if(this.gacha != null)
    {
      DateTime EndAt = DateTimeUtility.FromUnixTimeToLocalTime(this.gacha.EndAt);
      string timeLimit = string.Format(StaticMessage.GetMessage("$_GACHA_TIME_LIMIT"), CommonUtils.FormatDate(EndAt));

      // The time-limit line always comes first, followed by each non-empty explain text in server
      // order.
      this.magicalGachaTickerList.Clear();
      this.magicalGachaTickerList.Add( timeLimit );  
      foreach(string ExplainText in this.gacha.ExplainList)
      {
        if(ExplainText != string.Empty)
        {
          this.magicalGachaTickerList.Add( ExplainText );  
        }
      }
    }

		// ====================================================
		// テロップ文が登録されている場合はスクロールを開始
		// ====================================================
		if(this.magicalGachaTickerList.Count > 0)
		{
			//最初のティッカーは設定した時間で切り替わるためインデックスは初期値から１ヒトツ先のものとする
			this.gachaTickerIndex = this.magicalGachaTickerList.Count - 1;

			// ====================================================
			// ティッカーの初期位置を設定
			// ====================================================
			this.magicalGachaTickerText.transform.localPosition = new Vector3(-256f, 332f, 0f); 
			
			// Stopping by name first keeps a single ticker loop when Setup runs again;
			// StopCoroutine with a string only stops coroutines started with the same string.
			this.StopCoroutine("UpdateTickerMessage");
			this.StartCoroutine("UpdateTickerMessage");
		}

		// 保留から戻ったらソート順が変わっている場合がないか

		if(ParamBank.Retrieve(ParamBank.Key.MagicalGachaReset, true))
		{
			this.SortOrder = MenuSettings.SortOrder;

			List<MonsterInfo> myMonsterList = PlayerDataUtility.PlayerData.PlayerMyMonster.AllMember;

			this.CurrentPage = 1;
			this.ReservePosNum = this.reservePos.Length;
			// Ceiling division: 25 monsters over 10 reserve slots gives 25 / 10 = 2 with remainder
			// 5, so MaxPage becomes 3; with no monsters it stays 0.
			this.MaxPage = myMonsterList.Count / this.ReservePosNum;
			
			if(myMonsterList.Count % this.ReservePosNum > 0)
			{
			  this.MaxPage ++;
			}

		  // Paging buttons are usable only when there is more than one page.
		  bool pageEnable = this.MaxPage > 1 ? true : false;

		  foreach(UIButton button in pageButton)
		  {
		    button.controlIsEnabled = pageEnable;
		  }

			// Roll and list buttons start disabled; ApplyDragDropChanged is what enables them once
			// a valid selection exists.
			this.magicalGachaButton.controlIsEnabled = false;  // ガチャ開始ボタン
			this.warningCoin.Dismiss();
			
			this.monsterListButton.controlIsEnabled = false;  // 「変化の木」編集ボタン
	    this.monsterListImage.SetState(1);

			// ソートを実行
			MonsterMenuUtility.Sort(myMonsterList, this.SortOrder);

			// The list is sorted before it is handed on, and icons and text are set up only
			// afterwards, so the reserve slots and page count reflect the new order.
			UpdatePanelStatus(myMonsterList);

			SetupMonsterIconButton();

			UpdateText();
		}

	}

	/// <summary>
	/// Endless loop that shows the next ticker line every 5 seconds until StopCoroutine is called.
	/// </summary>
	private IEnumerator UpdateTickerMessage()
	{
		while(true)
	  {
	  	if (this.magicalGachaTickerList.Count-1 > this.gachaTickerIndex)
	  	{
	  		this.gachaTickerIndex ++;
	  	}
		  else
	  	{
	  	  this.gachaTickerIndex = 0;
	  	}
    	this.magicalGachaTickerText.Text = this.magicalGachaTickerList[this.gachaTickerIndex];
	  	yield return new WaitForSeconds(5f);
	  }
	}

	private void UpdateText()
	{
		// Owned coin counts are copied into gachaInfo here, and UpdateAndCheckCoin compares prices
		// against these stored values.
		PlayerData playerData = PlayerDataUtility.PlayerData;
		
		if(playerData != null)
		{
			PlayerParameter playerParameter = playerData.PlayerParameter;
			PlayerMyMonsterInfo playerMyMonsterInfo = playerData.PlayerMyMonster; 
		  	
			this.gachaInfo.ownRainbowCoin = playerParameter.RainbowCoin;	// 所有レインボーコイン数

			this.gachaInfo.ownGoldCoin = playerParameter.GoldCoin;	// 所有ゴールドコイン
			
			this.ownRainbowCoinText.Text = playerParameter.RainbowCoinString; // 所持魔石
			this.ownCoinText.Text = playerParameter.GoldCoinString; // 所持ゴールド


			//不足してたら赤字
			this.needRainbowCoinText.Text = SetNeedCoinText(gachaInfo.rainbowCoin, gachaInfo.ownRainbowCoin);

			// With exactly two materials a fixed message replaces the gold price, at a smaller
			// size and shifted position; any other count shows the gold price, red when
			// unaffordable.
			if(this.gachaInfo.materialNum != 2)
			{
  				this.needCoinText.Text = SetNeedCoinText(gachaInfo.goldCoin, gachaInfo.ownGoldCoin);
  				this.needCoinText.SetCharacterSize(17);
  				this.needCoinText.transform.localPosition = new Vector3(83.4895f, -14.63406f, -0.5f);	
			}
			else
			{
				// 贅沢なので一気に減るイメージで
        		this.needCoinText.Text = StaticMessage.GetMessage("$_GACHA_MAGICAL_MSG");
  				this.needCoinText.SetCharacterSize(12);
  				this.needCoinText.transform.localPosition = new Vector3(90f, -14.63406f, -0.5f);	
  		 	}
			
			// けもの追加	
      this.monsterNumText.Text = GetMonsterNumText(playerMyMonsterInfo.MyMonsterInfoList.Count, playerParameter.MonsterBoxMax);
      // Shows the page as current over max, e.g. "2/3".
      this.pageNumText.Text = this.CurrentPage.ToString() + "/" + this.MaxPage.ToString();		
      this.sortNameText.Text = MonsterMenuSortOrder.GetName(this.SortOrder);
		}
	}

	/// <summary>
	/// Wraps the amount in a red colour tag only when the price exceeds the owned amount; "#,0"
	/// groups thousands, so 12000 shows as 12,000 under a culture that uses commas.
	/// </summary>
	private string SetNeedCoinText(int needCoin, int ownCoin)
	{
		if (needCoin > ownCoin)
		{
			return "[#ff0000]" + needCoin.ToString("#,0") + "[#]";
		}
		return needCoin.ToString("#,0");
	}

	/// <summary>
	/// Material-slot buttons are listed before reserve-slot buttons; empty slots are skipped.
	/// </summary>
	private void GetMonsterIconButtonList()
	{
		this.monsterIconList = new List<MonsterIconButton>();
		foreach(GameObject gameObject in this.magicalGachaPos)
		{
			MonsterIconButton button = gameObject.GetComponentInChildren<MonsterIconButton>();
			if(button != null)
			{
				this.monsterIconList.Add(button);
			}
		}

		foreach(GameObject gameObject in this.reservePos)
		{
			MonsterIconButton button = gameObject.GetComponentInChildren<MonsterIconButton>();
			if(button != null)
			{
				this.monsterIconList.Add(button);
			}
		}
	}

	/// <summary>
	/// Returns false only when a detail dialog instance exists and reports itself open.
	/// </summary>
	private bool IsMonsterDetailDialogClosed()
	{
    MonsterDetailDialog dialog = MonsterDetailDialog.Instance;
    if(dialog != null && dialog.Opened) 
    {
			return false;
		}	
		return true;
	}

  private void SetButtonActiveSwitch(bool canTapButton)
  {
    foreach(MonsterIconButton button in this.monsterIconList)
    {
      button.buttonActiveSwitch(canTapButton);
    }
  }

	/// <summary>
	/// Checks run in order: busy flag, open detail dialog, then material count and favorites;
	/// isBusy is set only after all pass, so a rejected tap can simply be retried.
	/// </summary>
	private void OnMagicalGachaButton()
	{
		if(this.isBusy)
		{
			return;
		}

    this.canRollMagicalGacha = IsMonsterDetailDialogClosed();
    if(! this.canRollMagicalGacha)
    {
      // 他のガチャが動いている場合や情報ダイアログ展開中はガチャは回さない
      return ;
    }

    //ドラッグ中断する
    MonsterMenuCommon.Instance.CancelDrag();

    bool selectFavorite = false;

    List<long> uniqueIds = new List<long>();

    List<int> monsterIds = new List<int>();

    // Collects the uid and id of every filled material slot and notes whether any of them is a
    // favorite.
    foreach (GameObject gameObject in this.magicalGachaPos)
    {
      MonsterIconButton button = gameObject.GetComponentInChildren<MonsterIconButton>();
      
      if (button != null)
      {
        if (button.MyMonsterInfo.IsFavorite)
        {
          selectFavorite = true;
        }

        uniqueIds.Add(button.MyMonsterInfo.Uid);

        monsterIds.Add(button.MyMonsterInfo.Id);
      }
    }

    // 素材数が偶数なら実行しない
    if ((uniqueIds.Count % 2) == 0)
    {
      // Zero is even, so an empty selection also stops here; a roll needs 1, 3 or another odd
      // number of materials.
      return;
    }

    // Any favorite among the materials blocks the roll with a message dialog only.
    if(selectFavorite)
    {
      ModalDialog.ResponseParameter paramConfirm = new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_ERROR_MAGICAL_GACHA_FAVORITE"));

      ModalDialog.Small.Open(paramConfirm);

      return;
    }

    //ここから魔女ガチャ処理
	this.isBusy = true;
    // Only the price for the current resource type is non-zero after UpdateAndCheckCoin, so this
    // picks that one.
    int price = this.gachaInfo.resourceType == ConstResourceType.RAINBOW_COIN ? this.gachaInfo.rainbowCoin : this.gachaInfo.goldCoin;
	string Monsterrarity = MonsterViewName.Rarity(gachaInfo.rarity);

    ModalDialogSNS.ResponseParameterSNS paramMagicalGacha = new ModalDialogSNS.ResponseParameterSNS();
    paramMagicalGacha.buttonType = ModalDialog.Button.YesNo;
    paramMagicalGacha.alignmentType = SpriteText.Alignment_Type.Center;
    // The message receives the formatted price with its item name, the raw price, the rarity name
    // twice and the material count.
    paramMagicalGacha.text = string.Format(StaticMessage.GetMessage("$_GACHA_MAGICAL_ROLL_CONFIRM"), 
    							CommonUtils.FormatPrice(price, CommonUtils.GetItemName(this.gachaInfo.resourceType)),
    							price,
    							Monsterrarity,
    							this.gachaInfo.materialNum,
                                Monsterrarity);

    // Declining restores both flags and re-enables the icons that were disabled before the dialog
    // opened.
    paramMagicalGacha.noButtonCallback = delegate()
    {
      this.isBusy = false;
      this.canRollMagicalGacha = true;
      this.SetButtonActiveSwitch(this.canRollMagicalGacha);
    };

	paramMagicalGacha.yesButtonCallback = delegate()
	{
      // Uses the uids captured when the button was pressed, not a fresh read of the slots after
      // confirmation.
      MessageRollMagicalGachaRequest RollMagicalGachaReques = new MessageRollMagicalGachaRequest(gachaInfo.id, uniqueIds, gachaInfo.resourceType, price);

      // 受信されたレスポンスを表示せずに保管
      NetworkManager.Controller.AddRequest(RollMagicalGachaReques,
          delegate (BaseMessage _response)
          {
            MessageRollMagicalGachaResponse param = _response as MessageRollMagicalGachaResponse;
            this.responseBak = param;

            // 期間指定ガチャはサーバ側で抽選結果をリセットするため
            // クライアント側キャッシュはhomeに戻ったタイミングでクリア
            int cacheKey = this.gachaInfo.id * 10 + gachaInfo.magicalGachaType;
            MessageCacheData.SetGachaMonsterInfo(cacheKey, null); 
          });

      // Queued after the roll request and sent by the same PostRequest; this callback branches on
      // responseBak, which the roll callback must already have stored.
      PlayerUpdater.AddRequestMonsterStatus(delegate(bool success)
      {
        if(this.responseBak.Result == ResultCode.SUCCESS)
        {
          // Plays the result with the returned monsters and the material ids, then expires the
          // caches so the next menu opening fetches fresh data.
          this.gachaEvent.Setup(7, this.responseBak.Monsters, null, monsterIds);

          MessageCacheData.SetExpired(MessageCacheData.Key.Gacha);	// 1キャッシュ削除
          MessageCacheData.SetExpired(MessageCacheData.Key.MagicalGacha);	// 1キャッシュ削除
          MessageCacheData.SetExpired(MessageCacheData.Key.Shop);	// ショップ情報
          MessageCacheData.SetExpired(MessageCacheData.Key.ScCharge);	// ショップのチャージ券情報
          
          this.CallbackAfterMagicalGacha();
        }
        else
        {
          // On failure the flags and icons are restored and the camera reset before Home reloads.
          this.isBusy = false;
          this.canRollMagicalGacha = true;
          this.SetButtonActiveSwitch(this.canRollMagicalGacha);
          this.gachaEvent.ReturnCameraPos(); //異常な場合はカメラの位置を戻す
          SceneLoader.Instance.RequestLoadLevel("Home", true, 2, true);
        }
      });

      NetworkManager.Controller.PostRequest();
    };

    // Icons stay disabled while the confirm dialog is open; both dialog buttons re-enable them.
    this.canRollMagicalGacha = false;
    this.SetButtonActiveSwitch(this.canRollMagicalGacha);
    ModalDialog.SNS.Open(paramMagicalGacha);
	}

	/// <summary>
	/// Clears the finished selection: moves the material icons back, rebuilds the reserve data from
	/// the updated monster list, places the icons again and refreshes the text.
	/// </summary>
	private void CallbackAfterMagicalGacha()
	{
    this.isBusy = false;
    this.canRollMagicalGacha = true;
    this.SetButtonActiveSwitch(this.canRollMagicalGacha);

    this.magicalGachaButton.controlIsEnabled = false;
    this.monsterListButton.controlIsEnabled = false; // 「変化の木」編集ボタン
    this.monsterListImage.SetState(1);

    // The new instance zeroes type, count and prices; owned coins are filled again by the
    // UpdateText call at the end.
    gachaInfo = new MagicalGachaInfo();

    MonsterMenuCommon monsterMenuCommon = MonsterMenuCommon.Instance;

    List<GameObject> reverceList = MonsterMenuUtility.GetMonsterButtonList(this.magicalGachaPos);

    foreach(GameObject gameObject in reverceList)
    {
        monsterMenuCommon.RevertHierarchy(gameObject);
    }

    // 保留リストを更新
    List<MonsterInfo> myMonsterList = PlayerDataUtility.PlayerData.PlayerMyMonster.AllMember;
    // Passed empty to OverridePanelStatus; each entry it holds afterwards is inserted with
    // InsertPanelStatus.
    List<MonsterInfo> reserveList = new List<MonsterInfo>();

    this.OverridePanelStatus(myMonsterList, reserveList);

    // 現在選択され保留にないモンスターを追加
    foreach(MonsterInfo _monsterInfo in reserveList)
    {
      this.InsertPanelStatus(_monsterInfo);
    }

    SetupMonsterIconButton();

    UpdateText();
  }

	/// <summary>
	/// Rarity is the lowest among the placed materials and materialNum their count; materials of
	/// rarity 6, 7 and 6 give rarity 6, count 3 and type 4, while a single rarity-5 material gives
	/// type 1.
	/// </summary>
	public override void ApplyDragDropChanged()
	{
    int rarity = 0;
    this.gachaInfo.magicalGachaType = 0;
    this.gachaInfo.materialNum = 0;

    // ドラッグされたモンスターのレアリティに依存
    foreach (GameObject gameObject in this.magicalGachaPos)
    {
      MonsterIconButton button = gameObject.GetComponentInChildren<MonsterIconButton>();
      if (button != null)
      {
        this.gachaInfo.materialNum ++;
        // The zero test takes the first material's rarity as the starting minimum.
        if (rarity == 0 || rarity > button.MyMonsterInfo.Rarity)
        {
          rarity = button.MyMonsterInfo.Rarity;
        }
      }
    }

    // Odd types mean a single material and even types several; any rarity outside 5 to 8 leaves
    // type 0.
    switch(rarity)
    {
      case 5:
        if (this.gachaInfo.materialNum != 1)
        { 
          this.gachaInfo.magicalGachaType = 2;
        }
        else
        {
          this.gachaInfo.magicalGachaType = 1;
        }

        break;
      case 6:
        if (this.gachaInfo.materialNum != 1)
        { 
          this.gachaInfo.magicalGachaType = 4;
        }
        else
        {
          this.gachaInfo.magicalGachaType = 3;
        }
        break;
      case 7:
        if (this.gachaInfo.materialNum != 1)
        { 
          this.gachaInfo.magicalGachaType = 6;
        }
        else
        {
          this.gachaInfo.magicalGachaType = 5;
        }
        break;
      case 8:
        if (this.gachaInfo.materialNum != 1)
        { 
          this.gachaInfo.magicalGachaType = 8;
        }
        else
        {
          this.gachaInfo.magicalGachaType = 7;
        }

        break;
    }
    this.gachaInfo.rarity = rarity;

    if(this.gacha != null)
    {
      this.gachaInfo.id = this.gacha.GachaId;

	  // The first detail whose type matches sets the point type and price; when none matches,
	  // UpdateAndCheckCoin is not called.
	  foreach(MessageMagicalGachaDetailInfo detailInfo in this.gacha.Details)
      {
        if(detailInfo.MagicalGachaType == this.gachaInfo.magicalGachaType)
        {
          // 魔女ガチャ種別ごとの価格と所持資金確認
          this.gachaInfo.resourceType = detailInfo.PointType;

          UpdateAndCheckCoin(this.gachaInfo, detailInfo);
          break;
        }
      }
    }

    // With no materials the button is disabled, the warning hidden and both prices zeroed.
    if (this.gachaInfo.materialNum == 0)
    {
      this.magicalGachaButton.controlIsEnabled = false;
      this.warningCoin.Dismiss();
      this.gachaInfo.goldCoin = 0;
      this.gachaInfo.rainbowCoin = 0;
    }

    // The monster-list button is enabled only with exactly one or three materials.
    if (this.gachaInfo.materialNum == 1 || this.gachaInfo.materialNum == 3)
    {
      this.monsterListButton.controlIsEnabled = true;
      this.monsterListImage.SetState(0);
    }
    else
    {
      this.monsterListButton.controlIsEnabled = false;
      this.monsterListImage.SetState(1);
		}

    // Greying is recomputed with the new type before the texts are refreshed.
    UpdateBlackPanel();

		UpdateText();
	}

	/// <summary>
	/// Zeroes both prices and sets only the one for the resource type; the button is enabled only
	/// with an odd material count and enough coins, and the warning shows only for an odd count
	/// that is short, e.g. price 300 against 250 owned with 3 materials disables the button and
	/// shows the warning.
	/// </summary>
	private void UpdateAndCheckCoin(MagicalGachaInfo info, MessageMagicalGachaDetailInfo detailInfo)
	{
		info.goldCoin = 0;
		info.rainbowCoin = 0;

		if(info.resourceType == ConstResourceType.RAINBOW_COIN)
		{
			info.rainbowCoin = detailInfo.Price;

			if (info.materialNum % 2 == 1)
			{
				if (info.ownRainbowCoin < info.rainbowCoin)
				{
					this.magicalGachaButton.controlIsEnabled = false;
					this.warningCoin.BringIn();
				}
				else
				{
					this.magicalGachaButton.controlIsEnabled = true;
					this.warningCoin.Dismiss();
				}
			}
			else
			{
				this.magicalGachaButton.controlIsEnabled = false;
				this.warningCoin.Dismiss();
			}
		}
		else
		{
			info.goldCoin = detailInfo.Price;
			
			if (info.materialNum % 2 == 1)
			{
				if (info.ownGoldCoin < info.goldCoin)
				{
					this.magicalGachaButton.controlIsEnabled = false;
					this.warningCoin.BringIn();
				}
				else
				{
					this.magicalGachaButton.controlIsEnabled = true;
					this.warningCoin.Dismiss();
				}
			}
			else
			{
				this.magicalGachaButton.controlIsEnabled = false;
				this.warningCoin.Dismiss();
			}
            
		}
	}

	// ソートが有った場合はこちらを通常に変更する
  public override void ReservePageSorted()
  {
    // Re-sorts the list built from the material slots' uids, then replaces the reserve icons and
    // greying and refreshes both labels.
    UpdateReserveMonsterList(this.SortOrder);

    this.UpdateMonsterIconButton();
    this.UpdateBlackPanel();
    
    this.sortNameText.Text = MonsterMenuSortOrder.GetName(this.SortOrder);     

    this.pageNumText.Text = this.CurrentPage.ToString() + "/" + this.MaxPage.ToString();   
  }

  // ページ更新の場合
  public override void ReservePageChanged()
  {
    // A page change keeps the current order and only replaces the icons shown on the new page.
    this.UpdateMonsterIconButton();
    this.UpdateBlackPanel();
    
    this.pageNumText.Text = this.CurrentPage.ToString() + "/" + this.MaxPage.ToString(); 
  }

	// 保留用アイコンの差し替え
	private void SetupMonsterIconButton()
	{
    // Order matters: the icons are freed, the reserve slots refilled, and monsterIconList rebuilt
    // last so it includes the newly placed icons before they are enabled.
    MonsterMenuCommon monsterMenuCommon = MonsterMenuCommon.Instance;

    // 保留位置のオブジェクト差し替え
    monsterMenuCommon.RevertHierarchy();    

    // 残りのスロットを保留リストから充当
    UpdateReserveMonsterIconButton();

    GetMonsterIconButtonList();

		SetButtonActiveSwitch(true);
	}

	// 保留分をリストを並べ替えて反映
	private void UpdateReserveMonsterList(int sortOrder)
	{
    // 選択済みのモンスター
    List<long> monsterUidList = MonsterMenuUtility.GetMonsterUidList(this.magicalGachaPos);
    List<MonsterInfo> myMonsterList = PlayerDataUtility.PlayerData.PlayerMyMonster.GetMonsterList(monsterUidList);

    MonsterMenuUtility.Sort(myMonsterList, sortOrder);
    UpdatePanelStatus(myMonsterList);
	}

  // 画面向けのボタンリスト作成
  private void UpdateMonsterIconButton()
  {
    // 保留側の差し替え
    List<GameObject> reverceList = MonsterMenuUtility.GetMonsterButtonList(this.reservePos);

    MonsterMenuCommon commonScript = MonsterMenuCommon.Instance;

    // 有効化＆階層移動
    foreach(GameObject gameObject in reverceList)
    {
      commonScript.RevertHierarchy(gameObject);
    }

    // 保留位置のオブジェクト差し替え
    this.UpdateReserveMonsterIconButton();

    // gacha側IconButtonの更新
    this.GetMonsterIconButtonList();

    // 選択化ボタン操作
    this.SetButtonActiveSwitch(true);
  }

  /// <summary>
  /// Panels are first all hidden; each reserve icon then has its banner reset and dragging enabled
  /// before the checks, in priority team member, then rarity 4 or lower or a zero table flag, then
  /// rarity differing from the current type's rarity.
  /// </summary>
  private void UpdateBlackPanel()
  {
    int index = 0;

    foreach(GameObject gameObject in this.blackPanel)
    {
      gameObject.SetActive(false);
    }

    // 非素材スロットに登録済みのモンスターアイコンの黒スロット制御
    foreach (GameObject gameObject in this.reservePos)
    {
      MonsterIconButton button = gameObject.GetComponentInChildren<MonsterIconButton>();
      if (button != null)
      {
        button.Image.ResetBannerText();
        button.SetDraggable(true);
        monsterData = DataTableUtility.GetMonsterData(button.MyMonsterInfo.Id);

        magicalFlag = 1;
        if(monsterData != null)
        {
          magicalFlag = monsterData.magical;
        }
        if(button.MyMonsterInfo.TeamMember)  //チームメンバーの場合
        {
          ActivateBlackPanel(index, StaticMessage.GetMessage("$_TEAM"), 
            button);
        }
        else if(button.MyMonsterInfo.Rarity <= 4 
          || magicalFlag == 0)
        {
          //レア度が低かったりガチャの対象じゃない
          ActivateBlackPanel(index, StaticMessage.GetMessage("$_NOTCOVER"), 
            button);
        }
        else
        {//一つでも飾っている素材と違うものが含まれてたら灰色になる
	        // With type 0 (no valid selection) no case matches, so eligible icons stay ungreyed.
	        switch(this.gachaInfo.magicalGachaType)
	        {
	          case 1:
	          case 2:
	            if(button.MyMonsterInfo.Rarity != 5)
	            {
	              ActivateBlackPanel(index, StaticMessage.GetMessage("$_NOTCOVER"), 
                  button);
	            }
	            break;
	      
	          case 3:
	          case 4:
	            if(button.MyMonsterInfo.Rarity != 6)
	            {
	              ActivateBlackPanel(index, StaticMessage.GetMessage("$_NOTCOVER"), 
                  button);
	            }
	            break;
	      
	          case 5:
	          case 6:
	            if(button.MyMonsterInfo.Rarity != 7)
	            {
	              ActivateBlackPanel(index, StaticMessage.GetMessage("$_NOTCOVER"), 
                  button);
	            }
	            break;
	      
	          case 7:
	          case 8:
	            if(button.MyMonsterInfo.Rarity != 8)
	            {
	              ActivateBlackPanel(index, StaticMessage.GetMessage("$_NOTCOVER"), 
                  button);
	            }
	            break;
	        }//swich切替終了
	    }//キャラの条件処理終了
	  }
      // Advances for empty slots too, keeping index aligned with blackPanel.
      index++;

    }
  }

  // 保留分モンスター反映
  private void UpdateReserveMonsterIconButton()
  {
    MonsterMenuCommon monsterMenuCommon = MonsterMenuCommon.Instance; 

    // First panelStatus key on this page: page 2 with 10 slots starts at 10 and covers 10 to 19.
    int monsterIndex = (this.CurrentPage - 1) * this.ReservePosNum;

    foreach(GameObject gameObject in this.blackPanel)
    {
      gameObject.SetActive(false);
    }

    // 保留スロットにモンスターアイコンの登録
    for(int panelIndex = 0; panelIndex < this.ReservePosNum; panelIndex++)
    {
      // A missing key or a null FreeButton leaves the slot empty.
      if(panelStatus.ContainsKey(monsterIndex)) 
      {
        GameObject buttonParts = monsterMenuCommon.FreeButton;

        if(buttonParts != null)
        {
          // アイコンを登録
          buttonParts.SetActive(true);

          buttonParts.transform.parent = this.reservePos[panelIndex].transform;
          buttonParts.transform.localPosition = MenuVector.localPos;

          // ボタン管理上の差し替え
          MonsterInfo monsterInfo = panelStatus[monsterIndex];

          MonsterIconButton button = buttonParts.GetComponent<MonsterIconButton>();
          button.SetupImages(monsterInfo);
  
          // 暗幕処理
          monsterData = DataTableUtility.GetMonsterData(monsterInfo.Id);

          magicalFlag = 1;
          if(monsterData != null)
          {
            magicalFlag = monsterData.magical;
          }
          if(monsterInfo.TeamMember)  //チームメンバーの場合
          {
            ActivateBlackPanel(panelIndex, StaticMessage.GetMessage("$_TEAM"), 
              button);
          }
          else if(monsterInfo.Rarity <= 4 
            || magicalFlag == 0)
          {
            ActivateBlackPanel(panelIndex, StaticMessage.GetMessage("$_NOTCOVER"), 
              button);
          }
        }
      }
      monsterIndex ++;
    }
  }

  /// <summary>
  /// index must be a reserve slot index, since it selects from blackPanel; the icon also stops
  /// being draggable.
  /// </summary>
  private void ActivateBlackPanel(int index, string text,
           MonsterIconButton button) 
  {
    this.blackPanel[index].SetActive(true);

    button.Image.SetupBannerText(text);

    button.SetDraggable(false);
  }
	
	/// <summary>
	/// Hands the gacha id, current type and material monster ids to the list menu through
	/// ParamBank, then requests that menu.
	/// </summary>
	private void OnMonsterListButton()
	{
		List<int> monsterIds = new List<int>();

		foreach (GameObject gameObject in this.magicalGachaPos)
		{
		  MonsterIconButton button = gameObject.GetComponentInChildren<MonsterIconButton>();
		  if (button != null)
		  {
		    monsterIds.Add(button.MyMonsterInfo.Id);
		  }
		}
		ParamBank.Put(ParamBank.Key.GachaMonsterListInfo, new GachaMonsterListParameter(this.gachaInfo.id, 7, 0, this.gachaInfo.magicalGachaType, monsterIds));
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.GachaMonsterList);
	}

	//============================================================
  // ガチャのティッカー情報
  //============================================================
  private enum tickerStatus
  {
    start = 0,
    slidein,
    wait,
    slideout,
    stop,
  }
	
	

	//============================================================
  // Magicガチャ情報格納
  //============================================================
  private class MagicalGachaInfo
  {
    public int id = 0;
    public int rarity = 0;
    public int magicalGachaType = 0; // ガチャの基本になる☆ランク
    public int materialNum = 0; // 何連になるか数値格納
    public int resourceType = 101;
    /// <summary>
    /// After UpdateAndCheckCoin at most one of the two prices is non-zero, matching resourceType.
    /// </summary>
    public int rainbowCoin = 0;
    public int goldCoin = 0;
    public int ownRainbowCoin = 0;
    public int ownGoldCoin = 0;

  }
}
