/*
 * Two-button toggle: tapping swaps which of the green and red buttons is visible, and IsOn is true
 * while green shows. Awake wires both handlers and starts with green showing, so IsOn is true
 * before any tap.
 */
using UnityEngine;

public class DebugButtonOnOff : MonoBehaviour {
	public UIButton ButtonGreen;
	public UIButton ButtonRed;

	void Awake() {
		ButtonGreen.AddInputDelegate(OnTapGreen);
		ButtonRed.AddInputDelegate(OnTapRed);
		ButtonGreen.gameObject.SetActive(true);
		ButtonRed.gameObject.SetActive(false);
	}

	public bool IsOn {
		get {
			return ButtonGreen.gameObject.activeSelf;
		}
	}

	private void OnTapGreen(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			ButtonGreen.gameObject.SetActive(false);
			ButtonRed.gameObject.SetActive(true);
		}
	}

	private void OnTapRed(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			ButtonGreen.gameObject.SetActive(true);
			ButtonRed.gameObject.SetActive(false);
		}
	}
}
