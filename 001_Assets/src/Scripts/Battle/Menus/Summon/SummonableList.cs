/*
 * Shows a paged 5 × 4 grid of the monsters a summon entry can give. Open requests the entry's
 * monster id list and, on success, asks for this menu; RequestMenuOpen runs DoSetup, which builds
 * the tiles once, computes the page count and fills the first page. IsBusy spans from Open until
 * setup finishes or the request fails, so repeated taps send one request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class SummonableList : MenuBase
{
  public static SummonableList Instance { get; private set; }

  private const int TILES_PER_ROW = 5;
  private const int TILE_ROWS = 4;
  private const float TILE_WIDTH = 112f;
  private const float TILE_HEIGHT = 112f;

  public UIPanel panel;
  public SimSprite headerSprite;
  public GameObject tilePrefab;
  public GameObject tiles;
  public SpriteText pagination;
  public GameObject arrows;

  private MessageSummonInfo summonInfo;
  private List<int> monsterIds;
  private List<SummonableListItem> listItems = new List<SummonableListItem>();
  private int currentPage;
  private int totalPages;

  public static bool IsBusy { get; private set; }

  public override void CallbackAfterStart()
  {
    Instance = this;
    panel.Dismiss();
  }
 
  private IEnumerator DoSetup()
  {
    if (listItems.Count == 0)
    {
      // Tiles are centred: columns at x = -224, -112, 0, 112, 224 and rows at y = 168, 56, -56,
      // -168, with one tile created per frame.
      float x = -224f;
      float y = 168f;

      for (int row = 0; row < TILE_ROWS; row++)
      {
        for (int col = 0; col < TILES_PER_ROW; col++)
        {
          GameObject tileObject = Instantiate(tilePrefab) as GameObject;
          tileObject.transform.parent = tiles.transform;
          tileObject.transform.localPosition = new Vector3(x + (col * TILE_WIDTH), y - (row * TILE_HEIGHT), 0);
          listItems.Add(tileObject.GetComponent<SummonableListItem>());
          yield return null;
        }
      }
    }

    // 45 ids over 20 tiles gives ceil(2.25) = 3 pages; the arrows appear only with more than one
    // page.
    totalPages = Mathf.CeilToInt((float)monsterIds.Count / (float)listItems.Count);
    currentPage = 0;
    arrows.SetActive(totalPages > 1);

    int headerState = SummonMenu.GetSpriteStateFrom(summonInfo);
    headerSprite.SetState(headerState);
    SetupMonsterImages();

    IsBusy = false;

    OpenMenu(HomeMenuController.MenuType.SummonableList);
  }

  private void SetupMonsterImages()
  {
    const int TILES_PER_PAGE = (TILES_PER_ROW * TILE_ROWS);
    int baseOffset = (currentPage * TILES_PER_PAGE);
    int numMonsters = monsterIds.Count;

    for (int i = 0; i < TILES_PER_PAGE; i++)
    {
      int index = i + baseOffset; 
      // Slots past the end get id 0, which hides and disables the tile; on the third page of 45
      // ids, tiles 5 to 19 are blank.
      int monsterId = (index < numMonsters) ? monsterIds[index] : 0;
      listItems[i].Setup(monsterId);
    }

    pagination.Text = String.Format(StaticMessage.GetMessage("$_SUMMON_PAGINATION"), currentPage + 1, totalPages);
  }

  private void OnClose()
  {
    // Returns to the magical or normal summon menu depending on the entry's type.
    HomeMenuController.MenuType menuTo = (HomeMenuController.MenuType)((summonInfo.GachaType == ConstGacha.TYPE_MAGICAL) ? HomeMenuController.MenuType.GachaMagical : HomeMenuController.MenuType.Gacha);
    HomeMenuObserver.RequestMenuBack(menuTo);
  }

  private void OnLeftArrow()
  {
    // Arrows wrap: left from the first page goes to the last, and right from the last goes to the
    // first.
    --currentPage;
    if (currentPage < 0)
    {
      currentPage = totalPages - 1;
    }
    SetupMonsterImages();
  }

  private void OnRightArrow()
  {
    ++currentPage;
    if (currentPage >= totalPages)
    {
      currentPage = 0;
    }
    SetupMonsterImages();
  }

  public static void Open(MessageSummonInfo summonInfo)
  {
    if (IsBusy) { return; }
    IsBusy = true;

    Instance.summonInfo = summonInfo;

    NetworkManager.Controller.AddRequest(
      new MessageGetNormalGachaMonsterListRequest(summonInfo.GachaId),
      (response) =>
      {
        MessageGetNormalGachaMonsterListResponse res = response as MessageGetNormalGachaMonsterListResponse;
        if (res.Result == ResultCode.SUCCESS)
        {
          Instance.monsterIds = res.MonsterInfos;
          HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.SummonableList);
        }
        else
        {
          IsBusy = false;
        }
      });

    NetworkManager.Controller.PostRequest();
  }

  public override void RequestMenuOpen()
  {
    StartCoroutine(DoSetup());
  }
}
