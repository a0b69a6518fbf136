/*
 * Turns a tap on this button into a home-menu navigation request. Start hooks the tap and resolves
 * the target menu name once. OnBackButton plays the click animation and locks input, and a
 * coroutine waits for the animation to finish before asking HomeMenuObserver for the menu.
 */
using UnityEngine;
using System.Collections;

public class BackButtonClick : MonoBehaviour, BackButtonHandler {

	public string playAnim = "ButtonClick";
	public bool transitionBack = false;
	public string requestMenu = "Monster";
	public bool retrieveParamBank = false;

	private HomeMenuController.MenuType requestMenuType;

	// Use this for initialization
	private void Start () {
		// ボタンにイベントリスナ登録
		UIButton button = gameObject.GetComponent<UIButton> ();
		if (button != null) {
			button.AddInputDelegate (new EZInputDelegate (InputCallback));
		}
		UIButton3D button3d = gameObject.GetComponent<UIButton3D> ();
		if (button3d != null) {
			button3d.AddInputDelegate (new EZInputDelegate (InputCallback));
		}
		try{
			// Enum.Parse is case-sensitive and throws on an unknown or null name; any failure
			// falls back to Monster, so a mistyped Inspector value still navigates but logs an
			// error.
			requestMenuType = (HomeMenuController.MenuType)HomeMenuController.MenuType.Parse(typeof(HomeMenuController.MenuType), requestMenu);
		}
		catch{
			requestMenuType = HomeMenuController.MenuType.Monster;
			Debug.LogError("cannot convert enum from " + requestMenu);
		}
			
	}

	private void InputCallback(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {			
			// Taps made during a server retry are dropped, not queued.
			if(!ServerConnection.IsRetrying){
				OnBackButton();
			}
		}
	}

	private IEnumerator PlayAnimAndInvoke(Animation anim) {
		// アニメ再生中は待機
		do {
			yield return null;
		} while (anim.isPlaying);

		if (this.retrieveParamBank) {
			// ParamBank may hold a menu stored elsewhere; requestMenuType is the fallback when it
			// holds none.
			var menu = ParamBank.Retrieve<HomeMenuController.MenuType>(ParamBank.Key.RetrieveParamBankInBackButton, this.requestMenuType);
			if(this.transitionBack){
				HomeMenuObserver.RequestMenuBack(menu);
			}
			else{
				HomeMenuObserver.RequestMenu(menu);
			}
		}
		else{
			if(this.transitionBack){
				HomeMenuObserver.RequestMenuBack(this.requestMenuType);
			}
			else{
				HomeMenuObserver.RequestMenu(this.requestMenuType);
			}
		}
	}

	//
	// Event Action
	//

	public void OnBackButton(){
		Animation thisAnim = gameObject.GetComponent<Animation> ();
		// Without an Animation component the button does nothing, since the menu request is only
		// sent from the coroutine.
		if (thisAnim != null) {
			thisAnim.Play (playAnim);
			SeHandler.Instance.Play (SeID.Decide);

			InputBlocker.Instance.TimerLock (0.5f);
            InputBlocker.Instance.SetMenuTransitioning(0.5f);

			StartCoroutine(PlayAnimAndInvoke(thisAnim));
		}
	}

}
