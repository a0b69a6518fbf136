/*
 * On tap, plays the press animation and sets the mission background image straight from the name
 * typed into the text field.
 */
using UnityEngine;

public class ChangeBG : MonoBehaviour {
	public UIButton button;
	public AnimationObject animTest;
	public SpriteText txt;

	private void Start() {
		button.AddInputDelegate(OnInputTestButton);
	}

	public void OnInputTestButton(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			animTest.StartAnimation(AnimationObject.SimpleSmall);

			MissionGlobal.Stage.GUI2D.MissionBackGround.SetImageDirect(txt.Text);
		}
	}
}
