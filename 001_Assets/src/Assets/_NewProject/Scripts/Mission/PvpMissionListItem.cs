/*
 * Shows one opponent in the PvP mission list and handles a tap on it. Setup fills the labels and,
 * when the retry info has time left, marks the item as expiring with an end time that Update
 * counts down to. A tap on an expiring item asks the player to pay rainbow coins or to visit the
 * shop, and DoRecharge sends the rush request. Once the countdown is cleared, a tap makes sure
 * there is enough courage and then opens the friend selection menu. When the countdown runs out
 * while no request is pending, MissionMenu is told that the item has expired.
 */
using System;
using System.Collections;

using UnityEngine;

using Dorbetor.PELRILIO.DragonFever.Protocol;

// ----------------------------------------------------------------------------
// Item in PvP's mission list.
// ----------------------------------------------------------------------------
public class PvpMissionListItem : BaseMissionListItem
{
	// =========================================================================
	// Inspector
	// =========================================================================

	public SpriteText[] playerName;
	public SpriteText   levelText;
	public SpriteText   roundsText;

	public GameObject rankSprite;
	public SpriteText rankText;

	public GameObject timerSprite;
	public SpriteText timerText;
	public GameObject coinSprite;
	public SpriteText buttonText;

	public GameObject friendDecals;

	// =========================================================================
	// Properties
	// =========================================================================

	public MessagePvpMissionInfo pvpMissionInfo { get; private set; }

	// =========================================================================
	// Private Variables
	// =========================================================================

	private static readonly Vector3 COIN_TEXT_POSITION = new Vector3(22.75f, 0.0f, 0.0f);

	/// <summary>
	/// True while a retry countdown is running; a tap then offers the paid rush instead of starting
	/// the mission.
	/// </summary>
	private bool     isExpiring;
	/// <summary>
	/// Set while the rush request is in flight; it blocks taps and the expiry report.
	/// </summary>
	private bool     isBusy;
	private DateTime expiresAt = DateTime.Now;

	// =========================================================================
	// Private Methods
	// =========================================================================

	private IEnumerator DoRecharge()
	{
		isBusy = true;
		MessageRushInfo rushInfo = pvpMissionInfo.Retry;
		NetworkManager.Controller.AddRequest(
			new MessageRushPvpMissionRequest(
				pvpMissionInfo.MissionInfo.MissionId, rushInfo.Price, rushInfo.Certify),
			delegate(BaseMessage _response) {
				MessageRushPvpMissionResponse response = _response as MessageRushPvpMissionResponse;
				// A successful rush clears the countdown, which the code after the post then acts
				// on.
				if (response.Result == ResultCode.SUCCESS) {
					isExpiring = false;
				}
			});
		PlayerUpdater.AddParameterAndResources();

		// The wait lets isExpiring reflect the response before it is checked below.
		yield return StartCoroutine(ServerConnection.PostRequest());
		isBusy = false;

		if (!isExpiring) {
			rushInfo.TimeRemaining = 0;
			expiresAt = DateTime.Now;
			SetupTimer();
			// Tapping again with the countdown cleared goes on to the courage check and the friend
			// menu.
			OnTap();
		}
	}

	private void OnTap()
	{
		if (isBusy) {
			return;
		}

		if (isExpiring) {
			// If the user doesn't have enough rainbow coin, offer the purchase screen.
			// Else, just pop up a confirmation.
			int price = pvpMissionInfo.Retry.Price;
			ModalDialog.ResponseParameter parameter;
			// With too few rainbow coins the Yes button opens the shop; otherwise the confirmation
			// starts DoRecharge.
			if (PlayerDataUtility.PlayerParameter.RainbowCoin < price) {
				parameter = new ModalDialog.ResponseParameter(
					ModalDialog.Button.YesNo, StaticMessage.GetMessage("$_GACHA_LACK_RAINBOW_COIN"),
					StaticMessage.GetMessage("$_GACHA_BUY"), StaticMessage.GetMessage("$_CANCEL"),
					delegate() {
						HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Shop);
					},
					null);
			} else {
				parameter = new ModalDialog.ResponseParameter(
					string.Format(StaticMessage.GetMessage("$_PVP_RUSH_CONFIRM"), CommonUtils.FormatPrice(price, "$_RAINBOW_COIN")),
					delegate() {
						StartCoroutine(DoRecharge());
					});
			}
			ModalDialog.Small.Open(parameter);
		} else {
			// OpenFriendMenu runs only once enough courage is available, right away or after an
			// item has been used.
			RechargeManager.EnsureCourage(pvpMissionInfo.MissionInfo.EventStamina, OpenFriendMenu);
		}
	}

	// Open PvP friend selection menu.
	private void OpenFriendMenu()
	{
		PlayerPvpInfo.SetSelectedPvpMission(pvpMissionInfo);
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionFriend);
	}

	// =========================================================================
	// Public Methods
	// =========================================================================

	public void Setup(MessagePvpMissionInfo _pvpMissionInfo)
	{
		pvpMissionInfo = _pvpMissionInfo;

		MessageMissionInfo missionInfo = pvpMissionInfo.MissionInfo;
		foreach (SpriteText playerName in this.playerName) {
			playerName.Text = missionInfo.Name;
		}
		// The level label shows the opponent's Rank field.
		levelText.Text  = pvpMissionInfo.Rank.ToString();
		roundsText.Text = missionInfo.Round.ToString();

		// Handle PvP event rank.
		bool eventOngoing = pvpMissionInfo.EventRank > 0;
		// The event rank badge is shown only when EventRank is above zero.
		rankSprite.gameObject.SetActive(eventOngoing);
		if (eventOngoing) {
			rankText.Text = CommonUtils.FormatRank(pvpMissionInfo.EventRank);
		}

		// The friend decals show only when Friend equals 3.
		friendDecals.gameObject.SetActive(pvpMissionInfo.Friend == 3);
		newObj.gameObject.SetActive(pvpMissionInfo.IsNew);

		MessageRushInfo rushInfo = pvpMissionInfo.Retry;
		isExpiring = rushInfo != null && rushInfo.TimeRemaining > 0;
		if (isExpiring) {
			// The end time is counted from when the mission list was received, not from now;
			// received at T with 90 seconds left gives T + 90 s.
			expiresAt = PlayerPvpInfo.MissionsReceivedAt.AddSeconds(rushInfo.TimeRemaining);
		}

		SetupTimer();

		Setup(
			missionInfo.BackgroundImage, missionInfo.BossMonsterId,
			missionInfo.IsCleared == 1);
	}

	private void SetupTimer()
	{
		// The widgets change only when the shown state differs, so repeated calls leave the labels
		// as they are.
		if (isExpiring) {
			if (!timerSprite.activeSelf) { // Show the timer
				timerSprite.SetActive(true);
				coinSprite.SetActive(true);
				buttonText.transform.localPosition = COIN_TEXT_POSITION;
				buttonText.Text = pvpMissionInfo.Retry.Price.ToString();
			}
		} else {
			// Hide the timer.
			if (timerSprite.activeSelf) {
				timerSprite.SetActive(false);
				coinSprite.SetActive(false);
				buttonText.transform.localPosition = Vector3.zero;
				buttonText.Text = StaticMessage.GetMessage("$_PVP_MISSION_SELECT");
			}
		}
	}

	private void Update()
	{
		if (isExpiring) {
			UpdateRechargeTimer();
		}
	}

	private void UpdateRechargeTimer()
	{
		if (isExpiring) {
			TimeSpan ts = DateTimeUtility.TimeSpanFromStartToEnd(expiresAt);
			// Once time runs out, expiry is reported only when no rush request is pending.
			if (ts.TotalSeconds > 0) {
				timerText.Text = DateTimeUtility.ToDateTimeString(ts);
			} else if (!isBusy) {
				MissionMenu.Instance.MissionExpired(this);
			}
		}
	}

	// Scale of the boss image, depending on the texture height.
	protected override float GetBossScale(Texture2D tex)
	{
		// A texture under 1024 pixels high gets 1.754386; 1024 or taller gets 2.22222233.
		return tex.height < 1024 ? 1.754386f : 2.22222233f;
	}
}
