/*
 * Each tap on OnOpenButton moves the object between an on-screen spot and x -10000, which hides it
 * without deactivating it.
 */
using UnityEngine;

public class DebugCommands : MonoBehaviour {
	public UIButton	openButton;
	private bool	open = false;

	private void Start() {

	}

	public void OnOpenButton(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			if (!open) {
				animation.gameObject.transform.localPosition = new Vector3(-200f, 350f, 0f);
				open = true;
			} else {
				animation.gameObject.transform.localPosition = new Vector3(-10000f, 350f, 0f);
				open = false;
			}
		}
	}
}
