/*
 * Fetches notification popups on Start and shows them one at a time in SNS dialogs, then raises
 * OnClose and destroys itself. Update does nothing until a successful response is stored. From
 * then on, currentState, starting at Open, walks messageIndex through the list. A shown
 * notification parks the state at Idle until its dialog's callback calls NextMessage, while a
 * skipped one advances at once, so one notification is handled per frame. A failed request raises
 * OnClose and destroys the object without showing anything.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class PopupNewsReader : MonoBehaviour
{
	public event System.Action OnClose;

	enum State
	{
		Open,
		Close,
		Idle,
	}

	State currentState;
	int messageIndex;

	MessageGetNotificationPopupsResponse messageResponse;

	void Start()
	{
        NetworkManager.Controller.AddRequest(
            new MessageGetNotificationPopupsRequest(),
            (BaseMessage _response) =>
            {
				MessageGetNotificationPopupsResponse response = _response as MessageGetNotificationPopupsResponse;

				if (response.Result == ResultCode.SUCCESS)
				{
					messageResponse = response;
				}
				else
				{
					if (OnClose != null)
					{
						OnClose();
					}
					Destroy( gameObject );
				}
            }
        );
		NetworkManager.Controller.PostRequest();
	}

	void Update()
	{
		if (messageResponse == null)
		{
			return;
		}

		switch (currentState)
		{
		case State.Open:
			{
				if (messageIndex < messageResponse.Notifications.Count)
				{
					MessageNotificationInfo info = messageResponse.Notifications[messageIndex];
					// Per-notification key holding the login-day count when it was last shown;
					// PlayerPrefs returns 0 for a missing key, which the checks below read as
					// never shown.
					string notificationPref = PlayerPrefsManager.NotificationPreface + info.Id;

					// 総ログイン日数が保存されているpref
					int totalLoginDays = PlayerPrefs.GetInt(PlayerPrefsManager.TotalDailyLogins);

					// 確認した総ログイン日数が保存されているpref
					int totalLoginDaysPref = PlayerPrefs.GetInt(notificationPref);

					bool dispFlag = true;

					switch (info.Frequency)
					{
					// Shown once per login day: with 12 total logins and 11 stored it shows and
					// stores 12, then stays hidden until the total grows.
					case ConstNotification.DAILY:

						// 確認した総ログイン日数が記録されていない or 総ログイン日数より記録された日数が小さい場合はニュースを表示
						if (totalLoginDaysPref == 0 || totalLoginDaysPref < totalLoginDays)
						{
							PlayerPrefs.SetInt(notificationPref, totalLoginDays);
						}
						else
						{
							// 表示しない
							dispFlag = false;
						}
						break;

					// Shown only while nothing is stored, then marked with the Disp value.
					case ConstNotification.ONCE:

						// 記録されていない場合は表示する
						if (totalLoginDaysPref == 0)
						{
							// NOTE : 一回表示したと言う意味で常に1を上書き
							dispFlag = true;
							PlayerPrefs.SetInt(notificationPref, (int)MessageNotificationInfo.IsDisp.Disp);
						}
						else
						{
							// 表示しない
							dispFlag = false;
						}
						break;
					}
					// Other Frequency values leave dispFlag true and write nothing, so they show
					// every time this runs.
					if (dispFlag == true)
					{
						// Shareable notifications carry outside-sharing settings and an optional
						// web link; others get the link only when both LinkBody and Url are set.
						if(info.IsOutside == ConstSns.POST_TYPE_NOTIFICATION)
						{
                            //外部共有対象ならSNS共有クラスに切り替える
							ModalDialogSNS.ResponseParameterSNS param = new ModalDialogSNS.ResponseParameterSNS(info.Title, info.Body, delegate ()
							{
								NextMessage();
							}
							);
							param.SetOutsideInfo(ConstSns.POST_TYPE_NOTIFICATION
													, info.Id
													, info.OutsideBody
													, info.UsedFlagTwitter == (int)MessageNotificationInfo.ExternalSharingTarget.UseFlagTwitter
													, info.UsedFlagFacebook == (int)MessageNotificationInfo.ExternalSharingTarget.UseFlagFacebook
													);
                            
                            //リンクがあれば追加する
							if (!string.IsNullOrEmpty(info.LinkBody) && !string.IsNullOrEmpty(info.Url))
							{
								param.SetWebLink(info.LinkBody, info.Url);
							}
							ModalDialog.SNS.Open(param);
						}
						else if (!string.IsNullOrEmpty(info.LinkBody) && !string.IsNullOrEmpty(info.Url))
						{
                            //リンクがあればSNS共有クラス宣言
							ModalDialogSNS.ResponseParameterSNS param = new ModalDialogSNS.ResponseParameterSNS(info.Title, info.Body, delegate ()
							{
								NextMessage();
							}
							);
							param.SetWebLink(info.LinkBody, info.Url);
							ModalDialog.SNS.Open(param);
						}
						else
						{
							ModalDialogSNS.ResponseParameterSNS param = new ModalDialogSNS.ResponseParameterSNS(info.Title, info.Body
							,
							delegate ()
							{
								NextMessage();
							}
							);
							ModalDialog.SNS.Open(param);
						}
						currentState = State.Idle;
					}
					else
					{
						NextMessage();
					}
				}
				else
				{
					// After the last notification, the next Update raises OnClose and destroys the
					// object.
					currentState = State.Close;
				}
			}
			break;
		case State.Close:
			{
				if (OnClose != null)
				{
					OnClose();
				}
				Destroy(gameObject);
			}
			break;
		case State.Idle:
			break;
		}
	}
	void NextMessage()
	{
		messageIndex += 1;
		currentState = State.Open;
	}
}
