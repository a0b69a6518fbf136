/// <summary>
/// Builds up attack for the owner each time it takes damage, including poison damage. Each hit adds
/// SkillValue to BoostPoint, so three hits at 10 give 30, which the manager turns into +0.3 on this
/// owner's ratio only. The cut-in plays only while BoostPoint is still 0. Death or a continue
/// resets the boost and sets IsEndSkill, so it never builds up again. The angry icon is hidden
/// unless another such skill holds it.
/// </summary>
public class EnemySkillPowerUpOnDamaged : AbstractEnemySkill {
	public int BoostPoint;
	
	public EnemySkillPowerUpOnDamaged() {
	}

	public override void OnMessage(MissionMessage type, object msg) {
		switch (type) {
		case MissionMessage.OnDamaged:
		case MissionMessage.OnPoisonDamaged:
			if (MissionGlobal.Skill.State.IsStopEnemySkill()) break;
			
			// スキル発動
			if (!IsEndSkill) {
				if (BoostPoint == 0) { // 最初のスキル発動(スキル発動表示)
					StartCutInAnimation((SkillCutInParam.SkillCutInCallBack)null, new SkillCutInParam.SkillCutInCallBack(EndCutInAnimation));
				}
				BoostPoint += SkillValue;
				IsEnable = true;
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
			IsEndSkill = true;
			IsEnable = false;
			BoostPoint = 0;
			EnemySkillIconUtil.SetVisibleAngryIcon(false, Owner);
		}
	}

	public override void ForceCancel(MonsterPanel2D target) {
		
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	public void EndCutInAnimation() {
		EnemySkillIconUtil.SetVisibleAngryIcon(true, Owner);
	}
}
