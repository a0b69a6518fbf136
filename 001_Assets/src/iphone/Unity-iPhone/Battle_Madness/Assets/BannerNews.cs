/*
 * News-screen banner that shows a notification title and an SNS icon state. When tapped, it
 * fetches the notification detail from the server and opens the SNS modal dialog. Setup must run
 * before a tap, because the tap handler sends messageHeader.Id. Taps are handled by ButtonInput,
 * not through OnButtonClick.
 */
using UnityEngine;
using E = Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// ニューススクリーンのバナーを扱うクラスです.
/// </summary>
public class BannerNews : BannerBase
{
	public SimSprite iconObj;
	//アイコン用親

	private E.MessageNotificationHeaderInfo messageHeader;

	// Use this for initialization
	void Start ()
	{
		button.AddInputDelegate( ButtonInput );
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// ニューススクリーンのバナー情報をセットアップします.
	/// </summary>
	/// <param name="message">お知らせのヘッダ情報です.</param>
	public void Setup( E.MessageNotificationHeaderInfo message )
	{
		messageHeader = message;

		//テキストを設定
		this.title.Text = this.messageHeader.Title;

		// IsSns equal to 1 selects icon state 1; any other value selects state 0.
		if( message.IsSns == 1 )
		{
			iconObj.SetState(1);
		}
		else
		{
			iconObj.SetState(0);
		}
	}

	/// <summary>
	/// バナーがタップされた時にお知らせの詳細を取得して表示します.
	/// </summary>
	/// <param name="ptr">入力情報です.</param>
	private void ButtonInput( ref POINTER_INFO ptr )
	{
		// Obeys the InputBlock flag shared by all banners.
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && !InputBlock )
		{
			SeHandler.Instance.Play( SeID.Decide );

			NetworkManager.Controller.AddRequest(
				new E.MessageGetNotificationDetailRequest( messageHeader.Id ),
				( _response ) =>
				{
					E.MessageGetNotificationDetailResponse response = _response as E.MessageGetNotificationDetailResponse;
				
					// A non-success result opens nothing. Success opens one of three forms: the
					// SNS post type gets sharing info plus an optional web link; otherwise a web
					// link is added when both link fields are present; failing that, only the
					// title and body are shown.
					if( response.Result == ResultCode.SUCCESS )
					{
						// SNS投稿を使用する場合
						if( response.IsOutside == ConstSns.POST_TYPE_NOTIFICATION )
						{
							ModalDialogSNS.ResponseParameterSNS param = new ModalDialogSNS.ResponseParameterSNS(
							                                                                                    response.Title,
							                                                                                    response.Body );
						
							// The Twitter and Facebook flags become booleans by comparing the raw
							// ints with the sharing-target enum values.
							param.SetOutsideInfo( ConstSns.POST_TYPE_NOTIFICATION,
						                        messageHeader.Id,
					                        	response.OutsideBody,
					                        	response.UsedFlagTwitter == (int)E.MessageNotificationInfo.ExternalSharingTarget.UseFlagTwitter,
					                        	response.UsedFlagFacebook == (int)E.MessageNotificationInfo.ExternalSharingTarget.UseFlagFacebook );

							// The link needs both LinkBody and Url to be non-empty; if either is
							// empty, the dialog shows no link.
							if( !string.IsNullOrEmpty( response.LinkBody ) && !string.IsNullOrEmpty( response.Url ) )
							{
								param.SetWebLink( response.LinkBody, response.Url );
							}

							ModalDialog.SNS.Open( param );
						}
						else if( !string.IsNullOrEmpty( response.LinkBody ) && !string.IsNullOrEmpty( response.Url ) )
						{
							ModalDialogSNS.ResponseParameterSNS param = new ModalDialogSNS.ResponseParameterSNS(
							                                                                                    response.Title,
							                                                                                    response.Body );
							
							param.SetWebLink( response.LinkBody, response.Url );
							ModalDialog.SNS.Open( param );
						}
						else
						{
							ModalDialogSNS.ResponseParameterSNS param = new ModalDialogSNS.ResponseParameterSNS(
							                                                                                    response.Title,
							                                                                                    response.Body );
							ModalDialog.SNS.Open( param );
						}
					
					}
				} );
			// Sends the queued request; the callback above runs when the response comes back.
			NetworkManager.Controller.PostRequest();
		}
	}
}
