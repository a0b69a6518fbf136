/// <summary>
/// Raises the attack of every enemy once per skill lifetime, from the first attack start while the
/// owner is alive. Power-down enemy skills are cancelled first, and the UpBig icon appears on all
/// enemies after the cut-in. EnemySkillManager.AttackRatioEnemy adds SkillValue percent while the
/// skill is enabled. On cancel, the icon stays while any PowerUp or PowerUpBoth is still enabled.
/// </summary>
public class EnemySkillPowerUp : AbstractEnemySkill {
	public EnemySkillPowerUp() {
	}

	public override void OnMessage(MissionMessage type, object msg) {
		switch (type) {
		case MissionMessage.OnAttackStart: // 攻撃開始直前
			if (MissionGlobal.Skill.State.IsStopEnemySkill()) break;
			if (Owner.GetMonsterInfo().GetHP() <= 0) break;
			
			// スキル発動
			if (!IsEnable && !IsEndSkill) {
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
		}
	}

	public override void ForceCancel(MonsterPanel2D target) {
		
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	public void EndCutInAnimation() {
		SetVisibleIconAllEnemy(true, "UpBig");
	}
}
