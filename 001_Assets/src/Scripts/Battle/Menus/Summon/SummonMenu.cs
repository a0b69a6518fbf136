/*
 * Drives the summon screen. Opening posts a summon-list request, SetupUI fills up to five tabs
 * from the cached response, and Show renders one entry's header, price buttons, billboard, coin
 * count and countdown. PerformSummon queues the roll, a fresh list and a monster-status request
 * and posts them together; the status callback sets up or cancels the result demo and redraws the
 * UI. isLoading, together with the billboard's busy state, blocks tab taps, the contents list and
 * the summon buttons while this is in flight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class SummonMenu : MenuBase
{
  public static SummonMenu Instance { get; private set; }

  /// <summary>
  /// Summon buttons sit at x = -145 and +145; tabs sit at x = 0, 123, 246, 369 and 492.
  /// </summary>
  private const int SUMMON_BUTTON_OFFSET = 145;
  private const int TAB_OFFSET = 123;

  public UIPanel panel;
  public GameObject buttons;
  public GameObject buttonPrefab;
  public GameObject tabs;
  public GameObject tabPrefab;
  public SimSprite headerSprite;
  public SpriteText headerText;
  public SummonBillboard billboard;
  public GameObject availableContainer;
  public SimSprite availableCoinSprite;
  public SpriteText availableCoinText;
  public SimSprite timerSprite;
  public SpriteText timerText;
  public UIButton contentsButton;
  public UIButton magicSummonButton;
  public GameObject summonableListPrefab;

  private SummonButton summonOnce;
  private SummonButton summonMultiple;
  private MessageSummonInfo selectedSummonInfo;
  private bool isLoading;
  /// <summary>
  /// Time the latest successful summon list arrived; each entry's EndAt is counted in seconds from
  /// here.
  /// </summary>
  private DateTime summonListReceivedAt = System.DateTime.Now;
  private DateTime expiresAt = System.DateTime.Now;
  private List<SummonTab> summonTabs = new List<SummonTab>();

  /// <summary>
  /// False before the menu has started; otherwise true while a load or roll is pending or the
  /// billboard is busy.
  /// </summary>
  public static bool IsBusy
  {
    get
    {
      return (Instance != null) && (Instance.isLoading || Instance.billboard.IsBusy);
    }
  }

  protected override string PlacementTag
  {
    get { return "summoning_menu"; }
  }

  private void OnContentsButton()
  {
    if (IsBusy)
    {
      return;
    }

    SummonableList.Open(selectedSummonInfo);
  }

  private void OnMagicSummon()
  {
    SceneLoader.Instance.RequestLoadLevel(HomeMenuController.MenuType.GachaMagical);
  }

  public void OnSummonButton(MessageSummonPriceInfo priceInfo)
  {
    if (IsBusy)
    {
      return;
    }
    // The slot check is skipped when the selected entry uses the rainbow coin; priceInfo.Count is
    // the number of slots checked.
    if (selectedSummonInfo.ResourceType != ConstResourceType.RAINBOW_COIN)
    {
      if (!MonsterTeamUtility.CheckMonsterSlotsAvailable(priceInfo.Count))
      {
        return;
      }
    }

    int price = priceInfo.Price;
    int selectedResource = priceInfo.ResourceType;

    // Paid rolls check the stock of the price's own resource and ask for confirmation, with the
    // dialog's No calling OnSummonCancelled; a price of 0 rolls at once.
    if (price > 0)
    {
      if (PlayerDataUtility.PlayerParameter.GetNumResources(selectedResource) < price)
      {
        NotifyInsufficientResources(priceInfo);
      }
      else
      {
        ModalDialog.Small.Open(new ModalDialog.ResponseParameter(
          ModalDialog.Button.YesNo, String.Format(StaticMessage.GetMessage("$_GACHA_ROLL_CONFIRM"), CommonUtils.FormatPrice(price, selectedResource)),
          StaticMessage.GetMessage("$_GACHA_BUTTON_DO"),
          StaticMessage.GetMessage("$_CANCEL"),
          () => { StartCoroutine(PerformSummon(priceInfo)); },
          OnSummonCancelled));
      }
    }
    else
    {
      StartCoroutine(PerformSummon(priceInfo));
    }
  }

  public override void RequestMenuOpen()
  {
    StartCoroutine(PrepareToOpen());
  }

  public override void CallbackAfterDismiss()
  {
    billboard.Release();
    billboard.gameObject.SetActive(false);
  }

  public override void CallbackAfterStart()
  {
    Instance = this;

    // The two summon buttons and five tabs are built once here and reused on every open.
    panel.Dismiss();
    summonOnce = createSummonButton(-1);
    summonMultiple = createSummonButton(1);

    const int MAX_TABS = 5;
    for (int i = 0; i < MAX_TABS; i++)
    {
      createTab();
    }
  }

  private SummonButton createSummonButton(int side)
  {
    GameObject go = Instantiate(buttonPrefab) as GameObject;
    go.transform.parent = buttons.transform;
    go.transform.localPosition = new Vector3(side * SUMMON_BUTTON_OFFSET, 0f, 0f);
    return go.GetComponent<SummonButton>();
  }

  private void createTab()
  {
    GameObject go = Instantiate(tabPrefab) as GameObject;
    go.transform.parent = tabs.transform;
    go.transform.localPosition = new Vector3(summonTabs.Count * TAB_OFFSET, 0f, 0f);
    summonTabs.Add(go.GetComponent<SummonTab>());
  }

  private IEnumerator PrepareToOpen()
  {
    AddGetSummonListRequest();
    // SetupUI reads the cache, which the list callback replaces only on success.
    yield return StartCoroutine(ServerConnection.PostRequest());
    SetupUI();

    OpenMenu(HomeMenuController.MenuType.Gacha);
  }

  private void SetupUI()
  {
    MessageGetSummonListResponse summonList = MessageCacheData.Get<MessageGetSummonListResponse>(MessageCacheData.Key.Summon);
    if (summonList == null)
    {
      return;
    }

    int numSummonInfo = summonList.Summons.Count;
    // With 3 entries, tabs 0 to 2 are set up and tabs 3 and 4 hidden; entries past the fifth get
    // no tab.
    for (int i = 0; i < summonTabs.Count; i++)
    {
      if (i < numSummonInfo)
      {
        summonTabs[i].Setup(summonList.Summons[i]);
      }
      else
      {
        summonTabs[i].gameObject.SetActive(false);
      }
    }

    // Keeps the previously selected gacha type if the refreshed list still has it, otherwise falls
    // back to the first entry.
    MessageSummonInfo first = null;
    if (selectedSummonInfo != null)
    {
      foreach (var info in summonList.Summons)
      {
        if (selectedSummonInfo.GachaType == info.GachaType)
        {
          first = info;
          break;
        }
      }
    }
    if (first == null)
    {
      first = summonList.Summons[0];
    }

    Show(first);
  }

  public void Show(MessageSummonInfo summonInfo)
  {
    selectedSummonInfo = summonInfo;

    foreach (SummonTab tab in summonTabs)
    {
      // Tabs never set up keep a null entry and are skipped; the rest compare by reference, which
      // matches because SetupUI passes an object from the same list the tabs were set up from.
      if (tab.summonInfo != null)
      {
        tab.SetSelected(tab.summonInfo == summonInfo);
      }
    }
    headerSprite.SetState(GetSpriteStateFrom(summonInfo));
    headerText.Text = summonInfo.Message;
    // Magical entries show only the button leading to the magical summon menu.
    bool isMagical = (summonInfo.GachaType == ConstGacha.TYPE_MAGICAL);
    magicSummonButton.gameObject.SetActive(isMagical);
    summonOnce.gameObject.SetActive(!isMagical);
    summonMultiple.gameObject.SetActive(!isMagical);
    contentsButton.gameObject.SetActive(summonInfo.ShowSeeAll);
    if (!isMagical)
    {
      summonOnce.Setup(summonInfo.SinglePrice);
      summonMultiple.Setup(summonInfo.MultiplePrice);
    }
    billboard.gameObject.SetActive(true);
    billboard.Setup(summonInfo.FeaturedMonsterIds);
    UpdateAvailableCoins();
    // EndAt of 0 or less hides the timer; received at T with EndAt 3600, the countdown ends at T
    // plus one hour.
    bool hasExpiration = summonInfo.EndAt > 0;
    if (hasExpiration)
    {
      expiresAt = summonListReceivedAt.AddSeconds(summonInfo.EndAt);
    }
    timerSprite.gameObject.SetActive(hasExpiration);

    AnalyticsManager.SummonOpened(summonInfo);
  }

  public IEnumerator PerformSummon(MessageSummonPriceInfo priceInfo)
  {
    // Set before any waiting and cleared only in the monster-status callback, so taps stay blocked
    // for the whole roll.
    isLoading = true;

    yield return StartCoroutine(GachaUtility.PrepareDemo());

    InputBlocker.Instance.TimerLock(1.0f);
    AnalyticsManager.Summon(selectedSummonInfo.GachaType, selectedSummonInfo.GachaId, priceInfo.Count, priceInfo.ResourceType, priceInfo.Price);

    MessageRollGachaResponse summonResponse = null;
    var request = new MessageRollGachaRequest(selectedSummonInfo.GachaId, priceInfo.Count, priceInfo.ResourceType, 0, priceInfo.Price);
    // The status callback reads summonResponse, so it relies on this roll request, queued first,
    // having its callback run before it.
    NetworkManager.Controller.AddRequest(request, (response) =>
    {
      summonResponse = response as MessageRollGachaResponse;
    });

    AddGetSummonListRequest();

    PlayerUpdater.AddRequestMonsterStatus((success) =>
    {
      if (summonResponse.Result == ResultCode.SUCCESS)
      {
        LogMonsterResults(summonResponse.Monsters);

        // The price goes back to the demo only if undiscounted, in the entry's own resource and
        // still affordable: 50 of 50 with 60 left qualifies, 30 of 50 does not.
        bool useNextPrice = ((priceInfo.Price == priceInfo.FullPrice) &&
                             (priceInfo.ResourceType == selectedSummonInfo.ResourceType) &&
                             (priceInfo.Price <= PlayerDataUtility.PlayerParameter.GetNumResources(priceInfo.ResourceType)));

        GachaUtility.Demo.Setup(selectedSummonInfo.GachaType, summonResponse.Monsters, useNextPrice ? priceInfo : null, false);
        ShopManager.Flush();

        // A free roll clears bit 11 of the cached status flags in place; nothing changes if no
        // status is cached.
        if (priceInfo.Price == 0)
        {
          // Reset the FREE summoning flag.
          var status = MessageCacheData.Get<MessageGetStatusResponse>(MessageCacheData.Key.News);
          if (status != null)
          {
            status.Flags = BitUtility.Reset(status.Flags, 11);
          }
        }
      }
      else
      {
        GachaUtility.Demo.ReturnCameraPos();
      }

      // Runs on success and failure alike, after the list request queued above has had its chance
      // to refresh the cache.
      SetupUI();
      isLoading = false;
    });

    yield return StartCoroutine(ServerConnection.PostRequest());
  }

  private void LogMonsterResults(List<MessageMonsterInfo> monsters)
  {
    if (monsters != null)
    {
      foreach (var monster in monsters)
      {
        AnalyticsManager.BenefitMonsterGranted(monster, AnalyticsManager.BenefitSource.SUMMON);
      }
    }
  }

  private void NotifyInsufficientResources(MessageSummonPriceInfo priceInfo)
  {
    ModalDialog.ResponseParameter parameter = null;
    // Code 100 offers a buy button that ends the busy state and opens the shop; 103, 102 and 106
    // show one message; other codes only log and open no dialog.
    switch (priceInfo.ResourceType)
    {
      case 100:
        parameter = new ModalDialog.ResponseParameter(
          ModalDialog.Button.YesNo, StaticMessage.GetMessage("$_GACHA_LACK_RAINBOW_COIN"),
          StaticMessage.GetMessage("$_GACHA_BUY"),
          StaticMessage.GetMessage("$_CANCEL"),
          () => {
            OnSummonCancelled();
            HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Shop);
          },
          OnSummonCancelled);
        break;
      case 103:
        parameter = new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_GACHA_LACK_FRIENDSHIP_COIN"), OnSummonCancelled);
        break;
      case 102:
        parameter = new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_GACHA_LACK_PURPLE_COIN"), OnSummonCancelled);
        break;
      case 106:
        parameter = new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_GACHA_LACK_PVP_COIN"), OnSummonCancelled);
        break;

      default:
        Debug.Log("Resource Type Error:" + priceInfo.ResourceType);
        break;
    }

    if (parameter != null)
    {
      ModalDialog.Small.Open(parameter);
    }
  }

  private void OnSummonCancelled()
  {
    isLoading = false;
  }

  private void UpdateAvailableCoins()
  {
    availableCoinText.Text = CommonUtils.FormatNumber(PlayerDataUtility.PlayerParameter.GetNumResources(selectedSummonInfo.ResourceType));
    availableCoinSprite.SetState(SummonButton.GetCoinStateFromType(selectedSummonInfo.ResourceType));

    // Centres the coin readout: width starts at SPRITE_SIZE 21, adds every child text's width, and
    // the container moves left by half; text 40 wide gives 61 and x = -30.5.
    const int SPRITE_SIZE = 21;
    float width = SPRITE_SIZE;
    foreach (var text in availableContainer.GetComponentsInChildren<SpriteText>())
    {
      width += text.GetWidth(text.Text);
    }
    availableContainer.transform.localPosition = new Vector3(-width / 2, availableContainer.transform.localPosition.y, availableContainer.transform.localPosition.z);
  }

  public override void UpdateStep()
  {
    // The timer is hidden for entries without an expiration, so the countdown is only refreshed
    // when it would be seen.
    if ((selectedSummonInfo != null) && timerSprite.gameObject.activeSelf)
    {
      TimeSpan timeSpan = DateTimeUtility.TimeSpanFromStartToEnd(expiresAt);
      timerText.Text = DateTimeUtility.ToDateTimeString(timeSpan);
    }
  }

  private void AddGetSummonListRequest()
  {
    NetworkManager.Controller.AddRequest(new MessageGetSummonListRequest(), (response) =>
    {
      var getSummonList = response as MessageGetSummonListResponse;
      if (getSummonList.Result == ResultCode.SUCCESS)
      {
        summonListReceivedAt = System.DateTime.Now;
        MessageCacheData.Add(MessageCacheData.Key.Summon, getSummonList);
      }
    });
  }

  /// <summary>
  /// Maps a gacha type to a sprite state shared by tabs, the header and the summonable list; an
  /// unknown type logs an error and returns 0.
  /// </summary>
  public static int GetSpriteStateFrom(MessageSummonInfo summonInfo)
  {
    switch (summonInfo.GachaType)
    {
    case 10:
      return 0;
    case 2:
      return 1;
    case 1:
      return 2;
    case 4:
      return 3;
    case 11:
      return 4;
    case 7:
      return 5;
    default:
      Debug.LogError("Unsupported Summon type: " + summonInfo.GachaType);
      return 0;
    }
  }
}
