/// <summary>
/// Raises attack for both sides once per skill lifetime, from the first round start. Power-down
/// enemy skills are cancelled first, and UpBig appears on all enemies and all monsters after the
/// cut-in. The manager adds SkillValue percent to both the enemy and player attack ratios. On
/// cancel, the enemy icon stays while any PowerUp or PowerUpBoth is still enabled, and the monster
/// icon stays while any PowerUpBoth is.
/// </summary>
public class EnemySkillPowerUpBoth : AbstractEnemySkill {
	public EnemySkillPowerUpBoth() {
	}

	public override void OnMessage(MissionMessage type, object msg) {
		switch (type) {
		case MissionMessage.OnRoundStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill()) break;

			// スキル発動
			if (!IsEndSkill && !IsEnable) {
				IsEnable = true;
				IsEndSkill = true;
				MissionGlobal.Skill.ForceCancelPowerDownEnemySkills();

				StartCutInAnimation((SkillCutInParam.SkillCutInCallBack)null, new SkillCutInParam.SkillCutInCallBack(EndCutInAnimation));
			}
			break;
		case MissionMessage.OnContinue: // 継続バトル開始時
		case MissionMessage.OnDead: // 死んだ
			ForceCancel();
			break;
		}
	}

	public override void ForceCancel() {
		if (IsEnable) {
			IsEnable = false;
			
			if (!Parent.HasEnableSkill(EnemySkillId.PowerUp) && !Parent.HasEnableSkill(EnemySkillId.PowerUpBoth)) {
				SetVisibleIconAllEnemy(false, "UpBig");
			}
			if (!Parent.HasEnableSkill(EnemySkillId.PowerUpBoth)) {
				SetVisibleIconAllMonster(false, "UpBig");
			}
		}
	}

	public override void ForceCancel(MonsterPanel2D target) {
		
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return IsEnable;
	}
	
	public void EndCutInAnimation() {
		SetVisibleIconAllEnemy(true, "UpBig");
		SetVisibleIconAllMonster(true, "UpBig");
	}
}
