/*
 * Shared base for modal dialogs. A subclass's Open calls OpenDialog, which opens the dialog at
 * once or queues it if any dialog is already open. Opening stores the parameters in sz, pushes
 * this dialog as back-button handler, moves it to the camera, runs the subclass setup and brings
 * the panel in. Closing locks the buttons, dismisses the panel, waits for the transition, runs the
 * response callback and then opens the next queued dialog.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public abstract class ModalDialog : MonoBehaviour, BackButtonHandler
{
	/// <summary>
	/// Shared by every ModalDialog subclass; it stays true until the last close empties the queue.
	/// </summary>
	private static bool         AnyDialogsOpen = false;

	private static Queue<QueuedDialog> queue = new Queue<QueuedDialog>();

	public UIPanel              panel;
	public UIButton[]           buttons;

	/// <summary>
	/// Parameters of the open dialog: set on open and set to null after close, so the yes and no
	/// handlers rely on a dialog being open.
	/// </summary>
	protected ResponseParameter sz;

	public static ModalDialogS      Small { get {return ModalDialogHolder.Instance.Small;} }
	public static ModalDialogBonus  Bonus { get {return ModalDialogHolder.Instance.Bonus;} }
	public static ModalDialogSNS    SNS   { get {return ModalDialogHolder.Instance.SNS;  } }
	public static ModalDialogS      Error { get {return ModalDialogHolder.Instance.Error;} }
	/// <summary>
	/// Looked up by object name on every access; null when no such object exists in the scene.
	/// </summary>
	public static ModalDialogParty  Party {
		get {
			GameObject dialogObj = GameObject.Find("ModalDialogParty");
			if (null != dialogObj) {
				return dialogObj.GetComponent<ModalDialogParty> ();
			}
			return null;
		}
	}
	public static ModalDialogResult Result {
		get {
			GameObject dialogObj = GameObject.Find("ModalDialogResult");
			if (null != dialogObj) {
				return dialogObj.GetComponent<ModalDialogResult> ();
			}
			return null;
		}
	}
	public bool IsOpen { get; protected set;}
	public bool IsBusy { get; private set; }


	public enum Button
	{
		Yes = 0,
		YesNo,
	}

	public class ResponseParameter
	{
		public ResponseCallback  yesButtonCallback			{get;set;}
		public ResponseCallback  noButtonCallback			{get;set;}
		public Button            buttonType					= Button.Yes;
		public string            text						= string.Empty;
		public string            yesButtonText				= string.Empty;
		public string            noButtonText				= string.Empty;

		public ResponseParameter(){}
		
		/// <summary>
		/// The text-only form gives one Yes button labelled with the $_MODALDIALOG_OK message and
		/// no callback.
		/// </summary>
		public ResponseParameter(string text) : this(text, null){}
		public ResponseParameter(string text, ResponseCallback yesButtonCallback) : this(text, StaticMessage.GetMessage("$_MODALDIALOG_OK"), yesButtonCallback){}
		public ResponseParameter(string text, string buttonText, ResponseCallback yesButtonCallback) : this(Button.Yes, text, buttonText, string.Empty, yesButtonCallback, null){}
		/// <summary>
		/// The two-callback form gives a YesNo dialog with empty button texts, which the subclasses
		/// replace with the default yes and no messages.
		/// </summary>
		public ResponseParameter(string text, ResponseCallback yesButtonCallback, ResponseCallback noButtonCallback) : this(Button.YesNo, text, string.Empty, string.Empty, yesButtonCallback, noButtonCallback){}

		public ResponseParameter(Button buttonType, string text, string yesText, string noText, ResponseCallback yesButtonCallback, ResponseCallback noButtonCallback) {
			this.buttonType				= buttonType;
			this.text					= text;
			this.yesButtonText			= yesText;
			this.noButtonText			= noText;
			this.yesButtonCallback		= yesButtonCallback;
			this.noButtonCallback		= noButtonCallback;
		}
	}

	public delegate void ResponseCallback();



	// call in Start()
	protected virtual void CallbackAfterStart() {
	}



	// call in Update()
	protected virtual void UpdateStep() {
		
	}



	protected virtual void CallbackBeforeBringIn() {
		
	}



	protected virtual void CallbackAfterBringIn() {
		
	}



	protected virtual void CallbackBeforeDismiss() {
		
	}



	protected virtual void CallbackAfterDismiss() {
		
	}

	

	protected virtual void OnYesButton() {
		CloseDialog(sz.yesButtonCallback);
	}



	protected virtual void OnNoButton() {
		CloseDialog(sz.noButtonCallback);
	}
	
	

	// BackButtonHandler
	public void OnBackButton() {
		// Ignored while closed, while buttons are locked during a close, and mid-transition, so
		// one press cannot close the dialog twice.
		if (IsOpen && !IsBusy && !panel.IsTransitioning) {
			HandleBackButton();
		}
	}

	protected virtual void HandleBackButton() {
		// A single-button dialog treats back as Yes; a YesNo dialog treats it as No.
		if (sz.buttonType == Button.Yes) {
			OnYesButton();
		} else {
			OnNoButton();
		}
	}



	void Start() {
		SetupPanel();
		CallbackAfterStart();
		// Parked at standbyPos until opened; DoOpenDialog moves it to modalDialogPos.
		gameObject.transform.localPosition = MenuVector.standbyPos;
	}



	void Update() {
		UpdateStep();
	}



	void SetupPanel() {
		if (null != panel){
			EZTransition transition	= null;
				// Only the Forward transitions are hooked, and the handlers below match names
				// exactly.
				transition	= panel.GetTransition("Bring In Forward");
				transition.AddTransitionStartDelegate (this.OnTransitionStartDelegate);
				transition.AddTransitionEndDelegate(this.OnTransitionEndDelegate);
				transition	= panel.GetTransition("Dismiss Forward");
				transition.AddTransitionStartDelegate (this.OnTransitionStartDelegate);
				transition.AddTransitionEndDelegate(this.OnTransitionEndDelegate);
		}
	}



	void OnTransitionStartDelegate(EZTransition transition) {
		if(transition.name.Equals("Bring In Forward")){
			// Shortcuts and banner input stay off from the start of bring-in until the dismiss
			// ends.
			HomeMenuObserver.ShortcutDisable();
			BannerBase.InputBlock = true;
			CallbackBeforeBringIn();
		}else if(transition.name.Equals("Dismiss Forward")){
			CallbackBeforeDismiss();
		}
	}
	
	
	
	void OnTransitionEndDelegate(EZTransition transition) {
		if(transition.name.Equals("Bring In Forward")){
			StartCoroutine(CallCallbackAfterTransition()); // NOTE: transition-ended-event fires pre mature
		}else if(transition.name.Equals("Dismiss Forward")){
			HomeMenuObserver.ShortcutEnable();
			BannerBase.InputBlock = false;
			CallbackAfterDismiss();
			gameObject.transform.localPosition = MenuVector.standbyPos;
		}
	}

	IEnumerator CallCallbackAfterTransition() {
		while (panel.IsTransitioning) {
			yield return true;
		}
		CallbackAfterBringIn();
	}

	protected void SetAllButtonStatus(bool buttonOn){
		foreach(UIButton button in buttons){
			// IsBusy follows the lock: while buttons are off, CloseDialog does nothing until they
			// are turned on again.
			button.collider.enabled = buttonOn;
		}
		if(buttonOn){
			IsBusy = false;
		}else{
			IsBusy = true;
		}
	}
	
	protected IEnumerator WaitForTransitioning(ResponseCallback callback)
	{
		// The do-while yields at least one frame before testing, so the callback never runs in the
		// same frame as Dismiss.
		do { yield return null; } while (panel.IsTransitioning);
		if (callback != null) {
			callback();
		}
	}

	// Dialogs can be opened from callback of other dialog, however the new instance does not open until the callback function ends.
	// (otherwise all buttons of that new dialog will be deactivated by current dialog instance in closing), so this function detects this situation.
	protected void OpenDialog(OpenMethod openMethod, ResponseParameter param){
		// Example: dialog A's Yes callback opens B. That callback runs before the private
		// CloseDialog resets state, so AnyDialogsOpen is still true, B is queued, and the dequeue
		// in CloseDialog then opens it.
		if(! AnyDialogsOpen){
			AnyDialogsOpen = true;
			DoOpenDialog(openMethod, param);
		}else{
			queue.Enqueue(new QueuedDialog(this, openMethod, param));
		}
	}

	private void DoOpenDialog(OpenMethod openMethod, ResponseParameter param)
	{
		IsOpen = true;
		// Stays the active back-button handler until CloseDialog pops it.
		ResidentModule.Instance.PushHandler(this);
		sz = param;
		gameObject.transform.localPosition = MenuVector.modalDialogPos;

		// Subclass setup runs after sz is set, because it reads the text and button labels from
		// sz.
		openMethod();
		panel.BringIn();
		SetAllButtonStatus(true);
	}
	

	protected void CloseDialog(ResponseCallback callback){
		if (IsBusy) { return; }
		ResidentModule.Instance.PopHandler(this);
		SetAllButtonStatus(false);
		panel.Dismiss();
		StartCoroutine(WaitForTransitioning(
			delegate {
				if (callback != null) {
					callback ();
				}
				CloseDialog();
			}));
	}


	private void CloseDialog() {
		sz = null;
		IsOpen = false;
		// The next queued dialog opens without clearing AnyDialogsOpen, so later requests keep
		// waiting behind it.
		if(queue.Count > 0){
			queue.Dequeue().Open();
		}else{
			AnyDialogsOpen = false;
		}
	}

	public delegate void OpenMethod();

	private class QueuedDialog {
		ModalDialog dialogInstance;
		OpenMethod onOpenCallback;
		ResponseParameter responseParam;
		
		public QueuedDialog(ModalDialog instance, OpenMethod callback, ResponseParameter param){
			dialogInstance  = instance;
			onOpenCallback  = callback;
			responseParam   = param;
		}
		
		public void Open() {
			dialogInstance.DoOpenDialog(onOpenCallback,  responseParam);
		}
	}
}
