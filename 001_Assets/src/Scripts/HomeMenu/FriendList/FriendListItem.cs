/*
 * Each row of the helper list shows one helper's name, rank, last-played time, friend and beginner
 * markers, monster icon and an optional event banner. Setup fills the row and stores the helper.
 * Confirm, run when the row is selected, reads ParamBank to decide which kind of mission is being
 * prepared. It then opens the team select menu with the matching accept callback. Once a team is
 * accepted, the chosen team index and the stored helper are turned into mission setup, through a
 * server request for raid and party missions, and MissionMain is loaded.
 */
using System;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class FriendListItem : BasePlayerListItem
{
	public SpriteText playDate;

	public UnityEngine.GameObject friendBonus;

	public SpriteText friendBonusText;

	public UnityEngine.GameObject beginner;

	public SimpleAtlasSprite banner;

	public SpriteText bannerText;

	/// <summary>
	/// Set by Setup and read by every accept callback, so a row must be set up before it is
	/// confirmed.
	/// </summary>
	private MessageHelperInfo helperInfo;

	protected override void OnStart()
	{
		// Starts with the banner hidden. Setup or SetupBannerText shows it again only for event
		// monsters.
		this.banner.Hide(true);
	}

	private void Update()
	{
		// While the banner is visible, copies the shared ResidentModule banner alpha every frame,
		// so all visible banners follow the same alpha.
		if (!this.banner.IsHidden())
		{
			ResidentModule instance = ResidentModule.Instance;
			if (instance != null)
			{
				this.UpdateBannerColor(instance.BannerColor.Alpha);
			}
		}
	}

	private void Confirm()
	{
		// The raid parameter takes priority over the party flag. If neither is set, the normal
		// mission path is used. Each path unlocks input, installs its accept callback, caches the
		// helper and opens the team select menu.
		MissionRaidSelectParameter param = ParamBank.Peek<MissionRaidSelectParameter>(ParamBank.Key.SelectRaidMission, null);
		bool param2 = ParamBank.Peek<bool>(ParamBank.Key.SelectPartyMission, false);
		if (param != null)
		{
			InputBlocker.Instance.ColliderUnlock(BasePlayerListItem.inputLockKey);
			MissionTeamSelectMenu instance = MissionTeamSelectMenu.Instance;
			if (instance != null)
			{
				instance.AcceptCallback = new System.Action<int>(this.OnAcceptRaidBoss);
				instance.CancelCallback = delegate
				{
				};
				MessageCacheData.Helper = this.helperInfo;
				HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionTeamSelect);
			}
		}
		else if (param2)
		{
			InputBlocker.Instance.ColliderUnlock(BasePlayerListItem.inputLockKey);
			MissionTeamSelectMenu instance2 = MissionTeamSelectMenu.Instance;
			if (instance2 != null)
			{
				instance2.AcceptCallback = new System.Action<int>(this.OnAcceptPartyMission);
				// Only the party path reacts to cancel: it leaves a marker in ParamBank and shows
				// the party header again, which OnAcceptPartyMission hides.
				instance2.CancelCallback = delegate
				{
					ParamBank.Put(ParamBank.Key.ReturnFromTeamSelect, new object());
					PartyMissionMenu.Instance.SetHeaderActive(true);
				};
				MessageCacheData.Helper = this.helperInfo;
				HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionTeamSelect);
			}
		}
		else
		{
			InputBlocker.Instance.ColliderUnlock(BasePlayerListItem.inputLockKey);
			MissionTeamSelectMenu instance3 = MissionTeamSelectMenu.Instance;
			if (instance3 != null)
			{
				instance3.AcceptCallback = new System.Action<int>(this.OnAcceptMission);
				instance3.CancelCallback = delegate
				{
				};
				MessageCacheData.Helper = this.helperInfo;
				HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionTeamSelect);
			}
		}
	}

	private void OnAcceptRaidBoss(int teamIndex)
	{
		MessageRaidAttackTypeInfo messageRaidAttackTypeInfo = null;
		MissionRaidSelectParameter missionRaidSelectParameter = ParamBank.Peek<MissionRaidSelectParameter>(ParamBank.Key.SelectRaidMission, null);
		// AggressiveAttack picks entry 2 of RaidAttackTypeInfo and otherwise entry 1. Without a
		// raid parameter no attack type is chosen and the method only unlocks input.
		if (missionRaidSelectParameter != null)
		{
			if (missionRaidSelectParameter.AggressiveAttack)
			{
				messageRaidAttackTypeInfo = MessageCacheData.RaidAttackTypeInfo[2];
			}
			else
			{
				messageRaidAttackTypeInfo = MessageCacheData.RaidAttackTypeInfo[1];
			}
		}
		if (messageRaidAttackTypeInfo == null)
		{
			InputBlocker.Instance.ColliderUnlock(BasePlayerListItem.inputLockKey);
		}
		else
		{
			// Builds the formation with the helper's monster included for this team index. A and B
			// go into the request unchanged.
			GenericPair<long, List<long>> formationsWithHelper = PlayerDataUtility.PlayerData.PlayerMyTeam.GetFormationsWithHelper(teamIndex, this.helperInfo.Monster.Id);
			MessageGetRaidDetailRequest msg = new MessageGetRaidDetailRequest(MessageCacheData.SelectedRaidBoss.BossId, messageRaidAttackTypeInfo.AttackType, this.helperInfo.HelperIdentifier, MessageCacheData.SelectedRaidBoss.StockPurpleCoin, formationsWithHelper.A, formationsWithHelper.B);
			NetworkManager.Controller.AddRequest(msg, delegate(BaseMessage _response)
			{
				MessageGetRaidDetailResponse messageGetRaidDetailResponse = _response as MessageGetRaidDetailResponse;
				// A response of another type is ignored. A failed result sends the player back to
				// the raid menu instead of starting the mission.
				if (messageGetRaidDetailResponse != null)
				{
					if (messageGetRaidDetailResponse.Result == ResultCode.SUCCESS)
					{
						MissionRaidInfo info = new MissionRaidInfo(MessageCacheData.SelectedRaidBoss, messageGetRaidDetailResponse, messageRaidAttackTypeInfo);
						CurrentMissionData currentMissionData = GameDataUtility.GetCurrentMissionData();
						MessageCacheData.Helper = this.helperInfo;
						currentMissionData.SetupBeforeMission(info, PlayerDataUtility.PlayerData.PlayerMyTeam.GetMyTeamWithHelper(teamIndex));
						MissionUtils.ClearTransitMissionSelectMenuFlags();
						// The load mode depends only on the fever flag here.
						if (PlayerDataUtility.PlayerParameter.IsFeverEvent)
						{
							SceneLoader.Instance.RequestLoadLevel("MissionMain", true, 11);
						}
						else
						{
							SceneLoader.Instance.RequestLoadLevel("MissionMain", true, 3);
						}
					}
					else
					{
						HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionRaid);
					}
				}
			});
			NetworkManager.Controller.PostRequest();
		}
	}

	private void OnAcceptMission(int teamIndex)
	{
		int loadLevelMode;
		// A PvP mission uses mode 3 even during a fever event, because the PvP check comes first.
		if (MissionUtils.IsPvpMissionSelected())
		{
			loadLevelMode = 3;
		}
		else if (PlayerDataUtility.PlayerParameter.IsFeverEvent)
		{
			loadLevelMode = 11;
		}
		else
		{
			loadLevelMode = 3;
		}
		MissionUtils.StartMission(teamIndex, this.helperInfo, loadLevelMode);
		// Analytics runs after the mission has already been started. A failure there is only
		// logged and does not stop the mission.
		try
		{
			AnalyticsManager.HelperMonsterSet(this.helperInfo.HelperIdentifier, this.helperInfo.IsFriend > 0, this.helperInfo.Monster);
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.LogError(ex.Message);
		}
	}

	private void OnAcceptPartyMission(int teamIndex)
	{
		// Hides the party header before the request. The team select cancel callback restores it.
		PartyMissionMenu.Instance.SetHeaderActive(false);
		GenericPair<long, List<long>> formationsWithHelper = PlayerDataUtility.PlayerData.PlayerMyTeam.GetFormationsWithHelper(teamIndex, this.helperInfo.Monster.Id);
		MessageGetPartyMissionDetailRequest msg = new MessageGetPartyMissionDetailRequest(MessageCacheData.TileInfo.No, this.helperInfo.HelperIdentifier, formationsWithHelper.A, formationsWithHelper.B);
		NetworkManager.Controller.AddRequest(msg, delegate(BaseMessage _response)
		{
			MessageGetPartyMissionDetailResponse messageGetPartyMissionDetailResponse = _response as MessageGetPartyMissionDetailResponse;
			if (messageGetPartyMissionDetailResponse.Result == ResultCode.SUCCESS)
			{
				// Status 0 starts the mission. Status 2 and status 1 show a dialog and return to
				// the party map. Any other status does nothing.
				if (messageGetPartyMissionDetailResponse.Status == 0)
				{
					// Sorts rounds by RoundNo in ascending order before MissionPartyInfo is built.
					// For example, rounds 3, 1, 2 become 1, 2, 3.
					messageGetPartyMissionDetailResponse.Rounds.Sort(delegate(MessageRoundInfo x, MessageRoundInfo y)
					{
						return (int)(x.RoundNo - y.RoundNo);
					});
					MissionInfo info = new MissionPartyInfo(MessageCacheData.PartyMissionEvent, MessageCacheData.PartyMissionPanel, messageGetPartyMissionDetailResponse);
					CurrentMissionData currentMissionData = GameDataUtility.GetCurrentMissionData();
					MessageCacheData.Helper = this.helperInfo;
					currentMissionData.SetupBeforeMission(info, PlayerDataUtility.PlayerData.PlayerMyTeam.GetMyTeamWithHelper(teamIndex), messageGetPartyMissionDetailResponse.StartRoundNo);
					MissionUtils.ClearTransitMissionSelectMenuFlags();
					// IsPlayPartyMission is checked before the fever flag, so it wins when both
					// are set.
					if (MessageCacheData.IsPlayPartyMission)
					{
						SceneLoader.Instance.RequestLoadLevel("MissionMain", true, 13);
					}
					else if (PlayerDataUtility.PlayerParameter.IsFeverEvent)
					{
						SceneLoader.Instance.RequestLoadLevel("MissionMain", true, 11);
					}
					else
					{
						SceneLoader.Instance.RequestLoadLevel("MissionMain", true, 3);
					}
				}
				else if (messageGetPartyMissionDetailResponse.Status == 2)
				{
					ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_PARTYMISSION_CLEARED"), delegate
					{
						HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.PartyMission);
						PartyMissionMenu.Instance.UpdateMapInfo();
						PartyMissionMenu.Instance.OnReturnMapButton();
					}));
				}
				else if (messageGetPartyMissionDetailResponse.Status == 1)
				{
					// The challenged message is formatted with the name from the response.
					ModalDialog.Small.Open(new ModalDialog.ResponseParameter(string.Format(StaticMessage.GetMessage("$_PARTYMISSION_CHALLENGED"), messageGetPartyMissionDetailResponse.Name), delegate
					{
						HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.PartyMission);
						PartyMissionMenu.Instance.UpdateMapInfo();
						PartyMissionMenu.Instance.OnReturnMapButton();
					}));
				}
			}
			else
			{
				// On a non-success result, only the rest time on the party menu is refreshed.
				PartyMissionMenu.Instance.UpdateRestTime();
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	private void OnCancel()
	{
		InputBlocker.Instance.ColliderUnlock(BasePlayerListItem.inputLockKey);
	}

	public void SetupIcon(UnityEngine.GameObject button)
	{
		// Reparents the given button under the monster image, places it at the shared menu offset
		// and activates it.
		button.transform.parent = this.monsterImage.transform;
		button.transform.localPosition = MenuVector.localPos;
		button.gameObject.SetActive(true);
	}

	public void Setup(MessageHelperInfo helper)
	{
		// Rows set up without an explicit callback use Confirm, so selecting them starts the
		// team-select flow.
		this.Setup(helper, new System.Action(this.Confirm));
	}

	public void Setup(MessageHelperInfo helper, System.Action callback)
	{
		this.playerName.Text = helper.Name;
		this.rank.Text = helper.Rank.ToString();
		this.playDate.Text = DateTimeUtility.GetLastPlayedAtString(helper.LastPlayedAt, string.Empty);
		// The friend bonus marker shows only when IsFriend is positive. OnAcceptMission uses the
		// same test for analytics.
		if (helper.IsFriend > 0)
		{
			this.friendBonus.SetActive(true);
		}
		else
		{
			this.friendBonus.SetActive(false);
		}
		if (this.monsterImage != null)
		{
			DataMonsterRow monsterData = DataTableUtility.GetMonsterData(helper.Monster.MonsterId);
			this.SetupMonsterIcon(helper.Monster);
			// The monster row is looked up so its id can be checked against the cached event
			// monsters. Event monsters get the event banner. Any other monster hides the banner
			// and scales it to zero, which SetupBannerText reverses.
			if (MessageCacheData.IsEventMonster(monsterData.id))
			{
				this.SetupBannerText(StaticMessage.GetMessage("$_EVENT"));
			}
			else
			{
				this.banner.Hide(true);
				this.banner.transform.localScale = UnityEngine.Vector3.zero;
			}
		}
		this.beginner.gameObject.SetActive(helper.InitFriend == 1);
		this.helperInfo = helper;
		this.callbackConfirm = callback;
		// A null callback hides the select button, so the row can only be viewed.
		if (this.callbackConfirm != null)
		{
			this.selectButton.gameObject.SetActive(true);
		}
		else
		{
			this.selectButton.gameObject.SetActive(false);
		}
	}

	public void SetupBannerText(string text)
	{
		// Undoes both ways the banner is hidden, the Hide flag and the zero scale, before setting
		// the text.
		this.banner.Hide(false);
		this.banner.transform.localScale = UnityEngine.Vector3.one;
		this.bannerText.Text = text;
	}

	private void UpdateBannerColor(float a)
	{
		// Only alpha is replaced. The banner and text keep their own RGB.
		UnityEngine.Color color = this.banner.Color;
		color.a = a;
		this.banner.Color = color;
		UnityEngine.Color color2 = this.bannerText.Color;
		color2.a = a;
		this.bannerText.Color = color2;
	}
}
