/*
 * A confirmation panel that shows an SNS post for editing before it is sent. Setup stores the
 * request and callback, then fades the panel in one frame later. When that transition ends, the
 * text field is filled with a new line plus the request message. Post passes the edited text to
 * the callback and closes the panel. postFlag blocks a second post and any other close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class SNSPostConfirmDialog : MonoBehaviour
{
	public delegate void ResponseCallback(string text);

	public class ResponseParameter
	{
		public ResponseParameter(MessageSnsPostRequest request) : this(request, null) {}

		public ResponseParameter(MessageSnsPostRequest request, ResponseCallback onPostCallback)
		{
			this.request = request;
			this.onPostCallback = onPostCallback;
		}

		public MessageSnsPostRequest request;
		public ResponseCallback onPostCallback {get; set;}
	}

	public UIPanel panel;
	public Fader fader;
	public UITextField postText;

	public void Setup(ResponseParameter param)
	{
		parameter = param;
		StartCoroutine(Init());
	}

	private IEnumerator Init()
	{
		yield return false;

		fader.FadeOut();
		panel.BringIn();
		panel.AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition transition) {
			Vector3 pos = postText.transform.position;
			postText.transform.position = new Vector3(pos.x, pos.y, -9.5f);
			postText.Text = CommonUtils.NewLine() + parameter.request.Message;
		});
	}

	private void OnPost()
	{
		if (postFlag)
		{
			return;
		}
		postFlag = true;
		// Posting needs a callback; the one-argument constructor leaves it null.
		parameter.onPostCallback(postText.Text);
		OnClose(true);
	}

	private void OnClose()
	{
		OnClose(false);
	}

	private void OnClose(bool fromPostButton)
	{
		// After a post only the post path may close, so a tap on close cannot run a second
		// Dismiss.
		if (postFlag && !fromPostButton)
		{
			return;
		}
		fader.FadeIn();
		panel.Dismiss();
		panel.AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition transition) {
			Destroy(gameObject);
			postFlag = false;
		});
	}
	
	private ResponseParameter parameter;
	private bool postFlag = false;
}
