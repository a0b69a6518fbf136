/*
 * On tap, parses the text field as an integer and sets the player team's HP to it; text that is
 * not a number makes int.Parse throw a FormatException.
 */
using UnityEngine;

public class ChangeHP : MonoBehaviour {
	public UIButton button;
	public AnimationObject animTest;
	public SpriteText txtHP;

	private void Start() {
		button.AddInputDelegate(OnInputTestButton);
	}

	public void OnInputTestButton(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			animTest.StartAnimation(AnimationObject.SimpleSmall);

			MissionGlobal.Mission.MyMonsterTeam.SetHP(int.Parse(txtHP.Text));
		}
	}
}
