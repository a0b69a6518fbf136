/*
 * Scrolling-text dialog for bonus notices. Open picks one of two images by bonus type, starting
 * fireworks for Lesson, then hands DoOpen to the base queue. DoOpen shows the one- or two-button
 * row and fills the text, alignment and button labels from sz. The transition hooks fade the
 * fader, reset the scroll and keep the cloned scroll bar in step with the list.
 */
using UnityEngine;
using System;

public class ModalDialogBonus : ModalDialog
{
	public SpriteText        buttonText;
	public SpriteText        yesButtonText;
	public SpriteText        noButtonText;
	public GameObject[]      buttonObj;
	public SimSprite[]       imageObj;
	public EffectFireworks   fireworks;
	public GameObject        scrollListObj;
	public UIScrollList      scrollList;
	public GameObject        fader;
	public ScrollBar         scrollBar;
	private ScrollBar        scrollBarClone;
	private bool             firstFrame = false;
	
	
	public class ResponseParameterBonus : ResponseParameter
	{	
		public BonusType bonusType	= BonusType.Momentum;
		public SpriteText.Alignment_Type alignmentType = SpriteText.Alignment_Type.Center;
		
		public enum BonusType
		{
			Momentum = 0,
			Lesson,
		}
	}


	protected override void CallbackAfterStart() {
		// The scroll bar is cloned at start and parented under whichever of the two named part
		// objects is found first.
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

	public void Open(ResponseParameterBonus param){
		// Lesson shows imageObj[1] with fireworks; Momentum shows imageObj[0].
		if(param.bonusType == ResponseParameterBonus.BonusType.Lesson){
			imageObj[0].gameObject.SetActive(false);
			imageObj[1].gameObject.SetActive(true);
			fireworks.StartFireworks();
		}else{
			imageObj[1].gameObject.SetActive(false);
			imageObj[0].gameObject.SetActive(true);
		}
		OpenDialog (new OpenMethod (DoOpen), param);
	}

	private void DoOpen() {
		gameObject.transform.localPosition = MenuVector.modalDialogPos;
		ResponseParameterBonus param = sz as ResponseParameterBonus;
		// buttonObj[0] is the row shown for a single button and buttonObj[1] the row shown for
		// yes/no.
		if(sz.buttonType == Button.Yes){
			buttonObj[0].SetActive(true);
			buttonObj[1].SetActive(false);
		}else{
			buttonObj[0].SetActive(false);
			buttonObj[1].SetActive(true);
		}
		
		GameObject text_obj = UnityUtil.findGameObjectByName(scrollListObj , "TextArea");
		if(null != text_obj){
			SpriteText text_sprite = text_obj.GetComponent<SpriteText>();
			if(null != text_sprite){
				text_sprite.Text = sz.text;
				text_sprite.alignment = param.alignmentType;
			}
		}

		// Empty texts fall back to the default yes and no messages; buttonText and yesButtonText
		// both receive the yes label.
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
		
		panel.BringIn();
		SetAllButtonStatus(true);
	}
	
	protected override void HandleBackButton() {
		// Back always takes the Yes path here, even on a YesNo dialog.
		OnYesButton();
	}
}
