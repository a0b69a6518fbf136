/*
 * A web view dialog for SNS account linking. Setup loads the URL, listens for messages from the
 * page and fades the panel in one frame later. A close, success or fail message from the page, or
 * the base close action, unhooks and disposes the web view and fades out. After the transition it
 * destroys itself and shows any result text. The same close queues a request to refresh the
 * player's Twitter and Facebook link flags, then calls the update callback.
 */
using UnityEngine;
using System.Collections;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class SNSWebViewDialog : BaseWebView
{
	public UIPanel panel;
	public Fader fader;

	public void Setup(string url, ModalDialog.ResponseCallback updateCallback, int snsType)
	{
		this.updateCallback = updateCallback;
		this.snsType = snsType;
		InitWebView(url, Screen.height / 4.0f, panel);

		if (webViewObject != null)
		{
			webViewObject.OnReceivedMessage += HandleReceivedMessage;
		}

		gameObject.transform.position = CameraUtility.GetMainCameraPosXY(0f);

		StartCoroutine("Init");
	}

	private void HandleReceivedMessage(UniWebView webView, UniWebViewMessage message)
	{
		string path = message.path;

		if (path.Equals("close"))
		{
			// The page reports its result through the message path; any other path is ignored.
			Close(null, false);
		}
		else if (path.Equals("success"))
		{
			Close(StaticMessage.GetMessage("$_SNSAUTH_SUCCESS"), true);
		}
		else if (path.Equals("fail"))
		{
			Close(StaticMessage.GetMessage("$_SNSAUTH_FAIL"), false);
		}
	}

	private IEnumerator Init()
	{
		yield return false;

		fader.FadeOut();
		panel.BringIn();
	}

	public override void OnClose()
	{
		Close(null, false);
	}

	private void Close(string message, bool sendFirstMessage)
	{
		if (webViewObject != null)
		{
			webViewObject.OnReceivedMessage -= HandleReceivedMessage;
		}
		DisposeWebView();

		fader.FadeIn();
		panel.Dismiss();
		panel.AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition transition) {
			Destroy(gameObject);
			
			// Only success and fail carry a message; a plain close shows nothing.
			if (message != null)
			{
				ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(message);
				ModalDialog.Small.Open(param);
			}
		});
		
		// Check SNS State
		NetworkManager.Controller.AddRequest(new MessageGetSnsStateRequest(), delegate(BaseMessage _response) 
		{
			MessageGetSnsStateResponse response = _response as MessageGetSnsStateResponse;
			if (response.Result == ResultCode.SUCCESS)
			{
				// The server sends 1 for a linked service, and any other value clears the flag.
				PlayerDataUtility.PlayerParameter.IsTwitterEnable = response.TwitterEnable == 1;
				PlayerDataUtility.PlayerParameter.IsFacebookEnable = response.FacebookEnable == 1;
			}
			// The callback runs even when the state request fails, so callers redraw with the
			// flags they already have.
			if (updateCallback != null)
			{
				updateCallback();
			}
		});
		PlayerUpdater.AddParameterAndResources();

		if(sendFirstMessage)
		{
			// After a successful link, a start message with footer, plus a hashtag for Twitter, is
			// posted with post type and id 0. Its response is ignored.
			string message2 = StaticMessage.GetMessage("$_SNSPOST_START") + " " + StaticMessage.GetMessage("$_SNSPOST_FOOTER");
			if (snsType == ConstSns.SNS_TYPE_TWITTER)
				message2 += " " + StaticMessage.GetMessage("$_SNSPOST_HASHTAG");
			NetworkManager.Controller.AddRequest(new MessageSnsPostRequest(
				message2, snsType, 0, 0), delegate(BaseMessage _response) {});
		}

		// One PostRequest sends the state check and, after a success, the first post together.
		NetworkManager.Controller.PostRequest();
	}

	private ModalDialog.ResponseCallback updateCallback;
	private int snsType;
}
