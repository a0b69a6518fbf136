/// <summary>
/// Gives the owner an attribute-based shield from the first round start, while enemy skills are not
/// stopped. The shield icon appears after the cut-in. While the skill is enabled,
/// EnemySkillManager.AttackRatioPlayer applies it to attacks on this owner. On cancel, the icon is
/// hidden only if no other shield skill still holds it.
/// </summary>
public class EnemySkillPowerZeroAttribute : AbstractEnemySkill {
	public EnemySkillPowerZeroAttribute() {
	}

	public override void OnMessage(MissionMessage type, object msg) {
		switch (type) {
		case MissionMessage.OnRoundStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill()) break;

			// スキル発動
			if (!IsEndSkill && !IsEnable) {
				IsEnable = true;
				IsEndSkill = true;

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
			EnemySkillIconUtil.SetVisibleShieldIcon(false, Owner);
		}
	}

	public override void ForceCancel(MonsterPanel2D target) {
		
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	public void EndCutInAnimation() {
		EnemySkillIconUtil.SetVisibleShieldIcon(true, Owner);
	}
}
