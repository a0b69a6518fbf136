/*
 * Runs the PvP mission result screen. DoStart queues a finish request and a player-status refresh,
 * then posts them both. The finish callback stores the response and its PvP coin entry. Setup runs
 * when the status refresh reports back, and it treats a missing finish response as failure. On
 * success it queues dialogs and starts DoAnimateResults, which animates the HP bar, the clear
 * banner, coins and time, then opens the dialogs. OnAfterDialogs turns on the buttons, and
 * GoToMenu loads the home scene, sometimes after an ad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MissionPvpResultMenu : AbstractMissionResultMenu
{
	/// <summary>
	/// The PvP finish request always sends this shared empty item list.
	/// </summary>
	private static List<MessageMissionItemInfo> EMPTY_ITEMS_LIST = new List<MessageMissionItemInfo>(0);

	private MessageSetMissionFinishResponse finishResponse;

	private MessageResourceInfo pvpCoins;

	public UIProgressBar HpBar;

	/// <summary>
	/// Bit 0 of ResultBits marks a new coin record, and it reads false until a response arrives.
	/// </summary>
	private bool IsCoinRecord
	{
		get
		{
			return finishResponse != null &&
				BitUtility.Test(finishResponse.ResultBits, 0);
		}
	}

	private bool IsTimeRecord
	{
		get
		{
			return finishResponse != null &&
				BitUtility.Test(finishResponse.ResultBits, 1);
		}
	}

	public GameObject TeamButton;
	
	private bool buttonsEnabled;

	private IEnumerator DoAnimateResults()
	{
		SetSkipEnabled(true);
		
		// A float total makes the division below fractional; for example, 300 remaining of 1000
		// gives 0.3.
		float totalHitpoints = 0;
		int remainingHitpoints = 0;
		
		foreach (EnemyTeamInfo enemyInfo in missionData.EnemyList)
		{
			totalHitpoints += enemyInfo.GetHPMax();
			remainingHitpoints += enemyInfo.GetHP();
		}
		
		// The bar animates from full (1) down to the share of enemy HP that is left.
		yield return StartCoroutine(AnimateHitpointBar(HpBar, 1, remainingHitpoints/totalHitpoints));

		if (missionAccomplished)
		{
			if (!skip)
			{
				yield return new WaitForSeconds(NEW_RECORD_WAIT_SEC);
			}
			
			SetMissionCleared();
		}
		
		yield return StartCoroutine(AnimateCoinsCollected(pvpCoins, IsCoinRecord));

		if (missionAccomplished)
		{
			yield return StartCoroutine(AnimateTime(missionResult.ElapsedTimeToMilliseconds, IsTimeRecord));
		}

		if (!skip)
		{
			// This waits up to three times and stops early once skip is set.
			for (int i = 0; i < 3 && !skip; i++)
			{
				yield return new WaitForSeconds(NEW_RECORD_WAIT_SEC);
			}
		}
		
		SetSkipEnabled(false);
		
		// Dialogs queued in Setup are shown here, then OnAfterDialogs runs.
		OpenDialogs(OnAfterDialogs);
	}

	protected override void DoStart()
	{
		SetMissionName(missionData.MissionInfo.ViewName);

		HpBar.Value = 1;

		MissionResultInfo missionResult = this.missionResult;

		List<MessageResourceInfo> pvpCoinList = new List<MessageResourceInfo>();
		// Coins are sent only when some were earned, so the list may be empty.
		if(missionResult.PvpCoin > 0)
		{
			pvpCoinList.Add(new MessageResourceInfo(
				ConstResourceType.PVP_COIN, 
				missionResult.PvpCoin));
		}

		// Flags go as 1/0: accomplished, and whether any skill was used. Then come the defeated
		// count, elapsed milliseconds and the clear round.
		MessageSetMissionFinishRequest msmf = new MessageSetMissionFinishRequest(
			missionData.MissionInfo.Certify,
			missionResult.MissionAccomplished ? 1 : 0,
			pvpCoinList,
			EMPTY_ITEMS_LIST,
			missionResult.UsedSkillId.Count > 0 ? 1 : 0,
			missionResult.DefeatedMonsterId.Count,
			missionResult.ElapsedTimeToMilliseconds,
			missionResult.ClearRoundNo);

		NetworkManager.Controller.AddRequest(msmf, delegate(BaseMessage _response)
		{
			MessageSetMissionFinishResponse response = _response as MessageSetMissionFinishResponse;

			if (response != null &&
				response.Result == ResultCode.SUCCESS)
			{
				finishResponse = response;
				// Find returns the default value when the response has no PvP coin entry.
				pvpCoins = finishResponse.GetResources.Find(obj=>obj.ResType == ConstResourceType.PVP_COIN);
			}
		});

		PlayerUpdater.AddRequestAllStatus(Setup);

		NetworkManager.Controller.PostRequest();
	}

	private void GoToMenu(HomeMenuController.MenuType initialMenu)
	{
		GoToMenu (initialMenu, missionAccomplished ? Tips.TipsType.PartySuccess : Tips.TipsType.PartyFailure);
	}
	 
	private void GoToMenu(HomeMenuController.MenuType initialMenu, int tipsType)
	{
		// buttonsEnabled is false until OnAfterDialogs sets it, and it is cleared here, so only
		// the first press navigates.
		if (!buttonsEnabled)
		{
			return;
		}
		
		buttonsEnabled = false;
		
		System.Action onClick = delegate()
		{
			SceneLoader.Instance.RequestInitialMenu = initialMenu;
			SceneLoader.Instance.RequestLoadLevel(SceneLoader.HOME_SCENE, true, tipsType);
		};

		// Only accomplished, non-test missions show the mandatory ad, and the scene load happens
		// when the ad hands control back through onClick.
		if(missionAccomplished == false || PlayerPvpInfo.IsTestMission())
		{
			onClick();
		}
		else
		{
			Observer.Instance.ShowMandatoryAd("level_complete", onClick);
		}
	}

	private void OnAfterDialogs()
	{
		buttonsEnabled = true;

		// Test missions show TeamButton instead of the normal button; OnButton then returns to the
		// MonsterPvp menu.
		if(PlayerPvpInfo.IsTestMission())
		{
			TeamButton.SetActive(true);
		}
		else
		{
			Button.SetActive(true);
		}

		TutorialPvp.OnSceneLoaded(this);
	}

	public void OnButton()
	{
		if(PlayerPvpInfo.IsTestMission())
		{
			GoToMenu(HomeMenuController.MenuType.MonsterPvp, Tips.TipsType.Menu);
		}
		else
		{
			GoToMenu(HomeMenuController.MenuType.Home);
		}
	}

	private void OnMissionButton ()
	{
		GoToMenu(HomeMenuController.MenuType.Mission);
	}
	
	/// <summary>
	/// success comes from the status refresh. If it fails, or no finish response was stored, the
	/// player goes home with tips type 4.
	/// </summary>
	private void Setup(bool success)
	{
		if (success && finishResponse != null)
		{
			if (!missionAccomplished)
			{
				// The failure dialog is queued before the ranking dialog.
				QueueResultDialog(ModalDialogResult.logoType.missionfailed,
				                  StaticMessage.GetMessage("$_MISSION_RESULT_MISSIONFAILED_PVP"),
				                  false,
				                  12);
			}
			
			QueueRankingDialog(finishResponse.RankInfo);
			
			StartCoroutine(DoAnimateResults());
		}
		else
		{
			SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.Home;
			SceneLoader.Instance.RequestLoadLevel(SceneLoader.HOME_SCENE, true, 4);
		}
	}
}
