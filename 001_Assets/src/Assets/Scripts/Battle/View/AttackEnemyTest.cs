/*
 * Debug button: a tap plays its press animation, then attacks the locked-on enemy, or every enemy
 * with HP above zero when nothing is locked on.
 */
using UnityEngine;

public class AttackEnemyTest : MonoBehaviour {
	public UIButton button;
	public AnimationObject animTest;

	private void Start() {
		button.AddInputDelegate(OnInputTestButton);
	}

	public void OnInputTestButton(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			animTest.StartAnimation(AnimationObject.SimpleSmall);

			// With no lock-on, the loop attacks each living enemy panel, not just the first one.
			EnemyPanel2D panel = MissionGlobal.Stage.GUI2D.GetLockOnEnemy();
			if (panel != null) {
				AttackController.ProcAttackEnemy(panel);
			} else {
				var enemyPanels = MissionGlobal.Stage.GUI2D.EnemyPanels;
				for(int i = 0; i < enemyPanels.Count; i++) {
					// 死んでたら選ばない
					if (enemyPanels[i].GetMonsterInfo().GetHP() <= 0) {
						continue;
					}
	
					AttackController.ProcAttackEnemy( enemyPanels[i] );
				}
			}
		}
	}
}
