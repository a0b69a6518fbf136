/// <summary>
/// Turns on the owner's OneForAll state at the first attack start, while the owner is alive and
/// enemy skills are not stopped. The trigger checks only IsEndSkill, so once cancelled the skill
/// never fires again. The icon is shown when the cut-in ends, and a continue or death hides it.
/// IsTarget always returns false, and the per-target cancel does nothing.
/// </summary>
public class EnemySkillOneForAll : AbstractEnemySkill {
	public EnemySkillOneForAll() {
	}

	public override void OnMessage(MissionMessage type, object msg) {
		switch (type) {
		case MissionMessage.OnAttackStart: // 攻撃オブジェクト発射直前
			if (MissionGlobal.Skill.State.IsStopEnemySkill()) break;
			if (Owner.GetMonsterInfo().GetHP() <= 0) break;
			
			if (!IsEndSkill) {
				IsEndSkill = true;
				IsEnable = true;
				StartCutInAnimation((SkillCutInParam.SkillCutInCallBack)null, new SkillCutInParam.SkillCutInCallBack(EndCutInAnimation));
			}
			break;

		case MissionMessage.OnContinue: // 継続バトル開始時
		case MissionMessage.OnDead:
			ForceCancel();
			break;
		}
	}

	public override void ForceCancel() {
		if (IsEnable) {
			IsEnable = false;										
			Owner.SkillIcons.SetVisible("OneForAll", false);
		}
	}

	public override void ForceCancel(MonsterPanel2D target) {
		
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	public void EndCutInAnimation() {
		Owner.SkillIcons.SetVisible("OneForAll", true);
	}
}
