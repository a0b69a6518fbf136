/*
 * On tap, registers the enemy skill described by the text fields on the locked-on enemy, or on
 * every living enemy when none is locked on, then broadcasts round init and round start.
 */
using UnityEngine;

public class EnemySkillTest : MonoBehaviour {
	public UIButton	skillTestButton;
	public AnimationObject				animTest;

	public SpriteText 		txtSkillId;
	public SpriteText 		txtSkillTime;
	public SpriteText 		txtSkillValue;
	public SpriteText 		txtSkillLevel;
	public SpriteText 		txtSkillLevelUpValue;
	public SpriteText 		txtSkillLevelUpTarget;

	private void Start() {
		skillTestButton.AddInputDelegate(OnInputTestButton);
	}
	
	public void OnInputTestButton(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			animTest.StartAnimation(AnimationObject.SimpleSmall);
			
			EnemyPanel2D panel = MissionGlobal.Stage.GUI2D.GetLockOnEnemy();
			// Uses Unity's implicit bool test on the component, so a destroyed panel also counts
			// as no lock-on.
			if (panel) {
				regist(panel);
			} else {
				var enemyPanels = MissionGlobal.Stage.GUI2D.EnemyPanels;
				for(int i = 0; i < enemyPanels.Count; i++) {
					// 死んでたら選ばない
					if (enemyPanels[i].GetMonsterInfo().GetHP() <= 0) {
						continue;
					}

					regist(enemyPanels[i]);
				}
			}

			// Sent after registration, so both round messages go out with the new skills already
			// in place.
			MissionMessageProxy.SendToAll(MissionMessage.OnRoundInit, null);
			MissionMessageProxy.SendToAll(MissionMessage.OnRoundStart, null);
		}
	}

	private void regist(EnemyPanel2D panel) {
		// The arguments go in as id, value, time; the id text also builds both name strings, so id
		// 12 gives "Test-12".
		MissionGlobal.EnemySkill.RegistEnemySkill(
			int.Parse( txtSkillId.Text ),
			int.Parse( txtSkillValue.Text ),
			int.Parse( txtSkillTime.Text ),
			"Test-" + int.Parse( txtSkillId.Text ),
			"Test-" + int.Parse( txtSkillId.Text ),
			panel,
			MissionGlobal.Mission.CurrentRoundId );
	}
}
