/*
 * On tap, flips DebugNoEffect on both the 2D GUI and the 3D stage effect pools. Each flag is
 * negated on its own, so if the two ever differ they stay out of step.
 */
using UnityEngine;

public class EffectOnOff : MonoBehaviour {
	public UIButton button;
	public AnimationObject animTest;
	
	private void Start() {
		button.AddInputDelegate(OnInputTestButton);
	}

	public void OnInputTestButton(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			animTest.StartAnimation(AnimationObject.SimpleSmall);

			MissionGlobal.Stage.GUI2D.EffectObjectPool.DebugNoEffect = !MissionGlobal.Stage.GUI2D.EffectObjectPool.DebugNoEffect;
			MissionGlobal.Stage.Stage3D.EffectObjectPool.DebugNoEffect = !MissionGlobal.Stage.Stage3D.EffectObjectPool.DebugNoEffect;
		}
	}
}
