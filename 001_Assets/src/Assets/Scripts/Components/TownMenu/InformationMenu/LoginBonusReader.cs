/*
 * Fetches the login bonus from the server and shows it once. A momentum bonus gets a bonus modal,
 * and every other type gets the daily dialog, which also schedules a push notification for the
 * next day. Start sends the request. Update waits for a stored response, opens the dialog once,
 * then idles until the dialog's close callback asks it to raise OnClose and destroy itself. A
 * failed request raises OnClose and destroys the object at once.
 */
using System;
using System.Text;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

///////////////////////////////////////////
/// LoginBonusReader
///////////////////////////////////////////
public class LoginBonusReader : MonoBehaviour
{
	/// <summary>
	/// Compared with the response's BonusType; any value other than MOMENTUM falls through to the
	/// daily dialog in Update.
	/// </summary>
	private const int MOMENTUM = 0;
	private const int BIG_DAILY = 1;
	private const int DAILY = 2;
	
	private enum State
	{
		Open,
		Close,
		Idle,
	}
	
	public event System.Action OnClose;

	/// <summary>
	/// Starts at Open, the enum's first value, so the first Update after a successful response
	/// opens the dialog.
	/// </summary>
	private State currentState;
	
	// MessageGetLoginBonus
	private MessageGetLoginBonusResponse messageResponse;
	
	///////////////////////////////////////////
	/// Unity methods
	///////////////////////////////////////////

	// Use this for initialization
	void Start ()
	{
		var request = new MessageGetLoginBonusRequest();
		NetworkManager.Controller.AddRequest(request, (response) => {
			MessageGetLoginBonusResponse bonus = response as MessageGetLoginBonusResponse;
			if (bonus.Result == ResultCode.SUCCESS) {
				// Update does nothing while this is null, so the state machine only starts once a
				// successful response is stored.
				messageResponse = bonus;
			} 
			else {
				if (OnClose != null) {
					OnClose();
				}
				// Login Bonus取れなかった場合は、そのまま先に進んでもらう
				Destroy(gameObject);
			}
		});
		NetworkManager.Controller.PostRequest();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// waiting for the response from the server
		if (messageResponse != null) {
			switch (currentState) {
				case State.Open:
					if (IsMomentumBonus()) {
						SetupMomentumBonus();
					} else {
						SetupDailyBonus();
					}
					// Moving to Idle right away means the dialog is opened only once.
					currentState = State.Idle;
					break;
				
				case State.Close:
					if (OnClose != null) {
						OnClose();
					}
					// Raises OnClose before destroying, which lets InformationMenu clear its flag
					// and resume its sequence.
					Destroy(gameObject);
					break;
	
				case State.Idle:
					break;
			}
		}
	}
	
	///////////////////////////////////////////
	/// Private methods
	///////////////////////////////////////////
	private bool IsMomentumBonus()
	{
		return messageResponse != null && messageResponse.BonusType == MOMENTUM;
	}
	
	private bool IsDailyBonus()
	{
		return messageResponse != null && messageResponse.BonusType == DAILY;
	}
	
	private bool isBigDailyBonus()
	{
		return messageResponse != null && messageResponse.BonusType == BIG_DAILY;
	}
	
	private void OnDialogClosed()
	{
		currentState = State.Close;
	}
	
	///////////////////////////////////////////
	/// Private methods
	///////////////////////////////////////////
	private void SetupDailyBonus()
	{
		// Show daily bonus popup.
		DailyBonusDialog.Open(messageResponse, OnDialogClosed);
		
		// Canceling and re-add next day notification
		SetupDailyBonusNotification();
	}
	
	private void SetupDailyBonusNotification()
	{
		// The pending daily bonus notification is cancelled first, so the new one replaces it.
		PushNotification.Instance.CancelPendingLocalNotifications(PushNotification.NotificationType.DAILY_BONUS);
		// Generate meesage for push notification
		string playerName = PlayerDataUtility.PlayerParameter.DisplayName;
		string notificationMessage;
		// Example: NextBigBonusIn 0 or less gives the no-bonus text, 1 gives the big bonus text, 2
		// gives the tomorrow text, and 5 gives the general text with 4.
		if (messageResponse.NextBigBonusIn <= 0) {
			notificationMessage = string.Format(StaticMessage.GetMessage("$_PUSH_DAILY_BONUS_NONE"), playerName);
		} else if (messageResponse.NextBigBonusIn == 1) {
			notificationMessage = string.Format(StaticMessage.GetMessage("$_PUSH_BIG_DAILY_BONUS"), playerName);
		} else if (messageResponse.NextBigBonusIn == 2) {
			notificationMessage = string.Format(StaticMessage.GetMessage("$_PUSH_DAILY_BONUS_TOMORROW"), playerName);
		} else {
			notificationMessage = string.Format(StaticMessage.GetMessage("$_PUSH_DAILY_BONUS"), playerName, messageResponse.NextBigBonusIn - 1);
		}
		// Add new one
		DateTime scheduled = DateTime.Now.AddDays(1);
		PushNotification.Instance.ScheduleLocalNotification(PushNotification.NotificationType.DAILY_BONUS, notificationMessage, scheduled);
	}
	
	private void SetupMomentumBonus()
	{
		StringBuilder builder = new StringBuilder();
		builder.Append(StaticMessage.GetMessage("$_LOGINBONUS_TITLE"));
		// The present contents are wrapped between this colour tag and the closing tag added
		// below.
		builder.Append("\n\n[#009900]");
		foreach (MessagePresentGroupInfo present in messageResponse.BonusPresents) {
			PresentUtils.FormatContents(present, builder);
		}
		builder.AppendLine("[#]");
		
		builder.Append(StaticMessage.GetMessage("$_LOGINBONUS_NEXT"));
		
		string yesButtonText = StaticMessage.GetMessage("$_MODALDIALOG_OK");
		
		ModalDialogBonus.ResponseParameterBonus response = new ModalDialogBonus.ResponseParameterBonus();
		response.text = builder.ToString();
		response.yesButtonText = yesButtonText;
		response.yesButtonCallback = OnDialogClosed;
		response.bonusType = ModalDialogBonus.ResponseParameterBonus.BonusType.Momentum;
		ModalDialog.Bonus.Open(response);
	}
}
