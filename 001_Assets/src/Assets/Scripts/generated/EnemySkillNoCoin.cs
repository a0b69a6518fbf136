/// <summary>
/// Turns on a one-time coin rule for the owning enemy at the first round start, unless enemy skills
/// are stopped. The owner's NoCoin icon appears after the cut-in. While the skill is enabled,
/// EnemySkillManager.BounusGoldCoin reads it for hits on this owner. A continue or the owner's
/// death disables it and hides the icon.
/// </summary>
public class EnemySkillNoCoin : AbstractEnemySkill {
	public EnemySkillNoCoin() {
	}

	public override void OnMessage(MissionMessage type, object msg) {
		// ラウンド開始時
		switch (type) {
		case MissionMessage.OnRoundStart: // 攻撃前の移動直後
			if (MissionGlobal.Skill.State.IsStopEnemySkill()) break;
			
			if (!IsEndSkill && !IsEnable) {
				IsEnable = true;
				IsEndSkill = true;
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
			Owner.SkillIcons.SetVisible("NoCoin", false);
		}
	}

	public override void ForceCancel(MonsterPanel2D target) {

	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	public void EndCutInAnimation() {
		Owner.SkillIcons.SetVisible("NoCoin", true);
	}
}
