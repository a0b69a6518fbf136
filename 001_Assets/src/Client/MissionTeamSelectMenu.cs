/*
 * Drives the team-selection screen shown before a mission starts. When the menu opens it collects
 * the teams with every slot filled, restores the last chosen team and draws it with UpdateView.
 * UpdateView fills the five monster icons, the leader and helper skill names, the cost, the
 * stamina and experience text and the special-effect list. The next and previous buttons step
 * through the collected teams and write the choice back to MessageCacheData. The start button
 * passes the chosen team number to AcceptCallback, and closing the menu fires CancelCallback;
 * either one is cleared once it is used.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/**
 * チーム編成メニュー.
 */
public class MissionTeamSelectMenu : MenuBase
{
	/// <summary>
	/// Set by the caller before the menu opens. It receives the real team number, not the position
	/// in teamIndexList, and is cleared after one use or when the menu closes.
	/// </summary>
	public System.Action<int> AcceptCallback = null;
	public System.Action CancelCallback = null;
	
	public GameObject monsterIconButtonPrefab = null;
	public SpriteText costText = null;
	public SpriteText leaderEffectText = null;
	public SpriteText helperEffectText = null;
	public SpriteText missionInfoText = null;
	public SpriteText teamNumText = null;
	/// <summary>
	/// One parent node per icon slot; CallbackAfterStart reads five entries.
	/// </summary>
	public GameObject[] buttonNode;
	
	public UIStateToggleBtn costButton = null;
	public UIButton[] selectButton = null;
	/// <summary>
	/// Five icons created once in CallbackAfterStart and reused on every redraw.
	/// </summary>
	private List<MonsterIconButton> buttonIcon = null;
	
	public UIPanel teamPanel;
	/// <summary>
	/// Position inside teamIndexList, not a team number: with valid teams [0, 2, 3], a value of 1
	/// means team 2.
	/// </summary>
	private int selectedTeamIndex;
	/// <summary>
	/// Team numbers whose every member id is non-zero, in ascending order; rebuilt each time the
	/// menu opens.
	/// </summary>
	private List<int> teamIndexList;
	
	public GameObject specialEffectPanel = null;
	public UIScrollList specialEffectScrollList = null;
	public GameObject specialEffectListItem = null;
	public GameObject specialEffectScrollBar = null;
	public ScrollBar scrollBar = null;
	
	private const int LEVEL_MODE = 0;
	private const int EQUIP_MODE = 1;
	
	private static Color ENABLED_COLOR = new Color(255f / 255f, 0f, 150f / 255f, 1f);
	private static Color DISABLED_COLOR = new Color(188f / 255f, 167f / 255f, 135f / 255f, 1f);
	
	public static MissionTeamSelectMenu Instance
	{
		get { return FindObjectOfType(typeof(MissionTeamSelectMenu)) as MissionTeamSelectMenu; }
	}
	
	public override void CallbackAfterStart()
	{
		buttonIcon = new List<MonsterIconButton>();
		// Creates the five slot icons, so buttonNode needs at least five entries.
		for (int i = 0; i < 5; i++)
		{
			var go = Instantiate(monsterIconButtonPrefab) as GameObject;
			go.transform.parent = buttonNode[i].transform;
			go.transform.localPosition = MenuVector.localPos;
			
			var button = go.GetComponentInChildren<MonsterIconButton>();
			buttonIcon.Add(button);
		}
		//specialEffectScrollListBar
		var bar = Instantiate(specialEffectScrollBar) as GameObject;
		// The bar is placed beside the list, under the list's parent, rather than inside the
		// scrolling content.
		bar.transform.parent = specialEffectScrollList.transform.parent.transform;
		scrollBar = bar.GetComponent<ScrollBar>();
	}
	public override void RequestMenuOpen()
	{
		// チーム0が空だったらリセット.
		if(MonsterTeamUtility.IsEmpty())
		{
			MonsterTeamUtility.Reset(PlayerDataUtility.My1stTeam);
		}
		
		teamIndexList = new List<int>();
		for(int i = 0; i < MonsterTeamUtility.MAX_TEAM_NUM; i++)
		{
			//* 通常パーティ.
			GenericPair<long, List<long>> teamInfo = MonsterTeamUtility.GetTeamInfo(i);
			
			// A single zero id anywhere in the team leaves that team out of the selectable list.
			bool isValid = true;
			foreach (long monsterUniqueId in teamInfo.B)
			{
				if (monsterUniqueId == 0)
				{
					isValid = false;
				}
			}

			if (isValid)
			{
				teamIndexList.Add(i);
			}
		}
		
		// Paging buttons are enabled only when there are at least two teams to switch between.
		bool enable = 1 < teamIndexList.Count;
		foreach (var select in selectButton)
		{
			select.controlIsEnabled = enable;
		}
		
		// Restores the cached team if it is still valid and falls back to the first valid team
		// otherwise. For example, valid teams [0, 3] with cached team 3 give position 1.
		selectedTeamIndex = 0;
		for (int i = 0; i < teamIndexList.Count; ++i)
		{
			if (MessageCacheData.SelectedTeamIndex == teamIndexList[i])
			{
				selectedTeamIndex = i;
				break;
			}
		}
		// Indexing here needs at least one valid team in the list.
		MessageCacheData.SelectedTeamIndex = teamIndexList[selectedTeamIndex];
		
		// COST表示はリセット.
		costButton.SetToggleState(0);
		
		UpdateView(teamIndexList[selectedTeamIndex]);
		
		OpenMenu(HomeMenuController.MenuType.MissionTeamSelect);
	}

	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		// The cancel callback fires at most once; the accept callback is dropped too, so a stale
		// start handler cannot run after the menu closes.
		if (CancelCallback != null)
		{
			CancelCallback();
			CancelCallback = null;
		}
		AcceptCallback = null;
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}
	
	private void UpdateView(int teamIndex)
	{
		// The team includes the helper, so count can cover the helper slot and must not exceed the
		// five icons.
		MonsterTeamInfo monsterTeam = PlayerDataUtility.PlayerData.PlayerMyTeam.GetMyTeamWithHelper(teamIndex);
		
		// Starts at 1, meaning no bonus; the leader's and a friend helper's experience bonuses are
		// added to it.
		float expMagnificationRatio = 1f;
		var count = monsterTeam.Count();
		for (int i = 0; i < count; ++i)
		{
			MonsterInfo monster = monsterTeam.GetMonster(i);
			
			// モンスターボタンに表示.
			buttonIcon[i].SetupImages(monster);
			buttonIcon[i].SetDraggable(false);
			// The icon text follows the current toggle state, so a redraw keeps showing cost or
			// level as chosen.
			if (costButton.StateNum == EQUIP_MODE)
			{
				buttonIcon[i].Image.SetupCostText(monster.Cost);
			}
			else
			{
				buttonIcon[i].Image.SetupLevelText(monster.Level);
			}
			
			// リーダー効果を表示.
			if (monster.Leader)
			{
				// リーダースキルを覚えている場合.
				if (monster.HasLeaderSkill)
				{
					leaderEffectText.Text = monster.LeaderSkill.name;
					expMagnificationRatio += GetExpMagnificationRatio(monster.LeaderSkillId);
				}
				else
				{
					leaderEffectText.Text = StaticMessage.GetMessage("$_LEADER_SKILL_NONE");
				}
			}
		}
		
		// ヘルパーモンスターのリーダー効果を表示.
		MessageMonsterInfo helperInfo = MessageCacheData.Helper.Monster;
		DataMonsterRow helperMonsterData = DataTableUtility.GetMonsterData(helperInfo.MonsterId);

		// コスト表示.
		int deductCost = monsterTeam.GetTotalCost() - helperMonsterData.cost;
		costText.Text = string.Format("{0}/{1}", deductCost, PlayerDataUtility.PlayerParameter.CostMax);

		// A helper's leader skill counts toward the experience bonus only when the helper is a
		// friend.
		if(MessageCacheData.Helper.IsFriend == 1) // フレンドの場合.
		{
			DataLeaderSkillRow leaderSkillData = DataTableUtility.GetLeaderSkillData(helperMonsterData.leader_skill_id);
			if (leaderSkillData != null)
			{
				helperEffectText.Text = leaderSkillData.name;
				expMagnificationRatio += GetExpMagnificationRatio(helperMonsterData.leader_skill_id);
			}
			else
			{
				helperEffectText.Text = StaticMessage.GetMessage("$_HELPER_SKILL_NONE");
			}
		}
		else
		{
			helperEffectText.Text = StaticMessage.GetMessage("$_HELPER_NOT_FRIEND");
		}

		
		// 消費スタミナを表示.
		MissionRaidSelectParameter selectRaidMission = ParamBank.Peek<MissionRaidSelectParameter>(ParamBank.Key.SelectRaidMission, null);
		bool selectPartyMission = ParamBank.Peek<bool>(ParamBank.Key.SelectPartyMission, false);
		bool selectPvpMission = MissionUtils.IsPvpMissionSelected();

		missionInfoText.Text = GetMissionInfoText(selectRaidMission, selectPartyMission, selectPvpMission, expMagnificationRatio);
	
		UpdateSpecialEffects(monsterTeam, selectRaidMission, selectPartyMission);

		// チーム表示.
		if (teamIndex > 0)
		{
			teamNumText.Text = string.Format(StaticMessage.GetMessage("$_MONSTER_TEAM_SUB"), teamIndex);
		}
		else
		{
			teamNumText.Text = StaticMessage.GetMessage("$_MONSTER_TEAM_MAIN");
		}
	}

	/// <summary>
	/// Gives the experience bonus as a fraction that is added to the ratio. Only the two listed
	/// skill ids count: an effect of 50 returns 0.5, which raises a ratio of 1 to 1.5. Any other
	/// skill, or a missing data row, returns 0.
	/// </summary>
	float GetExpMagnificationRatio(int leader_skill_id)
	{
		// 経験値増加の効果ID.
		const int EXP_BONUS_SKILL_ID = 172;
		const int EXP_MISSION_BONUS_SKILL_ID = 194;
		
		if(leader_skill_id == EXP_BONUS_SKILL_ID || leader_skill_id == EXP_MISSION_BONUS_SKILL_ID)
		{
			DataLeaderSkillRow leaderSkillData = DataTableUtility.GetLeaderSkillData(leader_skill_id);
			if(leaderSkillData != null)
			{
				return (float)leaderSkillData.effect * 0.01f;
			}
		}
		return 0;
	}

	/// <summary>
	/// Picks the text by priority: raid first, then party, then PVP, then a normal mission.
	/// </summary>
	string GetMissionInfoText(MissionRaidSelectParameter selectRaidMission, bool selectPartyMission, bool selectPvpMission, float expMagnificationRatio)
	{
		if (selectRaidMission != null)
		{
			int useSpNum = 0;
			int limitSec = 0;
			if (selectRaidMission.AggressiveAttack)
			{
				// 積極攻撃
				useSpNum = MessageCacheData.RaidAttackTypeInfo[ConstRaidBoss.ATTACK_AGGRESSIVE].UseActionResourceNum;
				limitSec = MessageCacheData.RaidAttackTypeInfo[ConstRaidBoss.ATTACK_AGGRESSIVE].TimeLimit;
			}
			else
			{
				// 通常攻撃
				useSpNum = MessageCacheData.RaidAttackTypeInfo[ConstRaidBoss.ATTACK_PASSIVE].UseActionResourceNum;
				limitSec = MessageCacheData.RaidAttackTypeInfo[ConstRaidBoss.ATTACK_PASSIVE].TimeLimit;
			}
			
			// Only the minute and second fields are shown, so 90 seconds reads "01:30" and any
			// whole hours are left out.
			System.TimeSpan limitTime = new System.TimeSpan(0, 0, limitSec);
			string restTimeText = string.Format("{0:D2}:{1:D2}", limitTime.Minutes, limitTime.Seconds);
			return string.Format(StaticMessage.GetMessage("$_TEAMSELECT_USE_GUTS"), useSpNum, restTimeText);
		}
		else if (selectPartyMission)
		{
			int useSpNum = MessageCacheData.PartyMissionEvent.Stamina;
			int getExpNum = MessageCacheData.PartyMissionPanel.Exp;

			// With a bonus, the experience is scaled and rounded and the "_UP" message is used.
			// For example, 200 experience at ratio 1.5 shows 300.
			if (expMagnificationRatio > 1)
			{
				getExpNum = (int)Mathf.Round(getExpNum * expMagnificationRatio);
				return string.Format(StaticMessage.GetMessage("$_TEAMSELECT_USE_STAMINA_UP"), CommonUtils.FormatNumber(useSpNum), CommonUtils.FormatNumber(getExpNum));
			}
			else
			{
				return string.Format(StaticMessage.GetMessage("$_TEAMSELECT_USE_STAMINA"), CommonUtils.FormatNumber(useSpNum), CommonUtils.FormatNumber(getExpNum));
			}
		}
		else if (selectPvpMission)
		{
			return string.Format(StaticMessage.GetMessage("$_TEAMSELECT_USE_GUTS_PVP"), MessageCacheData.SelectedMission.EventStamina, MessageCacheData.SelectedMission.Exp);
		}
		else
		{
			int useSpNum = MessageCacheData.SelectedMission.Stamina;
			// For this event type the event stamina replaces the normal stamina, but only while
			// the area's event deadline is still in the future.
			if (MessageCacheData.SelectedArea.EventType == 3)
			{
				System.DateTime eventDeadline = DateTimeUtility.LocalTimeAtEnd(MessageCacheData.SelectedArea.EventLimit);
				System.TimeSpan remainingTimeSpan = DateTimeUtility.TimeSpanFromStartToEnd(eventDeadline);
				if (remainingTimeSpan.Ticks > 0)
				{
					useSpNum = MessageCacheData.SelectedMission.EventStamina;
				}
			}
			int getExpNum = MessageCacheData.SelectedMission.Exp;

			if (expMagnificationRatio > 1)
			{
				getExpNum = (int)Mathf.Round(getExpNum * expMagnificationRatio);
				return string.Format(StaticMessage.GetMessage("$_TEAMSELECT_USE_STAMINA_UP"), CommonUtils.FormatNumber(useSpNum), CommonUtils.FormatNumber(getExpNum));
			}
			else
			{
				return string.Format(StaticMessage.GetMessage("$_TEAMSELECT_USE_STAMINA"), CommonUtils.FormatNumber(useSpNum), CommonUtils.FormatNumber(getExpNum));
			}
		}
	}

	/// <summary>
	/// Rebuilds the effect list from scratch. Effects whose conditions the team meets are listed
	/// first, highlighted, and unmet ones follow dimmed. The panel is hidden when nothing was
	/// added.
	/// </summary>
	void UpdateSpecialEffects(MonsterTeamInfo team, MissionRaidSelectParameter selectRaidMission, bool selectPartyMission)
	{
		// The panel is activated before the list is rebuilt and then shown or hidden by the final
		// item count.
		specialEffectPanel.SetActive(true);
		specialEffectScrollList.ClearList(true);
		if (selectRaidMission != null)
		{
			// A raid shows one confirmation message that depends on the attack type, with no
			// condition line.
			string effect = StaticMessage.GetMessage(
					selectRaidMission.AggressiveAttack
					? "$_RAIDBOSS_CONFIRM_AGGRESSIVE"
					: "$_RAIDBOSS_CONFIRM");
			AddSpecialEffect(true, effect, null);
		}
		else
		{
			List<MessageSpecialEffectInfo> infos;
			if (selectPartyMission)
			{
				infos = MessageCacheData.PartyMissionPanel.SpecialEffects;
			}
			else
			{
				infos = MessageCacheData.SelectedMission.SpecialEffects;
			}
			if (infos.Count > 0)
			{
				var negative = new List<MessageSpecialEffectInfo>();
				foreach (var effect in infos)
				{
					if (SpecialEffectConditionCheck.IsValid(effect.ConditionType, effect.ConditionValue, effect.EffectType, team))
					{
						AddSpecialCondition(effect, true);
					}
					else
					{
						negative.Add(effect);
					}
				}
				foreach (var effect in negative)
				{
					AddSpecialCondition(effect, false);
				}

				// The scroll bar is set up only when effects were added, after the whole list is
				// built.
				scrollBar.Setup(specialEffectScrollList, ScrollBar.scrollBarType.common);
			}
		}

		specialEffectPanel.SetActive(specialEffectScrollList.Count > 0);
	}

	/// <summary>
	/// Builds the effect label from the effect type and value, and the condition text from a
	/// message key. The key is the condition label plus an optional "_4" suffix, and the condition
	/// value is then formatted into that message.
	/// </summary>
	void AddSpecialCondition(MessageSpecialEffectInfo effect, bool enabled)
	{
		var label = DataTableUtility.GetSpecialEffectLabel(effect.EffectType);
		if (!string.IsNullOrEmpty(label))
		{
			label = GetSpecialEffectValueFormatString(label, effect.EffectType, effect.EffectValue);
		}
		var conditionLabel = DataTableUtility.GetSpecialEffectConditionLabel(effect.ConditionType) + GetStringConditionValueOver4(effect.ConditionType, effect.ConditionValue);
		var condition = string.IsNullOrEmpty(conditionLabel) ? string.Empty : StaticMessage.GetMessage(conditionLabel);
		if (!string.IsNullOrEmpty(condition))
		{
			condition = string.Format(condition, effect.ConditionValue);
		}
		AddSpecialEffect(enabled, label, condition);
	}

	/// <summary>
	/// Adds a small blank spacer before every entry except the first, then the effect line at size
	/// 23 and the condition line at size 18 in parentheses. Empty parts are skipped.
	/// </summary>
	void AddSpecialEffect(bool enabled, string effect, string condition)
	{
		if (specialEffectScrollList.Count > 0)
		{
			AddSpecialEffectText(true, " ", 8);
		}
		if (!string.IsNullOrEmpty(effect))
		{
			AddSpecialEffectText(enabled, effect, 23);
		}
		if (!string.IsNullOrEmpty(condition))
		{
			AddSpecialEffectText(enabled, string.Format("({0})", condition), 18);
		}
	}
	void AddSpecialEffectText(bool enabled, string message, float size)
	{
		var go = Instantiate(specialEffectListItem) as GameObject;
		if (!enabled)
		{
			// Dimmed entries are drawn one size smaller as well as in the disabled color.
			--size;
		}
		// Only the first SpriteText under the list item prefab is styled.
		var text = go.GetComponentsInChildren<SpriteText>()[0];
		text.SetCharacterSize(size);
		text.SetColor(enabled ? ENABLED_COLOR : DISABLED_COLOR);
		text.SetLineSpacing(1);
		text.Text = message;
		specialEffectScrollList.AddItem(go);
	}

	/// <summary>
	/// For the listed condition types, a value of 4 or more picks a different message key. For
	/// example, type 421 with value 5 returns "_4", while value 3 returns nothing.
	/// </summary>
	string GetStringConditionValueOver4(int conditionType, int conditionValue)
	{
		switch (conditionType)
		{
		case 411:
		case 421:
		case 431:
		case 441:
		case 451:
		case 461:
		case 511:
		case 521:
		case 531:
		case 541:
		case 551:
			if (conditionValue >= 4)
			{
				return "_4";
			}
			return string.Empty;
		default:
			return string.Empty;
		}
	}

	string GetSpecialEffectValueFormatString(string label, int effectType, int effectValue)
	{
		switch (effectType)
		{
		// These effect types put the raw value into the label.
		case 100:
		case 200:
		case 300:
		case 400:
		case 500:
			return string.Format(StaticMessage.GetMessage(label), effectValue);
		default:
			// Every other type stores its value as a percentage where 100 means no change, and the
			// difference is shown: 130 gives "30%", 80 gives "-20%" and 100 gives "0%".
			float value;
			if (effectValue > 100)
			{
				value = effectValue - 100;
			}
			else
			{
				value = 0 - (100 - effectValue);
			}
			return string.Format(StaticMessage.GetMessage(label), string.Format("{0}%", value));
		}
	}

	public void OnStartButton()
	{
		if (AcceptCallback != null)
		{
			// Passes the real team number and then clears the callback, so repeated taps start
			// only once.
			AcceptCallback(teamIndexList[selectedTeamIndex]);
			AcceptCallback = null;
		}
	}

	public void OnNextButton()
	{
		selectedTeamIndex++;
		// Steps forward with wrap-around: past the last team it returns to the first.
		if (selectedTeamIndex > teamIndexList.Count - 1)
		{
			selectedTeamIndex = 0;
		}
		
		UpdateView(teamIndexList[selectedTeamIndex]);
		
		// スライドアニメーション.
		teamPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
		
		// Caches the new choice so the next time the menu opens it starts on this team.
		MessageCacheData.SelectedTeamIndex = teamIndexList[selectedTeamIndex];
	}
	
	public void OnPrevButton()
	{
		// Steps backward with wrap-around: before the first team it goes to the last.
		selectedTeamIndex--;
		if (selectedTeamIndex < 0)
		{
			selectedTeamIndex = teamIndexList.Count - 1;
		}
		
		UpdateView(teamIndexList[selectedTeamIndex]);
		
		// スライドアニメーション.
		teamPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
		
		MessageCacheData.SelectedTeamIndex = teamIndexList[selectedTeamIndex];
	}
	
	public void OnCostButton()
	{
		// 設定済みのステートによって文字列を変更する.
		if (costButton.StateNum == EQUIP_MODE)
		{
			// コスト.
			foreach (MonsterIconButton icon in buttonIcon)
			{
				icon.Image.SetupCostText(icon.MyMonsterInfo.Cost);
			}
		}
		else if (costButton.StateNum == LEVEL_MODE)
		{
			// レベル.
			foreach (MonsterIconButton icon in buttonIcon)
			{
				icon.Image.SetupLevelText(icon.MyMonsterInfo.Level);
			}
		}
	}
}
