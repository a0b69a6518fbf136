/*
 * General scrolling-text dialog with one or two buttons. Open hands DoOpen to the base queue;
 * DoOpen picks the button row, sets the text with its alignment and fills the button labels, and
 * the base class then brings the panel in. ResponseError builds a single-button error dialog from
 * a numeric result code. The transition hooks fade, reset the scroll and resync the cloned scroll
 * bar as in the other scrolling dialogs.
 */
using UnityEngine;
using System;

public class ModalDialogL : ModalDialog
{
	public SpriteText        buttonText;
	public SpriteText        yesButtonText;
	public SpriteText        noButtonText;
	public GameObject[]      buttonObj;
	public GameObject        scrollListObj;
	public UIScrollList      scrollList;
	public GameObject        fader;
	public ScrollBar         scrollBar;
	private ScrollBar        scrollBarClone;
	private bool             firstFrame = false;

	public class ResponseParameterL : ResponseParameter
	{
		public SpriteText.Alignment_Type alignmentType = SpriteText.Alignment_Type.Center;
		
		public ResponseParameterL(){}
		
		/// <summary>
		/// Unlike the base text-only form, the yes text stays empty here, so DoOpen labels the
		/// button with $_MODALDIALOG_YES rather than $_MODALDIALOG_OK.
		/// </summary>
		public ResponseParameterL(string text) : base (Button.Yes, text, string.Empty, string.Empty, null, null){}
		
		public ResponseParameterL(string text, ResponseCallback yesButtonCallback) : base (Button.Yes, text, string.Empty, string.Empty, yesButtonCallback, null){}
		
		public ResponseParameterL(string text, string buttonText, ResponseCallback yesButtonCallback) : base(Button.Yes, text, buttonText, string.Empty, yesButtonCallback, null){}
		
		public ResponseParameterL(string text, ResponseCallback yesButtonCallback, ResponseCallback noButtonCallback) : base(Button.YesNo, text, string.Empty, string.Empty, yesButtonCallback, noButtonCallback){}

		public ResponseParameterL(Button buttonType, string text, string yesText, string noText, ResponseCallback yesButtonCallback, ResponseCallback noButtonCallback ):base(buttonType, text, yesText, noText, yesButtonCallback, noButtonCallback)
		{

		}
	}

	protected override void CallbackAfterStart() {
		// The clone is parented under ModalDialogL_Parts, or under ModalDialogBonus_Parts when the
		// first is absent.
		scrollBarClone = (ScrollBar)Instantiate(scrollBar);
		Transform parent_transform = panel.transform.FindChild("ModalDialogL_Parts");
		if(null == parent_transform){
			parent_transform = panel.transform.FindChild("ModalDialogBonus_Parts");
		}
		scrollBarClone.transform.parent = parent_transform.transform;
	}


	
	protected override void UpdateStep() {
		// (1) width of scrollList is 0 before bring-in-transition-comleted
		// (2) deactivated scrollList is not repositioned automatically
		if(firstFrame){
			scrollList.RepositionItems();
			scrollBarClone.Setup(scrollList);
			firstFrame = false;
		}
		
		if (panel.IsTransitioning && scrollBarClone != null) {
			scrollList.RepositionItems();
			scrollBarClone.Setup(scrollList);
		}
	}


	protected override void CallbackBeforeBringIn() {
		fader.SendMessage("FadeOut");
		scrollList.ScrollListTo(0.0f);
	}
	
	

	protected override void CallbackAfterBringIn() {
		scrollList.RepositionItems(); // see UpdateStep()
		firstFrame = true;
	}
	
	

	protected override void CallbackBeforeDismiss() {
		fader.SendMessage("FadeIn");
	}

	public void Open(ResponseParameterL param) {

		OpenDialog (new OpenMethod (DoOpen), param);
	}

	private void DoOpen() {
		if(sz.buttonType == Button.Yes){
			buttonObj[0].SetActive(true);
			buttonObj[1].SetActive(false);
		}else{
			buttonObj[0].SetActive(false);
			buttonObj[1].SetActive(true);
		}
		
		// Open accepts only ResponseParameterL, so this cast finds the alignment the caller set.
		ResponseParameterL param = sz as ResponseParameterL;
		
		GameObject text_obj = UnityUtil.findGameObjectByName(scrollListObj , "TextArea");
		if(null != text_obj){
			SpriteText text_sprite = text_obj.GetComponent<SpriteText>();
			if(null != text_sprite){
				text_sprite.Text = sz.text;
				text_sprite.alignment = param.alignmentType;
			}
		}

		// A caller that leaves a label empty gets the default yes or no message.
		if(! sz.yesButtonText.Equals(string.Empty)){
			buttonText.Text = yesButtonText.Text = sz.yesButtonText;
		}else{
			buttonText.Text = yesButtonText.Text = StaticMessage.GetMessage("$_MODALDIALOG_YES");
		}
		if(! sz.noButtonText.Equals(string.Empty)){
			noButtonText.Text = sz.noButtonText;
		}else{
			noButtonText.Text = StaticMessage.GetMessage("$_MODALDIALOG_NO");
		}
	}

	public void ResponseError(int error, ResponseCallback response)
	{
		// The code is mapped to a message key whose text becomes the body; the only button reads
		// $_CLOSE and runs response after the dialog has closed.
		string result_key = LangResultCode.get(error);
		ResponseParameterL response_param = new ResponseParameterL (StaticMessage.GetMessage(result_key),
		                                                                StaticMessage.GetMessage("$_CLOSE"), response);
		Open(response_param);
	}
}
