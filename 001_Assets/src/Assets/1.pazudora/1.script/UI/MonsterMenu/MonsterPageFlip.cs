using UnityEngine;
//--------------------------------------
// Class for SelectMenu page flip
//--------------------------------------
public class MonsterPageFlip : MonoBehaviour {
	
	/// <summary>
	/// Slot 0 holds the next button and slot 1 the previous one, as filled in Start.
	/// </summary>
	private UIButton[] buttonPageFlip = new UIButton[2];  // 0:next, 1:prev

	//--------------------------------------
	// Use this for initialization
	//--------------------------------------
	private void Start () {
		GameObject obj = null;
		// Both children must exist, or FindChild returns null and reading gameObject throws.
		obj = transform.FindChild("NextButton").gameObject;
		buttonPageFlip[0] = obj.GetComponent<UIButton>();
		obj = transform.FindChild("PrevButton").gameObject;
		buttonPageFlip[1] = obj.GetComponent<UIButton>();
	}

	//--------------------------------------
	// Update is called once per frame
	//--------------------------------------
	private void Update () {
	}
	
	//--------------------------------------
	// PageFlip enable or disable
	//--------------------------------------
	private void SetButtonEnabled( bool enabled ){
		// Both buttons change together. This must run after Start, or the slots are still null.
		foreach( UIButton button in buttonPageFlip ){
			button.controlIsEnabled = enabled;
		}
	}
}
