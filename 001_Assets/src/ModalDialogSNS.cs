/*
 * Modal dialog with a title and a scrollable message that can also carry a web link and a social
 * posting window as extra scroll list items. Open passes a ResponseParameterSNS to OpenDialog
 * along with DoOpen. DoOpen fills the title, text alignment and button labels, then adds or
 * removes the two extra items according to the parameter's enable flags. addWebLink and
 * addSNSWindow record whether each item is in the list, so repeated opens add each item at most
 * once and remove it only if present. The web link object is created at start and the post window
 * on the first DoOpen; both wait at MenuVector.standbyPos while out of the list.
 */
using System;
using UnityEngine;
using SpriteText = Dorbetor.PELRILIO.DragonFever.Client.SpriteText;

/// <summary>
/// ModalDialogSNS.
/// </summary>
public class ModalDialogSNS : ModalDialog
{
	//--------------------------------------
	// 定義・属性
	//--------------------------------------
	
	/// <summary>
	/// The title.
	/// </summary>
	public SpriteText titleText;
	public SpriteText buttonText;
	public SpriteText yesButtonText;
	public SpriteText noButtonText;
	
	/// <summary>
	/// The button object.
	/// </summary>
	public GameObject[] buttonObj;
	
	/// <summary>
	/// The @scrollList object.
	/// </summary>
	public GameObject	scrollListObj;
	
	/// <summary>
	/// The scroll list.
	/// </summary>
	public UIScrollList	scrollList;
	
	//フェーダ
	/// <summary>
	/// The fader.
	/// </summary>
	public GameObject fader;
	
	/// <summary>
	/// The prefabSNSPostWindow.
	/// </summary>
	public SNSPostWindow snsPostWindowPrefab;
	
	/// <summary>
	/// The snsPostWindow.
	/// </summary>
	public GameObject snsObj;
	
	/// <summary>
	/// The scroll bar cache.
	/// </summary>
	public ScrollBar scrollBar;
	
	/// <summary>
	/// The scroll bar parent.
	/// </summary>
	public Transform scrollBarParent;
	
	/// <summary>
	/// SNSPostWindow.
	/// </summary>
	private SNSPostWindow snsPostWindow;
	
	/// <summary>
	/// Weblink.
	/// </summary>
	public GameObject webLinkPrefab;
	
	/// <summary>
	/// Weblink.
	/// </summary>
	private GameObject webLinkObj;
	
	/// <summary>
	/// クローンしたスクロールバーコンポーネント.
	/// </summary>
	private ScrollBar scrollBarClone;
	
	/// <summary>
	/// Set after bring-in so the next UpdateStep repositions the list and sets up the cloned scroll
	/// bar once.
	/// </summary>
	private bool firstFrame;
	
	/// <summary>
	/// True while webLinkObj is an item of scrollList; DoOpen checks it before adding or removing.
	/// </summary>
	private bool addWebLink;
	/// <summary>
	/// The same flag for the post window.
	/// </summary>
	private bool addSNSWindow;
	
	protected override void CallbackAfterStart ()
	{
		scrollBarClone = (ScrollBar)UnityEngine.Object.Instantiate (this.scrollBar);
		scrollBarClone.transform.parent = this.scrollBarParent;
		
		webLinkObj = Instantiate (webLinkPrefab) as GameObject;
		webLinkObj.transform.parent = this.gameObject.transform;
		webLinkObj.transform.localPosition = MenuVector.standbyPos;
	}
	
	protected override void UpdateStep ()
	{
		if (firstFrame) {
			scrollList.RepositionItems ();
			scrollBarClone.Setup (scrollList);
			this.firstFrame = false;
		}
		
		if (panel.IsTransitioning && (scrollBarClone != null)) {
			scrollList.RepositionItems ();
			scrollBarClone.Setup (scrollList);
		}
	}
	
	protected override void CallbackBeforeBringIn ()
	{
		// フェードインアウト
		fader.SendMessage ("FadeOut");
		// スクロールリストを先頭に
		scrollList.ScrollListTo (0);
	}
	
	
	protected override void CallbackAfterBringIn ()
	{
		scrollList.RepositionItems ();
		firstFrame = true;
	}
	
	protected override void CallbackBeforeDismiss ()
	{
		// フェードインアウト
		fader.SendMessage ("FadeIn");
	}

	public void Open (ResponseParameterSNS param)
	{
		this.OpenDialog (DoOpen, param);
	}
	
	private void DoOpen ()
	{
		if (sz.buttonType == ModalDialog.Button.Yes) {
			buttonObj [0].SetActive (true);
			buttonObj [1].SetActive (false);
		} else {
			buttonObj [0].SetActive (false);
			buttonObj [1].SetActive (true);
		}

		// Assumes sz is a ResponseParameterSNS, since the title, alignment and SNS flags are read
		// from it.
		ResponseParameterSNS param = sz as ResponseParameterSNS;
		
		GameObject TextAreaObj = UnityUtil.findGameObjectByName (scrollListObj, "TextArea");
		if (TextAreaObj != null) {
			SpriteText sprText = TextAreaObj.GetComponent<SpriteText> ();
			if (sprText != null) {
				sprText.Text = sz.text;
				sprText.alignment = param.alignmentType;
			}
		}

		titleText.Text = param.title;
		
		// With no custom label, the single button reads Close while the paired Yes button reads
		// Yes.
		if (!sz.yesButtonText.Equals (string.Empty)) {
			buttonText.Text = sz.yesButtonText;
			yesButtonText.Text = sz.yesButtonText;
		} else {
			buttonText.Text = StaticMessage.GetMessage ("$_CLOSE");
			yesButtonText.Text = StaticMessage.GetMessage ("$_MODALDIALOG_YES");
		}

		if (!sz.noButtonText.Equals (string.Empty)) {
			noButtonText.Text = sz.noButtonText;
		} else {
			noButtonText.Text = StaticMessage.GetMessage ("$_MODALDIALOG_NO");
		}

		if (param.enableWebLink) {
			if (!addWebLink) {
				// A zeroed local position brings the object back from the standby spot before it
				// joins the list.
				webLinkObj.transform.localPosition = Vector3.zero;
				scrollList.AddItem (webLinkObj);
				addWebLink = true;
			}
			SNSWebLink webLinkComponent = webLinkObj.GetComponent<SNSWebLink> ();
			if (webLinkComponent != null) {
				webLinkComponent.Setup (param.webMessage, param.webUrl);
			}
		} else if (addWebLink) {
			// Removal returns the object to the dialog, parks it at the standby position and keeps
			// it active, ready to be added again on a later open.
			UIListItemContainer webLinkContainer = webLinkObj.GetComponent<UIListItemContainer> ();
			scrollList.RemoveItem (webLinkContainer, false, false);
			webLinkObj.transform.parent = this.gameObject.transform;
			webLinkObj.transform.localPosition = MenuVector.standbyPos;
			webLinkObj.SetActive(true);
			addWebLink = false;
		}

		// Created once on first use and reused for every later open.
		if (snsPostWindow == null) {
			snsPostWindow = Instantiate (snsPostWindowPrefab) as SNSPostWindow;
			snsPostWindow.transform.parent = this.gameObject.transform;
			snsPostWindow.transform.localPosition = MenuVector.standbyPos;
		}

		if (param.enableSNSWindow) {
			if (!addSNSWindow) {
				snsPostWindow.transform.localPosition = Vector3.zero;
				scrollList.AddItem (snsPostWindow.gameObject);
				addSNSWindow = true;
			}
			// Setup receives the negated Twitter and Facebook used flags, so a service already
			// used is passed as false.
			snsPostWindow.Setup (!param.usedFlagTwitter, !param.usedFlagFacebook, param.outsideBody, param.postType, param.postTypeId);
		} else if (addSNSWindow) {
			UIListItemContainer snsContainer = snsPostWindow.GetComponent<UIListItemContainer> ();
			scrollList.RemoveItem (snsContainer, false, false);
			snsPostWindow.transform.parent = this.gameObject.transform;
			snsPostWindow.transform.localPosition = MenuVector.standbyPos;
			snsPostWindow.gameObject.SetActive(true);
			addSNSWindow = false;
		}
	}
	
	/// <summary>
	/// レスポンスパラメーター.
	/// </summary>
	public new class ResponseParameterSNS : ModalDialog.ResponseParameter
	{
		public string title = string.Empty;
		public int postType = 0;
		public long postTypeId = 0L;
		public string outsideBody = string.Empty;
		public bool usedFlagTwitter = false;
		public bool usedFlagFacebook = false;
		public bool enableSNSWindow = false;
		public string webMessage = string.Empty;
		public string webUrl = string.Empty;
		public bool enableWebLink = false;
		public SpriteText.Alignment_Type alignmentType;
		
		public ResponseParameterSNS ()
		{
		}
		
		/// <summary>
		/// Both short constructors build a single Yes button with empty labels, so DoOpen falls
		/// back to Close, Yes and No.
		/// </summary>
		public ResponseParameterSNS (string title, string text)
			: this (Button.Yes, title, text, string.Empty, string.Empty, null, null)
		{
		}

		public ResponseParameterSNS (string title, string text, ModalDialog.ResponseCallback yesButtonCallback)
			: this (Button.Yes, title, text, string.Empty, string.Empty, yesButtonCallback, null)
		{
		}
		
		public ResponseParameterSNS (Button buttonType, string title, string text, string yesText, string noText, ModalDialog.ResponseCallback yesButtonCallback, ModalDialog.ResponseCallback noButtonCallback):
			base(buttonType, text, yesText, noText, yesButtonCallback, noButtonCallback)
		{
			this.title = title;
		}
		
		/// <summary>
		/// Stores the posting details and turns on the post window; returns the same instance so
		/// the call can be chained after construction.
		/// </summary>
		public ModalDialogSNS.ResponseParameterSNS SetOutsideInfo (int postType, long postTypeId, string outsideBody, bool usedFlagTwitter, bool usedFlagFacebook)
		{
			this.postType = postType;
			this.postTypeId = postTypeId;
			this.outsideBody = outsideBody;
			this.usedFlagTwitter = usedFlagTwitter;
			this.usedFlagFacebook = usedFlagFacebook;
			this.enableSNSWindow = true;
			return this;
		}
		/// <summary>
		/// Enables the web link item with its message and address.
		/// </summary>
		public void SetWebLink(string message, string url)
		{
			this.webMessage = message;
			this.webUrl = url;
			this.enableWebLink = true;
		}
	}
}
