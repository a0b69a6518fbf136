/*
 * Shows the outcome of a raid boss fight on top of the shared result menu. DoStart reports the
 * damage and the purple coins to the server and queues a full player status refresh, whose
 * callback calls Setup. Setup either returns home on a server error or starts the countdown and
 * the UpdateStatus animation, which drains the boss hit point bar and counts up coins and attack
 * time. At the end the screen skips itself, and DoSkip shows either the failure share dialog or
 * the bonus and ranking dialog.
 */
using System;
using System.Collections;
using System.Text;

using UnityEngine;

using Dorbetor.PELRILIO.DragonFever.Protocol;


// ----------------------------------------------------------------------------
// Mission Raid Result Menu.
// ----------------------------------------------------------------------------
public class MissionRaidResultMenu : AbstractMissionResultMenu
{
	// =========================================================================
	// Inspector
	// =========================================================================

	public SpriteText TimeCaption;
	/// <summary>
	/// Filled from the boss hit points before and after this fight's damage.
	/// </summary>
	public UIProgressBar HpBar;

	// =========================================================================
	// Variables
	// =========================================================================

	// Server message result for the SetRaidFinish message.
	private MessageSetRaidFinishResponse messageResponse;
	/// <summary>
	/// The same object as missionData.Result, cached in DoStart.
	/// </summary>
	private MissionResultInfo            result;

	/// <summary>
	/// Sums of the joined and found bonus rewards, added up in DoSkip.
	/// </summary>
	private int joinedBonus;
	private int foundBonus;
	/// <summary>
	/// Set by the SetRaidFinish response handler and read by Setup to decide whether to go home.
	/// </summary>
	private bool serverErrorOccurred;

	// =========================================================================
	// Override Methods
	// =========================================================================

	protected override void DoStart()
	{
		// Keeps the return button hidden until a response or a skip shows it.
		Button.SetActive(false);

		raidInfo = MessageCacheData.SelectedRaidBoss;
		result   = missionData.Result;

		MessageSetRaidFinishRequest message = new MessageSetRaidFinishRequest();
		MissionRaidInfo missionRaidInfo = missionData.MissionInfo as MissionRaidInfo;
		if (missionRaidInfo != null) {
			// Damage is capped at the health above the boss minimum; with current 8000, minimum
			// 1000 and damage 9000, the request carries 7000.
			int raidPreHp = missionRaidInfo.RaidDetail.EnemyCurrentHealth - missionRaidInfo.RaidDetail.EnemyMinHealth;
			message.AttackPoint = Mathf.Min(raidPreHp, result.TotalDamage);  // 最低HP以下の与ダメージは含めない
		}
		message.Certify = missionData.MissionInfo.Certify;
		if (result.PurpleCoin > 0) {
			// Purple coins are reported as a resource entry only when some were earned.
			message.GetResources.Add(new MessageResourceInfo(102, result.PurpleCoin));
		}
		message.RestPurpleCoin = result.LeftoverPurpleCoin;

		// Both requests are queued first and then sent together by PostRequest.
		NetworkManager.Controller.AddRequest(message,
			delegate(BaseMessage _response) {
				MessageSetRaidFinishResponse response = (_response as MessageSetRaidFinishResponse);
				if ((response != null) && (response.Result == ResultCode.SUCCESS)) {
					// Status 0 is the only case that enables skipping and keeps the response for
					// DoSkip; status 1 and 2 show a message and the return button instead.
					if (response.FinishStatus == 0) { // 討伐成功
						SetSkipEnabled(true);
						messageResponse = response;
					} else if (response.FinishStatus == 1) { // 募集期限切れ
						ModalDialog.ResponseParameter parameter =
							new ModalDialog.ResponseParameter(
								StaticMessage.GetMessage("$_RAID_COMMU_MISS"));
						ModalDialog.Small.Open(parameter);
						Button.SetActive(true);
					} else if (response.FinishStatus == 2) { // レイド開催時間終了
						ModalDialog.ResponseParameter parameter =
							new ModalDialog.ResponseParameter(
								StaticMessage.GetMessage("$_RAID_COMMU_MISS_TIMEOVER"));
						ModalDialog.Small.Open(parameter);
						Button.SetActive(true);
					}
					serverErrorOccurred = false;
				} else {
					// Any failure or wrong response type shows the return button, and Setup will
					// then load Home.
					serverErrorOccurred = true;
					Button.SetActive(true);
				}
			});
		PlayerUpdater.AddRequestAllStatus(
			delegate(bool success) {
				Setup();
			});
		NetworkManager.Controller.PostRequest();

		if (missionData != null) {
			SetMissionName(missionData.MissionInfo.ViewName);
			CoinText.Text = "0";
			ResultCountup.SetTimerText(TimeText, 0);
			ClearIcon.SetActive(false);

			// Handle time text captions.
			TimeCaption.Text = result.MissionAccomplished
				? StaticMessage.GetMessage("$_RESULT_CLEARTIME")
				: StaticMessage.GetMessage("$_RAIDBOSS_LIMITTIME_CAPTION");
		}
	}

	// Limit, set when raid begins.
	// With one second accuracy to simplify update logic.
	private DateTime limitDateTime;
	private bool isTimeOver;

	/// <summary>
	/// Taken from the selected raid boss cache and used for the hit points, the time limit and the
	/// finder's name.
	/// </summary>
	private MessageRaidInfo raidInfo;

	private void UpdateTimeRemaining()
	{
		TimeSpan ts = DateTimeUtility.TimeSpanFromStartToEnd(limitDateTime);
		// Days are not shown, so 1 h 5 m 3 s reads "01:05:03".
		TimeText.Text = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
		// Once the remaining span reaches zero, Update stops refreshing the text.
		isTimeOver = ts.Ticks <= 0;
	}

	// Update time counter per frame even when not skipped.
	private void Update()
	{
		// Counts down only for an unfinished raid whose limit has been set by Setup.
		if (result != null &&
		    !isTimeOver && !result.MissionAccomplished && limitDateTime.Ticks > 0)
		{
			UpdateTimeRemaining();
		}
	}

	// =========================================================================
	// Methods
	// =========================================================================

	private void Setup()
	{
		if (serverErrorOccurred) {
			SceneLoader.Instance.RequestLoadLevel("Home", true, 10);
			return;
		}

		// Only a failed attempt shows the remaining raid time; a cleared raid shows the clear
		// time.
		if (!result.MissionAccomplished) {
			// Set the mission limit time.
			limitDateTime = DateTimeUtility.CacheTimeAtEnd(raidInfo.Limit);
			UpdateTimeRemaining();
		}

		StartCoroutine(UpdateStatus());
	}

	private IEnumerator UpdateStatus()
	{
		// For current 8000 of max 10000 and a capped damage of 7000, the gauge runs from 0.8 to
		// 0.1.
		MissionRaidInfo raidData = (missionData.MissionInfo as MissionRaidInfo);
		float RaidCurrentHP = raidInfo.CurHealth;
		float RaidMaxHP = raidInfo.MaxHealth;
		float maxDamage = Mathf.Min((raidData.RaidDetail.EnemyCurrentHealth - raidData.RaidDetail.EnemyMinHealth), result.TotalDamage);
		float startHPGauge = RaidCurrentHP / RaidMaxHP;
		float targetHPGauge = (RaidCurrentHP - maxDamage) / RaidMaxHP;

		yield return StartCoroutine(AnimateHitpointBar(HpBar, startHPGauge, targetHPGauge));

		if (result.MissionAccomplished) {
			SetMissionCleared();
		}

		yield return StartCoroutine(ResultCountup.CountUpDirection(CoinText, result.PurpleCoin, string.Empty));

		// AttackTime is multiplied by 1000 because the timer counts in milliseconds, so 42 becomes
		// 42000.
		if (result.MissionAccomplished && messageResponse != null) {
			yield return StartCoroutine(ResultCountup.CountUpTimer(TimeText, messageResponse.AttackTime * 1000));
		}

		// Finish as if skipped once the animation has run through.
		if (!skip) {
			// Goes through the same path as a tap, so it does nothing unless the status 0 response
			// has enabled skipping.
			OnSkipButton();
		}

		yield return null;
	}

	private void OnButton()
	{
		if (result.MissionAccomplished) {
			SceneLoader.Instance.RequestLoadLevel("Home", true, 10);
		} else {
			SceneLoader.Instance.RequestLoadLevel("Home", true, 9);
		}
	}

	protected override void DoSkip()
	{
		Button.SetActive(true);

		PlayerParameter param = PlayerDataUtility.PlayerParameter;

		if (!result.MissionAccomplished) {
			// On failure, share status 1 picks the first message; status 0, or the player being
			// the finder, picks the second.
			if (messageResponse.ShareStatus == 1) {
				ModalDialogSNS.ResponseParameterSNS parameter =
					new ModalDialogSNS.ResponseParameterSNS(string.Empty, "$_RAIDBOSS_MISS");
				parameter.alignmentType = SpriteText.Alignment_Type.Center;
				ModalDialog.SNS.Open(parameter);
			} else if (param.DisplayName.Equals(raidInfo.Finder) || messageResponse.ShareStatus == 0) {
				ModalDialogSNS.ResponseParameterSNS parameter =
					new ModalDialogSNS.ResponseParameterSNS(string.Empty, "$_RAIDBOSS_MISS_SECOND");
				parameter.alignmentType = SpriteText.Alignment_Type.Center;
				ModalDialog.SNS.Open(parameter);
			}
		} else {
			// レイドLP報酬
			foreach (MessageResourceInfo info in messageResponse.GetJoined) {
				// These sums add to any earlier totals, since nothing resets them.
				joinedBonus += info.Num;
			}
			foreach (MessageResourceInfo info in messageResponse.GetFound) {
				foundBonus += info.Num;
			}

			// The bonus line, a blank line, the ranking block and a closing line form the single
			// dialog text.
			StringBuilder text = new StringBuilder();
			text.AppendLine(string.Format(
				StaticMessage.GetMessage("$_RAIDBOSS_GET_BONUS"),
				CommonUtils.FormatNumber(joinedBonus), CommonUtils.FormatNumber(foundBonus)));
			text.AppendLine();
			RankingUtils.AppendRankingResults(text, messageResponse.RankInfo, true);
			text.Append(StaticMessage.GetMessage("$_RAIDBOSS_GET_BONUS_SPEND"));

			ModalDialogBonus.ResponseParameterBonus parameter = new ModalDialogBonus.ResponseParameterBonus();
			parameter.text        = text.ToString();
			parameter.bonusType   = ModalDialogBonus.ResponseParameterBonus.BonusType.Lesson;
			parameter.yesButtonText = StaticMessage.GetMessage("$_MODALDIALOG_OK");

			ModalDialog.Bonus.Open(parameter);
		}
	}
}
