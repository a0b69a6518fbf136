/*
 * Debug button: a tap plays its press animation, then attacks each monster panel whose toggle in
 * the DebugMonsterSelect is on.
 */
using UnityEngine;

public class AttackMonsterTest : MonoBehaviour {
	public UIButton button;
	public AnimationObject animTest;

	public DebugMonsterSelect Select;

	private void Start() {
		button.AddInputDelegate(OnInputTestButton);
	}

	public void OnInputTestButton(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			animTest.StartAnimation(AnimationObject.SimpleSmall);

			var monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
			// The count is fixed at five: Select.Buttons and MonsterPanels must each hold at least
			// five entries, which are paired by index.
			for(int i = 0; i < 5; i++) {
				if (Select.Buttons[i].IsOn) {
					AttackController.ProcAttackMonster( monsterPanels[i] );
				}
			}
		}
	}
}
