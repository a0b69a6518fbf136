/*
 * Shows one mission-area banner in the mission menu, or a party-mission banner picked by search
 * type. SetUp(MessageAreaInfo) fills in the title, the progress texts and the cleared/new markers,
 * starts the bonus and event countdowns, and passes the background and boss to the base Setup.
 * Update refreshes each countdown every frame until its ended flag is set. SetUp(int) instead uses
 * the fixed party background and boss and opens the party-mission scene when tapped.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System;

public class AreaListItem : BaseMissionListItem
{
	public const string PARTY_MISSION_BG = "mis_bg_25_Partymission1";
	public const int PARTY_MISSION_BOSS = 4013;
	public SpriteText areaTitle;
	public SpriteText missionRatio;
	public SpriteText gemRatio;

	public SpriteText bonusText;
	public SpriteText eventDateText;
	public GameObject eventDate;

	private DateTime bonusDateTime;
	private bool bonusEnded = false;
	private DateTime missionDateTime;
	private bool missionEnded = false;

	private int partySearchType;

	public MessageAreaInfo AreaInfo
	{
		get;
		private set;
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// The ended flags stop per-frame text updates once a countdown reaches zero or is not
		// used.
		if (!bonusEnded)
		{
			UpdateBonusDateTimeText(bonusDateTime);
		}

		if (!missionEnded)
		{
			UpdateMissionDateTimeText(missionDateTime);
		}
	}

	public override void Release()
	{
		// Guarded by AreaInfo, so a second Release does nothing and textures are released only
		// once.
		if (AreaInfo != null)
		{
			AreaInfo = null;

			bonusEnded = true;
			missionEnded = true;

			base.Release();
		}
	}

	public void SetUp(MessageAreaInfo info)
	{
		this.AreaInfo = info;

		this.areaTitle.Text = this.AreaInfo.Name;

		// Only special areas show an event countdown; other areas mark it ended so Update skips
		// it.
		if (info.AreaType == ConstMission.TYPE_SPECIAL)
		{
			this.missionDateTime = DateTimeUtility.LocalTimeAtEnd(info.Limit);

			this.eventDate.gameObject.SetActive(true);
			this.UpdateMissionDateTimeText(this.missionDateTime);
		}
		else
		{
			this.eventDate.gameObject.SetActive(false);
			this.missionEnded = true;
		}

		// With no bonus, the text is cleared and the countdown is stopped.
		if (info.EventType == ConstMission.BONUS_NONE)
		{
			this.bonusText.Text = string.Empty;
			this.bonusEnded = true;
		}
		else
		{
			this.bonusDateTime = DateTimeUtility.LocalTimeAtEnd(info.EventLimit);
			this.UpdateBonusDateTimeText(this.bonusDateTime);
		}

		var isCleared = MessageCacheData.IsAreaCompleted(this.AreaInfo);
		clearedObj.gameObject.SetActive(isCleared);

		// The new marker appears only on normal areas that are not cleared.
		if (info.AreaType == ConstMission.TYPE_NORMAL)
		{
			newObj.gameObject.SetActive(!isCleared);
		}
		else
		{
			newObj.gameObject.SetActive(false);
		}

		// ミッション進捗状況
		int missionCleared = 0;
		// Each mission's IsCleared value is added to the count. For example, 3 missions with
		// values 1, 0, 1 give 2 against TotalMissions.
		foreach (var mission in info.Missions)
		{
			missionCleared += mission.IsCleared;
		}
		missionRatio.Text = string.Format(
			StaticMessage.GetMessage("$_MISSION_AREA_PROGRESS"),
			missionCleared,
			info.TotalMissions);

		// モンスター進捗状況
		var ratio = MessageCacheData.GetMonsterCompleteRatio(this.AreaInfo);
		gemRatio.Text = string.Format(
			StaticMessage.GetMessage("$_MISSION_MONSTER_GETRATIO"),
			ratio);

		base.Setup(info.BackgroundImage, info.BossMonsterId, isCleared);
	}

	public void SetUp(int searchType)
	{
		partySearchType = searchType;
		gemRatio.gameObject.SetActive(false);
		base.Setup(PARTY_MISSION_BG, PARTY_MISSION_BOSS, false);
		// The party color replaces the banner color that the base Setup applied.
		stageBanner.Color = colorParty;

		switch (partySearchType)
		{
		// Search types 1 to 3 pick the banner and description texts; any other value leaves them
		// unchanged.
		case 1:
			areaTitle.Text = StaticMessage.GetMessage("$_PARTYMISSION_BANNER_LOCAL");
			missionRatio.Text = StaticMessage.GetMessage("$_PARTYMISSION_LOCAL_DESC");
			break;
		case 2:
			areaTitle.Text = StaticMessage.GetMessage("$_PARTYMISSION_BANNER_FRIEND");
			missionRatio.Text = StaticMessage.GetMessage("$_PARTYMISSION_FRIEND_DESC");
			break;
		case 3:
			areaTitle.Text = StaticMessage.GetMessage("$_PARTYMISSION_BANNER_WORLD");
			missionRatio.Text = StaticMessage.GetMessage("$_PARTYMISSION_WORLD_DESC");
			break;
		default:
			break;
		}

		bonusText.Text = string.Empty;
		eventDateText.Text = string.Empty;

		clearedObj.gameObject.SetActive(false);
		eventDate.gameObject.SetActive(false);
		newObj.gameObject.SetActive(false);
		imageButton.AddInputDelegate(InputCallback);
	}
		
	void InputCallback(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			SeHandler.Instance.Play(SeID.Decide);

			// The search type is stored in the cache before the scene load, where the
			// party-mission scene can read it.
			MessageCacheData.PartyMissionSearchType = partySearchType;
			SceneLoader.Instance.RequestLoadLevel(HomeMenuController.MenuType.PartyMission, Tips.TipsType.Menu);
		}
	}

	void UpdateBonusDateTimeText(DateTime t)
	{
		// An unset DateTime has 0 ticks, so it is skipped. The ended flag is set once the
		// remaining span is zero or negative.
		if (t.Ticks > 0)
		{
			TimeSpan span = DateTimeUtility.TimeSpanFromStartToEnd(t);
			this.bonusText.Text = DateTimeUtility.GetMissionBonusString(this.AreaInfo.EventType, span);
			this.bonusEnded = span.Ticks <= 0;
		}
	}

	void UpdateMissionDateTimeText(DateTime t)
	{
		if (t.Ticks > 0)
		{
			TimeSpan span = DateTimeUtility.TimeSpanFromStartToEnd(t);
			this.eventDateText.Text = DateTimeUtility.ToDateTimeString(span);
			this.missionEnded = span.Ticks <= 0;
		}
	}

	void OnTap()
	{
		// Passes this area to the "OnButton" handler on the GameObject named "MissionMenu".
		GameObject.Find("MissionMenu").SendMessage("OnButton", this.AreaInfo);
	}

	protected override float GetBossScale(Texture2D tex)
	{
		// Gives larger scales than the base class for the same height threshold. For example, a
		// 512-pixel-tall texture gives 1.754386 here instead of 1.0.
		if (tex.height < 1024)
		{
			return 1.754386f;
		}
		return 2.2222223f;
	}
}
