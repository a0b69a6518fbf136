/*
 * A share window with a Twitter and a Facebook button for posting a prepared message. Setup stores
 * which services are allowed and puts a fader over each disabled button. An allowed button opens
 * the link page in a web view if the player is not linked yet. Otherwise it opens a confirmation
 * dialog, whose edited text is posted through the server. After a post the button stays faded
 * until an SNS post error enables it again.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class SNSPostWindow : MonoBehaviour
{
	public GameObject faderTw;
	public GameObject faderFb;
	public SNSWebViewDialog snsWebViewDialogPrefab;
	public SNSPostConfirmDialog snsPostConfirmDialogPrefab;

	public void Setup(bool twEnabled, bool fbEnabled, string message, int postType, long postTypeId)
	{
		this.twEnabled = twEnabled;
		this.fbEnabled = fbEnabled;
		this.message = message;
		this.postType = postType;
		this.postTypeId = postTypeId;
		// A fader at scale one covers a disabled button; scale zero hides it.
		faderTw.transform.localScale = twEnabled ? Vector3.zero : Vector3.one;
		faderFb.transform.localScale = fbEnabled ? Vector3.zero : Vector3.one;
	}

	private void OnPostTwitter()
	{
		if (!twEnabled)
		{
			return;
		}

		// A confirmation dialog is still open. pcDialog compares equal to null once that dialog
		// destroys its object on close.
		if (pcDialog != null)
		{
			return;
		}

		// An unlinked service only gets the link page; no post is made on this path.
		if(!PlayerDataUtility.PlayerParameter.IsTwitterEnable)
		{
			AuthSns(ConstSns.SNS_TYPE_TWITTER);
		}
		else
		{
			PostSns(ConstSns.SNS_TYPE_TWITTER);
		}
	}
	private void OnPostFacebook()
	{
		if (!fbEnabled)
		{
			return;
		}

		if (pcDialog != null)
		{
			return;
		}

		if(!PlayerDataUtility.PlayerParameter.IsFacebookEnable)
		{
			AuthSns(ConstSns.SNS_TYPE_FACEBOOK);
		}
		else
		{
			PostSns(ConstSns.SNS_TYPE_FACEBOOK);
		}
	}

	private void AuthSns(int snsType)
	{
		NetworkManager.Controller.AddRequest(new MessageSnsAuthRequest(snsType), delegate(BaseMessage _response)
		{
			MessageSnsAuthResponse response = _response as MessageSnsAuthResponse;
			if (response.Result == ResultCode.SUCCESS)
			{
				SNSWebViewDialog dialog = Instantiate(snsWebViewDialogPrefab) as SNSWebViewDialog;
				// No update callback is passed, so this window does not redraw after linking.
				dialog.Setup(response.AuthUrl, null, snsType);
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	private void PostSns(int snsType)
	{
		pcDialog = Instantiate(snsPostConfirmDialogPrefab) as SNSPostConfirmDialog;
		pcDialog.transform.parent = gameObject.transform;
		Vector3 pos = Camera.main.transform.position;
		pcDialog.transform.position = new Vector3(pos.x, pos.y, gameObject.transform.position.z);
		// For a message M this gives "M footer", and for Twitter only "M footer hashtag", with
		// both texts taken from the message table.
		string message = this.message + " " + StaticMessage.GetMessage("$_SNSPOST_FOOTER");
		if (snsType == ConstSns.SNS_TYPE_TWITTER)
			message += " " + StaticMessage.GetMessage("$_SNSPOST_HASHTAG");

		MessageSnsPostRequest request = new MessageSnsPostRequest(message, snsType, postType, postTypeId);
		pcDialog.Setup(new SNSPostConfirmDialog.ResponseParameter(request, delegate(string text)
		{
			// The same request object is sent, now holding the text the player edited in the
			// dialog.
			request.Message = text;
			// POST
			NetworkManager.Controller.AddRequest(request,
				delegate(BaseMessage _response)
				{
					MessageSnsPostResponse response  = _response as MessageSnsPostResponse;
					if (response.Result == ResultCode.SUCCESS)
					{
						ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_SNSPOSTDIALOG_COMPLETED"));
						ModalDialog.Small.Open(param);
					}
					else if (response.Result == ConstResultCode.SNS_POST_ERROR)
					{
						// On a post error the server may return a URL, which opens in a web view.
						// The button is enabled again so the player can retry.
						if (response.Url != null && 0 < response.Url.Length)
						{
							SNSWebViewDialog dialog = Instantiate(snsWebViewDialogPrefab) as SNSWebViewDialog;
							dialog.Setup(response.Url, null, snsType);
						}
						SetIconEnable(snsType, true);
					}
				}
			);
			PlayerUpdater.AddParameterAndResources();
			NetworkManager.Controller.PostRequest();
			// The button turns off once the request is sent. Only the SNS post error branch turns
			// it back on, so after a successful post the same service cannot be posted again from
			// this window.
			SetIconEnable(snsType, false);
		}));
	}
	
	private void SetIconEnable(int snsType, bool enable)
	{
		switch(snsType)
		{
			// snsType values other than the two services change nothing.
			case ConstSns.SNS_TYPE_TWITTER:
				faderTw.transform.localScale = enable ? Vector3.zero : Vector3.one;
				twEnabled = enable;
				break;
			case ConstSns.SNS_TYPE_FACEBOOK:
				faderFb.transform.localScale = enable ? Vector3.zero : Vector3.one;
				fbEnabled = enable;
				break;
		}
	}

	private void OnDestroy()
	{
		if (pcDialog != null)
		{
			Destroy(pcDialog);
		}
	}

	private bool twEnabled;
	private bool fbEnabled;
	private string message;
	private int postType;
	private long postTypeId;
	private SNSPostConfirmDialog pcDialog;
}
