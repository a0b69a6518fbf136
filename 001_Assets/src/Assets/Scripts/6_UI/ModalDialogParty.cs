/*
 * Celebration dialog with an icon. Open sets the icon from a panel status, starts fireworks and
 * plays the Gacha sound, then queues DoOpen through the base class, which fills the button row,
 * body text and labels from sz. The scroll-bar clone is parented to the assigned scrollBarParent
 * and resynced like the other scrolling dialogs.
 */
using UnityEngine;
using System;

public class ModalDialogParty : ModalDialog
{
	public SpriteText        buttonText;
	public SpriteText        yesButtonText;
	public SpriteText        noButtonText;
	public GameObject[]      buttonObj;
	public EffectFireworks   fireworks;
	public GameObject        scrollListObj;
	public UIScrollList      scrollList;
	public GameObject        fader;
	public ScrollBar         scrollBar;
	private ScrollBar        scrollBarClone;
	public Transform         scrollBarParent;
	public SimSprite         icon;
	private bool             firstFrame = false;
	/// <summary>
	/// Keeps its last value between opens; starts at 0.
	/// </summary>
	private int              iconId = 0;

	protected override void CallbackAfterStart() {
		scrollBarClone = (ScrollBar)Instantiate(scrollBar);
		scrollBarClone.transform.parent = scrollBarParent;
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

	
	public void Open(ResponseParameter param, int panelStatus){
		// Status 0, 6 and 2 map to icon states 0, 1 and 2; any other status reuses the previous
		// iconId, so 6 followed by 4 shows state 1 both times.
		switch(panelStatus){
			case 0: iconId = 0; break;
			case 6: iconId = 1; break;
			case 2: iconId = 2; break;
		}
		icon.SetState(iconId);
		fireworks.StartFireworks();
		SeHandler.Instance.Play(SeID.Gacha);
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
		
		GameObject text_obj = UnityUtil.findGameObjectByName(scrollListObj , "TextArea");
		if(null != text_obj){
			SpriteText text_sprite = text_obj.GetComponent<SpriteText>();
			if(null != text_sprite){
				// No alignment is set here, so the text keeps whatever alignment the SpriteText
				// already has.
				text_sprite.Text = sz.text;
			}
		}
		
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
}
