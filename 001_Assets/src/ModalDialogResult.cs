/*
 * Shows a result dialog with a headline logo or a helper's friend panel, optional fireworks and
 * sound, a scrollable message, and either a single Yes button or a second button set. Open picks
 * the logo or helper panel and hands DoOpen to OpenDialog, and DoOpen fills the text and button
 * labels from sz. The lifecycle callbacks fade the backdrop and reset the scroll list. They also
 * set firstFrame, so the next UpdateStep lays out the list and the cloned scroll bar once more.
 * CallbackAfterStart must run before Open, because it builds the logo list and the helper panel
 * that Open uses.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using SpriteText = Dorbetor.PELRILIO.DragonFever.Client.SpriteText;

public class ModalDialogResult : ModalDialog
{	
	public enum logoType
	{
		rankup,
		areacomplete,
		missionfailed,
		fevertime,
		monstercomplete,
		helper,
		none
	}
	
	public SpriteText buttonText;
	public SpriteText yesButtonText;
	public SpriteText noButtonText;
	public GameObject[] buttonObj;
	public EffectFireworks fireworks;
	public GameObject scrollListObj;
	public UIScrollList scrollList;
	public GameObject fader;
	public ScrollBar scrollBar;
	public Transform scrollBarParent;

	public GameObject rankUp;
	public GameObject areaComplete;
	public GameObject missionfailed;
	public GameObject feverTime;
	public GameObject monsterComplete;
	public GameObject helperPanelParent;

	public GameObject friendListItem;
	
	private ScrollBar scrollBarClone;
	private bool firstFrame;

	/// <summary>
	/// Every logo plus the helper panel parent, kept in one list so DisactiveLogos can hide them
	/// all before the new one is shown.
	/// </summary>
	private List<GameObject> logos;

	private GameObject helperPanelobj;
	private FriendListItem helperobj;

	/// <summary>
	/// Helper shown by the current dialog, or null when a logo is shown instead; null stops
	/// UpdateStep from refreshing the helper panel.
	/// </summary>
	private MessageHelperInfo helperInfo;

	protected override void CallbackAfterStart ()
	{
		logos = new List<GameObject> ();
		logos.Add (rankUp);
		logos.Add (areaComplete);
		logos.Add (missionfailed);
		logos.Add (feverTime);
		logos.Add (monsterComplete);
		logos.Add (helperPanelParent);

		scrollBarClone = (ScrollBar)Object.Instantiate (this.scrollBar);
		scrollBarClone.transform.parent = this.scrollBarParent;

		// One friend list item is created under the helper panel parent and reused for every
		// helper result.
		helperPanelobj = Instantiate(friendListItem) as GameObject;
		helperPanelobj.transform.parent = helperPanelParent.transform;
		helperPanelobj.transform.localPosition = Vector3.zero;
		helperobj = helperPanelobj.GetComponentInChildren<FriendListItem> ();
		helperInfo = null;
	}
	
	protected override void UpdateStep ()
	{
		if(firstFrame){
			scrollList.RepositionItems();
			scrollBarClone.Setup(scrollList);
			this.firstFrame = false;
		}
		
		// While the panel is transitioning, the list layout and the scroll bar are redone on every
		// frame.
		if (panel.IsTransitioning && (scrollBarClone != null))
		{
			scrollList.RepositionItems();
			scrollBarClone.Setup(scrollList);
		}
		if (helperInfo != null && panel.IsTransitioning) {
			helperobj.Setup(helperInfo, null);
		}
	}
	
	protected override void CallbackBeforeBringIn(){
		// フェードインアウト
		fader.SendMessage ("FadeOut");
		// スクロールリストを先頭に
		scrollList.ScrollListTo (0);
	}
	
	protected override void CallbackAfterBringIn(){
		scrollList.RepositionItems();
		firstFrame = true;
	}
		
	protected override void CallbackBeforeDismiss() {
		// フェードインアウト
		fader.SendMessage ("FadeIn");
	}
	public void Open (ResultDialog resultDialog)
	{
		DisactiveLogos ();
		// A helper takes precedence over Logotype; with no helper, the helper and none logo types
		// leave every logo hidden.
		if (resultDialog.HelperInfo != null) {
			helperInfo = resultDialog.HelperInfo;
			helperPanelParent.SetActive (true);
			helperobj.Setup(helperInfo, null);
		} else {
			helperInfo = null;
			switch (resultDialog.Logotype) {
				case logoType.rankup : rankUp.SetActive (true); break;
				case logoType.areacomplete : areaComplete.SetActive (true); break;
				case logoType.missionfailed : missionfailed.SetActive (true); break;
				case logoType.fevertime : feverTime.SetActive (true); break;
				case logoType.monstercomplete : monsterComplete.SetActive (true); break;
			}
		}

		if (resultDialog.EffectFlag) {
			fireworks.StartFireworks ();
		}

		// -1 means no sound effect is played.
		if (resultDialog.SeId != -1) {
			SeHandler.Instance.Play(resultDialog.SeId);
		}
		this.OpenDialog (DoOpen, resultDialog.Param);
	}

	private void DisactiveLogos ()
	{
		foreach (GameObject l in logos) {
			l.SetActive(false);
		}
	}

	private void DoOpen(){
		if (sz.buttonType == ModalDialog.Button.Yes) {
			buttonObj [0].SetActive (true);
			buttonObj [1].SetActive (false);
		} else {
			buttonObj [0].SetActive (false);
			buttonObj [1].SetActive (true);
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
}
