/*
 * Generic modal dialog that shows a scrollable message with one button, a button pair or three
 * labelled buttons A, B and C. The Open overloads wrap a message, an error code or a three-button
 * parameter, then hand DoOpen or DoOpenTriple to OpenDialog; both read their text from sz.
 * Three-button mode is recognised by sz being a ResponseParameterS, which routes the back button
 * and Close to button C. Fading, the scroll reset and the deferred scroll bar setup run through
 * the lifecycle callbacks: firstFrame is set after bring-in and cleared on the next update.
 */
using System;
using UnityEngine;
using SpriteText = Dorbetor.PELRILIO.DragonFever.Client.SpriteText;

/// <summary>
/// ModalDialogS.
/// </summary>
public class ModalDialogS : ModalDialog
{	
	/// <summary>
	/// The button text.
	/// </summary>
	public SpriteText buttonText;
	
	/// <summary>
	/// The yes button text.
	/// </summary>
	public SpriteText yesButtonText;
	
	/// <summary>
	/// The no button text.
	/// </summary>
	public SpriteText noButtonText;

	/// <summary>
	/// The A button text.
	/// </summary>
	public SpriteText buttonAText;
	
	/// <summary>
	/// The B button text.
	/// </summary>
	public SpriteText buttonBText;
	
	/// <summary>
	/// The C button text.
	/// </summary>
	public SpriteText buttonCText;
	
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
	/// The scroll bar cache.
	/// </summary>
	public ScrollBar scrollBar;
	
	/// <summary>
	/// The scroll bar parent.
	/// </summary>
	public Transform scrollBarParent;
	
	/// <summary>
	/// クローンしたスクロールバーコンポーネント.
	/// </summary>
	private ScrollBar scrollBarClone;

	/// <summary>
	/// Set after bring-in so the next UpdateStep repositions the list and sets up the cloned scroll
	/// bar exactly once.
	/// </summary>
	private bool firstFrame;
	

	protected override void CallbackAfterStart ()
	{
		scrollBarClone = (ScrollBar)UnityEngine.Object.Instantiate (this.scrollBar);
		scrollBarClone.transform.parent = this.scrollBarParent;
	}
	
	/// <summary>
	/// Raises the update event.
	/// </summary>
	protected override void UpdateStep ()
	{
		if(firstFrame){
			scrollList.RepositionItems();
			scrollBarClone.Setup(scrollList);
			this.firstFrame = false;
		}
		
		if (panel.IsTransitioning && (scrollBarClone != null))
		{
			scrollList.RepositionItems();
			scrollBarClone.Setup(scrollList);
		}
	}
	
	/// <summary>
	/// Callbacks the before bring in.
	/// </summary>
	protected override void CallbackBeforeBringIn(){
		// フェードインアウト
		fader.SendMessage ("FadeOut");
		// スクロールリストを先頭に
		scrollList.ScrollListTo (0);
	}
	
	/// <summary>
	/// Callbacks the after bring in.
	/// </summary>
	protected override void CallbackAfterBringIn(){
		scrollList.RepositionItems();
		firstFrame = true;
	}
		
	/// <summary>
	/// Callbacks the before dismiss.
	/// </summary>
	protected override void CallbackBeforeDismiss() {
		// フェードインアウト
		fader.SendMessage ("FadeIn");
	}

	public void Open (ModalDialog.ResponseParameter param)
	{
		this.OpenDialog(DoOpen, param);
	}

	public void Open (ResponseParameterS param)
	{
		this.OpenDialog (DoOpenTriple, param);
	}

	/// <summary>
	/// Pulls the fader and panel forward to z -7 and -8 so this dialog draws over others; for
	/// example, a panel at (0, 0, -2) moves to (0, 0, -8). The closure keeps the old positions, and
	/// the delegate given to ResponseParameter puts both back.
	/// </summary>
	public void OpenInFront (string message)
	{
		Vector3 oldFaderPosition = fader.transform.localPosition;
		Vector3 oldPanelPosition = panel.transform.localPosition;
		fader.transform.localPosition = new Vector3(oldFaderPosition.x, oldFaderPosition.y, -7);
		panel.transform.localPosition = new Vector3(oldPanelPosition.x, oldPanelPosition.y, -8);

		Open(new ModalDialog.ResponseParameter(message,
		                                       delegate(){
												    fader.transform.localPosition = oldFaderPosition;
													panel.transform.localPosition = oldPanelPosition;
		                           				}));
	}

	private void DoOpen()
	{
		// Index 0 is the single Yes button and index 1 the other layout; index 2 is used only by
		// DoOpenTriple.
		if (sz.buttonType == ModalDialog.Button.Yes) {
			SetButtonEnabled(0);
		}else{
			SetButtonEnabled(1);
		}
		
		GameObject TextAreaObj = UnityUtil.findGameObjectByName (scrollListObj, "TextArea");
		if (TextAreaObj != null) {
			SpriteText sprText = TextAreaObj.GetComponent<SpriteText> ();
			if (sprText != null) {
				sprText.Text = sz.text;
			}
		}

		if (!sz.yesButtonText.Equals (string.Empty)) {
			buttonText.Text = sz.yesButtonText;
			yesButtonText.Text = sz.yesButtonText;
		} else {
			buttonText.Text = StaticMessage.GetMessage ("$_MODALDIALOG_YES");
			yesButtonText.Text = StaticMessage.GetMessage ("$_MODALDIALOG_YES");
		}

		if (!sz.noButtonText.Equals (string.Empty)) {
			noButtonText.Text = sz.noButtonText;
		} else {
			noButtonText.Text = StaticMessage.GetMessage ("$_MODALDIALOG_NO");
		}
	}

	public void DoOpenTriple ()
	{
		SetButtonEnabled (2);

		GameObject TextAreaObj = UnityUtil.findGameObjectByName (scrollListObj, "TextArea");
		if (TextAreaObj != null) {
			SpriteText sprText = TextAreaObj.GetComponent<SpriteText> ();
			if (sprText != null) {
				sprText.Text = sz.text;
			}
		}

		// Assumes sz is a ResponseParameterS, as passed by the matching Open overload. An empty
		// label falls back to the Yes message for A and B and to the No message for C.
		ResponseParameterS param = sz as ResponseParameterS;

		if (!param.buttonAText.Equals (string.Empty)) {
			buttonAText.Text = param.buttonAText;
		} else {
			buttonAText.Text = StaticMessage.GetMessage ("$_MODALDIALOG_YES");
		}

		if (!param.buttonBText.Equals (string.Empty)) {
			buttonBText.Text = param.buttonBText;
		} else {
			buttonBText.Text = StaticMessage.GetMessage ("$_MODALDIALOG_YES");
		}

		if (!param.buttonCText.Equals (string.Empty)) {
			buttonCText.Text = param.buttonCText;
		} else {
			buttonCText.Text = StaticMessage.GetMessage ("$_MODALDIALOG_NO");
		}
	}

	public void Open(int error, ModalDialog.ResponseCallback response)
	{
		// The error code maps to a message id, and String.Format puts the code into that message's
		// {0} placeholder when it has one.
		String stringID = LangResultCode.get (error);
		ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter (
			String.Format(StaticMessage.GetMessage (stringID), error),
			StaticMessage.GetMessage("$_CLOSE"), response);
		Open (param);
	}

	public void Open (int error, ModalDialog.ResponseCallback yesResponse, ModalDialog.ResponseCallback noResponse)
	{
		String stringID = LangResultCode.get (error);
		ModalDialog.ResponseParameter param;
		// With RetryButtonOnly set, only a Retry button calling yesResponse is shown and
		// noResponse goes unused; otherwise Retry and Close are offered as a Yes/No pair.
		if (Observer.Instance.RetryButtonOnly)
		{
			param = new ModalDialog.ResponseParameter (String.Format(StaticMessage.GetMessage (stringID), error),
				StaticMessage.GetMessage ("$_RETRY"), yesResponse);
		}
		else
		{
			param = new ModalDialog.ResponseParameter (Button.YesNo, String.Format(StaticMessage.GetMessage (stringID), error),
				StaticMessage.GetMessage ("$_RETRY"), StaticMessage.GetMessage ("$_CLOSE"), yesResponse, noResponse);
		}
		Open (param);
	}

	/// <summary>
	/// A, B and C each close the dialog with their own callback, or with none when sz is not a
	/// three-button parameter.
	/// </summary>
	private void OnAButton ()
	{
		ResponseParameterS param = sz as ResponseParameterS;
		CloseDialog (param != null ? param.buttonACallback : null);
	}

	private void OnBButton ()
	{
		ResponseParameterS param = sz as ResponseParameterS;
		CloseDialog (param != null ? param.buttonBCallback : null);
	}

	private void OnCButton ()
	{
		ResponseParameterS param = sz as ResponseParameterS;
		CloseDialog (param != null ? param.buttonCCallback : null);
	}

	/// <summary>
	/// In three-button mode the back button acts as button C; other layouts keep the base
	/// behaviour.
	/// </summary>
	protected override void HandleBackButton () {
		ResponseParameterS param = sz as ResponseParameterS;
		if (param != null) {
			OnCButton ();
		} else {
			base.HandleBackButton ();
		}
	}
	
	public void Close ()
	{
		// With no parameter held, returns without closing anything.
		if (sz == null) {
			return;
		}
		ResponseParameterS param = sz as ResponseParameterS;
		if (param != null) {
			OnCButton ();
		} else {
			OnNoButton ();
		}
	}

	/// <summary>
	/// Activates only the button at index and deactivates the rest, skipping empty slots; an index
	/// past the array end hides them all.
	/// </summary>
	void SetButtonEnabled (int index) {
		for (int i = 0; i < buttonObj.Length; i++) {
			if (buttonObj[i] != null)
				buttonObj[i].SetActive(i == index);
		}
	}

	/// <summary>
	/// レスポンスパラメーター.
	/// </summary>
	public new class ResponseParameterS : ModalDialog.ResponseParameter
	{
		/// <summary>
		/// Callbacks and labels for buttons A, B and C; the labels default to empty so DoOpenTriple
		/// uses its fallback messages.
		/// </summary>
		public ModalDialog.ResponseCallback buttonACallback { get; set; }
		public ModalDialog.ResponseCallback buttonBCallback { get; set; }
		public ModalDialog.ResponseCallback buttonCCallback { get; set; }
		public string buttonAText = string.Empty;
		public string buttonBText = string.Empty;
		public string buttonCText = string.Empty;
	}
}
