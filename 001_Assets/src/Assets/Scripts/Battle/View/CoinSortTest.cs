/*
 * On tap, clears every dropped object, lays out the coin and skill-box floor pattern chosen by the
 * typed id, then unpauses the drop pool.
 */
using UnityEngine;

public class CoinSortTest : MonoBehaviour {
	public UIButton Button;
	public AnimationObject ButtonAnimation;
	public SpriteText txtId;

	void Start () {
		Button.AddInputDelegate(OnInputTestButton);
	}

	public void OnInputTestButton(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			ButtonAnimation.StartAnimation(AnimationObject.SimpleSmall);

			MissionGlobal.Stage.Stage3D.DropObjectPool.ReleaseAllObject();
			
			int id = int.Parse(txtId.Text);
			
			// Treats PatternCoin as blocks of 20 entries, so with 100 entries cnt is 5, and ids of
			// 5 or more fall back to pattern 0.
			int cnt = CoinSetupPattern.PatternCoin.Length / 20;
			
			if (cnt <= id) {
				id = 0;
			}
			
			MissionGlobal.Stage.Stage3D.CoinSetupper.SetupFloor(CoinSetupPattern.PatternCoin, id,
			                                                    CoinSetupPattern.PatternSkillBox, id, false);
			MissionGlobal.Stage.Stage3D.DropObjectPool.SetPause(false, false);
		}
	}
}
