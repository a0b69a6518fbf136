/*
 * Puts up a one-time block on the first damage the owner takes. The player's running combo is
 * cancelled at once, and after the cut-in every enemy panel shows the shield icon. While the skill
 * is enabled, IsTarget reports true for any monster, so manager checks by skill id match every
 * target. A death or continue hides the shield icons wherever no other shield skill still holds
 * them.
 */
using System.Collections.Generic;

public class EnemySkillLowComboBlock : AbstractEnemySkill {
	public const int LOW_COMBO_LIMIT = 5;
	
	public EnemySkillLowComboBlock() {
	}
	
	public override void OnMessage(MissionMessage type, object msg) {
		switch (type) {
		case MissionMessage.OnDamaged:
			if (MissionGlobal.Skill.State.IsStopEnemySkill()) break;
			
			// 1個でもダメージを受けたらスキルオン
			if (!IsEnable && !IsEndSkill) {
				IsEnable = true;
				IsEndSkill = true;
				// The combo is cancelled before the cut-in starts, so it ends at the moment of the
				// trigger rather than when the animation finishes.
				MissionGlobal.Skill.Combo.ForceCancel();
				StartCutInAnimation((SkillCutInParam.SkillCutInCallBack)null, new SkillCutInParam.SkillCutInCallBack(EndCutInAnimation));
			}
			break;
		case MissionMessage.OnDead:
		case MissionMessage.OnContinue:
			ForceCancel();
			break;
		}
	}
	
	public override void ForceCancel() {
		if (IsEnable) {
			// IsEnable is cleared before the icon loop so this skill no longer counts as a
			// LowComboBlock holder in the shield check.
			IsEnable = false;
			
			List<EnemyPanel2D> list = MissionGlobal.Stage.GUI2D.EnemyPanels;
			for (int i = 0; i < list.Count; ++i) {
				EnemySkillIconUtil.SetVisibleShieldIcon(false, list[i]);
			}
		}
	}
	
	public override void ForceCancel(MonsterPanel2D target) {
		
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		// The monster is ignored: every monster counts as a target while the skill is on.
		return IsEnable;
	}
	
	public void EndCutInAnimation() {
		List<EnemyPanel2D> list = MissionGlobal.Stage.GUI2D.EnemyPanels;
		for (int i = 0; i < list.Count; ++i) {
			EnemySkillIconUtil.SetVisibleShieldIcon(true, list[i]);
		}
	}
}
