/*
 * Shows the missions of one area from a pool of ten list items created in CallbackAfterStart. The
 * Setup coroutine fills header texts, loads the needed textures, and then binds up to ten missions
 * into the scroll list. UpdateStep counts down the area's event bonus and switches every listed
 * item to its time-over look when it ends. It also keeps a cloned scroll bar in sync while the
 * panel moves. Item button colliders are switched on only after the "Bring In Forward" transition
 * ends. The static IsBusy flag rejects a second Setup while one is still running.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// ミッション選択
/// </summary>
public class MissionSelectMenu : MenuBase {
	
	public SpriteText areaName;
	public SpriteText completeRatio;
	
	public SpriteText bonusText;
	public GameObject clearObj;
	public UIPanel panel;
	public UIScrollList scrollList;
	public GameObject buttonPrefab;
	public GameObject listItemPrefab;

	public SimpleAtlasSprite banner;
	public ScrollBar scrollBar;
	/// <summary>
	/// Clone made when the menu starts, so other classes given this reference never see null.
	/// </summary>
	private ScrollBar scrollBarClone;
	/// <summary>
	/// Panel transition state from the last frame; it lets the scroll bar be set up once more in
	/// the frame after a transition ends.
	/// </summary>
	private bool befTransition = false;

	public SimSprite prefabCursorDown;
	private SimSprite cursorDown;
	private bool firstMission = false;

	GameObject listItemPoolList;
	List<MissionListItem> listItemList;

	/// <summary>
	/// Event type of the current area, 0 when the area has no bonus event; it picks the bonus text
	/// format.
	/// </summary>
	int MissionEventType = 0;
	private DateTime bonusDateTime = new DateTime();
	bool bonusEnded = false;

	/// <summary>
	/// Found lazily with FindObjectOfType and cached; Awake clears it, so the next Instance call
	/// searches the scene again.
	/// </summary>
	private static MissionSelectMenu instance = null;
	public static MissionSelectMenu Instance
	{
		get
		{
			if ( instance == null ) instance = FindObjectOfType( typeof( MissionSelectMenu ) ) as MissionSelectMenu;
			return instance;
		}
	}

	/// <summary>
	/// True while Setup runs; it is cleared only when Setup reaches its end.
	/// </summary>
	public static bool IsBusy { get; private set; }

	/// <summary>
	/// Fixed local position of the tutorial down-cursor shown for the first mission.
	/// </summary>
	private Vector3 cursorLocalPosition = new Vector3( 169.0f,  -179.0f, -1.3f );
	//レアリティの色
	private Color colorNormal = MenuColor.Normal;
	private Color colorSpecial = MenuColor.Special;

	private List<string> backgrounds = new List<string>();
	private List<int> monsters = new List<int>();
	private void Awake()
	{
		instance = null;
	}

	public override void CallbackAfterStart()
	{
		listItemPoolList = new GameObject( "MissionListItemPoolList" );
		listItemPoolList.transform.parent = gameObject.transform;
		listItemPoolList.transform.localPosition = MenuVector.standbyPos;


		listItemList = new List<MissionListItem>();
		// Ten pooled items is the most Setup can show. An area with 12 missions lists only its
		// first 10.
		for (int i = 0; i < 10; ++i) {
			GameObject listItem = GameObject.Instantiate( listItemPrefab ) as GameObject;
			listItem.transform.parent = listItemPoolList.transform;
			listItem.transform.localPosition = Vector3.zero;

			MissionListItem li = listItem.GetComponentInChildren<MissionListItem>();
			listItemList.Add(li);
		}

		//ここで生成しておかないと、他クラスから参照渡しされた時にnullになる
		scrollBarClone = (ScrollBar)GameObject.Instantiate( scrollBar );
		scrollBarClone.transform.parent = panel.transform;


		if ( panel != null )
		{
			var transition = panel.GetTransition( "Bring In Forward" );
			if ( transition != null )
			{
				transition.AddTransitionEndDelegate( _transition =>
				{
					StartCoroutine( MissionListItemCollierEnable() );
				});
			}
		}
	}

	/// <summary>
	/// The do-while always waits at least one frame, then keeps waiting while the panel is still
	/// transitioning.
	/// </summary>
	IEnumerator MissionListItemCollierEnable()
	{
		do
		{
			yield return null;
		} while ( panel.IsTransitioning );
		
		SetupButtonCollider();
	}

	public override void UpdateStep()
	{
		// ボーナス期間
		if ( !bonusEnded )
		{
			// A default DateTime has zero ticks, so the countdown runs only after Setup has stored
			// an event deadline.
			if ( bonusDateTime.Ticks > 0 )
			{
				TimeSpan span = DateTimeUtility.TimeSpanFromStartToEnd( bonusDateTime );				
				bonusText.Text = DateTimeUtility.GetMissionBonusString( MissionEventType, span );
				bonusEnded	   = span.Ticks <= 0;				
			}
			// bonusEnded then stays true, so SetupToTimeOver runs once per deadline.
			if ( bonusEnded )
			{
				SetupToTimeOver();
			}
		}


		if ( panel.IsTransitioning || ( befTransition == true && panel.IsTransitioning == false ) )
		{
			if ( scrollBarClone != null )
			{
				scrollBarClone.Setup(scrollList,ScrollBar.scrollBarType.Menu);
			}
		}
		befTransition = panel.IsTransitioning;	
	}

	public override void RequestMenuOpen()
	{
		OpenMenu(HomeMenuController.MenuType.MissionSelect);

		// #38152
		if ( firstMission == true )
		{
			if ( cursorDown == null )
			{
				// The cursor is created once and then reused by toggling it active.
				cursorDown = GameObject.Instantiate( prefabCursorDown ) as SimSprite;
			}
			cursorDown.gameObject.SetActive( true );
			cursorDown.transform.localPosition = this.cursorLocalPosition;
		}

		// The transit marker is added only if no value is present, so repeated opens do not
		// overwrite it.
		if(ParamBank.Peek<object>(ParamBank.Key.TransitMissionSelectMenu) == null)
		{
			ParamBank.Put( ParamBank.Key.TransitMissionSelectMenu, ParamBank.Signal );
		}
	}

	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		// The marker is retrieved only when going back to the Mission menu; other destinations
		// leave it in place.
		if(param.NextMenu == HomeMenuController.MenuType.Mission)
		{
			ParamBank.Retrieve<object>(ParamBank.Key.TransitMissionSelectMenu);
		}
		param.Callback( HomeMenuController.Result.Ok, param.NextMenu );
		
		// #38152
		if ( cursorDown != null )
		{
			cursorDown.gameObject.SetActive( false );
		}
		
	}

	/// <summary>
	/// 地域ごとにボーナスアイテムを設定する
	/// </summary>
	public IEnumerator Setup( MessageAreaInfo areaInfo, DateTime eventLimitDateTime)
	{
		// A call made while another Setup is still running is logged and dropped; it does not
		// wait.
		if ( IsBusy )
		{
			Debug.LogError( "MissionSelectMenu.IsBusy is already true!" );
			yield break;
		}

		IsBusy = true;
		
		bool isCompleted = MessageCacheData.IsAreaCompleted(areaInfo);
		int monsterCompleteRatio = MessageCacheData.GetMonsterCompleteRatio(areaInfo);
		
		areaName.Text                = areaInfo.Name;
		completeRatio.Text           = string.Format( StaticMessage.GetMessage( "$_MISSION_MONSTER_GETRATIO" ), monsterCompleteRatio );

		// Event type 0 means no bonus; bonusEnded is set so UpdateStep skips the countdown. The
		// old bonusDateTime is left unused.
		if(0 == areaInfo.EventType )
		{
			MissionEventType = 0;
			bonusText.Text = string.Empty;
			bonusEnded = true;
		}
        else
		{
			MissionEventType = areaInfo.EventType;
			bonusDateTime = eventLimitDateTime;

			TimeSpan span = DateTimeUtility.TimeSpanFromStartToEnd( bonusDateTime );				
			bonusText.Text = DateTimeUtility.GetMissionBonusString( MissionEventType, span );
			bonusEnded = span.Ticks <= 0;
		}

		if(isCompleted)
		{
			// The clear mark is shown or hidden by scale rather than by deactivating it.
			clearObj.transform.localScale = Vector3.one;
		}
		else
		{
			clearObj.transform.localScale = Vector3.zero;
		}

		if (1 == areaInfo.AreaType)
		{
			banner.Color = colorNormal;
		}
		else
		{
			banner.Color = colorSpecial;
		}

		// 表示に必要なテクスチャを読みこむ
		backgrounds.Clear();
		monsters.Clear();

		// Texture names and boss IDs are gathered only for the missions that will be shown; boss
		// IDs of 0 or less are skipped.
		int maxNum = Mathf.Min(areaInfo.Missions.Count, listItemList.Count);
		for (int i = 0; i < maxNum; ++i) 
		{
			MessageMissionInfo mInfo = areaInfo.Missions[i];
			
			backgrounds.Add( mInfo.BackgroundImage );
			if ( mInfo.BossMonsterId > 0 )
				monsters.Add( mInfo.BossMonsterId );
		}
		
		scrollList.ClearList( false );
		// The old rows are detached and released before the texture load is awaited, so the list
		// is empty while loading.
		foreach ( var listItem in listItemList ) listItem.Release();
		
		yield return StartCoroutine( TextureManager.Instance.Load( backgrounds, monsters ) );
	
		for (int i = 0; i < maxNum; ++i) 
		{
			var listItem = listItemList[i];
			listItem.Setup(areaInfo, areaInfo.Missions[i]);

			if(bonusEnded == true)
			{
				listItem.SetupToTimeOver();
			}

			// Rows are added to the scroll list by the item's parent object, which may still be
			// inactive from an earlier release.
			if(((Component)listItem.transform.parent).gameObject.activeSelf == false)
			{
				((Component)listItem.transform.parent).gameObject.SetActive(true);
			}

			scrollList.AddItem( listItem.transform.parent.gameObject );
		}

		scrollList.ScrollToItem( 0, 0 );
		scrollList.PositionItems();
		

		// #38152
		// チュートリアル用の初回ミッション判定
		firstMission = false;
		// The tutorial cursor case is exactly area type 1, area ID 2, with a single mission.
		if ( 1 == areaInfo.AreaType && 
			 2 == areaInfo.AreaId &&
			 1 == areaInfo.Missions.Count ) 
		{
			firstMission = true;
		}

		backgrounds.Clear();
		monsters.Clear();

		IsBusy = false;
	}

	/// <summary>
	/// Each row is expected to have its MissionListItem on a child named "Panel"; rows without one
	/// are skipped silently.
	/// </summary>
	private void SetupToTimeOver()
	{
		for ( int i = 0, max = scrollList.Count; i < max; ++i )
		{
			IUIListObject listItemObject = scrollList.GetItem( i );
			if ( listItemObject != null )
			{
				Transform child = listItemObject.gameObject.transform.Find("Panel");
				if ( child != null )
				{
					MissionListItem listItem = child.gameObject.GetComponent<MissionListItem>();
					if ( listItem != null )
					{
						listItem.SetupToTimeOver();
					}
				}
			}
		}
	}

	/// <summary>
	/// Same row lookup as SetupToTimeOver; it is run only after the bring-in transition finishes.
	/// </summary>
	private void SetupButtonCollider()
	{
		for ( int i = 0, max = scrollList.Count; i < max; ++i )
		{
			IUIListObject listItemObject = scrollList.GetItem( i );
			if ( listItemObject != null )
			{
				Transform child = listItemObject.gameObject.transform.Find("Panel");
				if ( child != null )
				{
					MissionListItem listItem = child.gameObject.GetComponent<MissionListItem>();
					if ( listItem != null )
					{
						listItem.ButtonColliderOn();
					}
				}
			}
		}
	}

	public override void OnBackButton()
	{
		// Going back always retrieves the transit marker, unlike RequestMenuClose, which does so
		// only for the Mission menu.
		ParamBank.Retrieve<object>(ParamBank.Key.TransitMissionSelectMenu);
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Mission);
	}
}
