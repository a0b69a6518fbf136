/// <summary>
/// Forces the player's lock-on onto the owning enemy once per skill lifetime. The skill fires at
/// the first attack start, while the owner is alive and enemy skills are not stopped. After the
/// cut-in, the lock-on cursor turns red and locks onto the owner, and while the skill stays enabled
/// EnemySkillManager.ForceLockOnEnemy returns this owner. A continue or the owner's death turns the
/// cursor back and clears the lock.
/// </summary>
public class EnemySkillLockOnLimit : AbstractEnemySkill {
	public EnemySkillLockOnLimit() {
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
				StartCutInAnimation((SkillCutInParam.SkillCutInCallBack)null, new SkillCutInParam.SkillCutInCallBack(EndCutInAnimation));
			}
			break;
		case MissionMessage.OnContinue: // 継続バトル開始時
		case MissionMessage.OnDead: // 死んだ
			// スキル終了
			ForceCancel();
			break;
		}
	}

	public override void ForceCancel() {
		if (IsEnable) {
			IsEnable = false;
			MissionGlobal.Stage.GUI2D.LockOnCursor.ChangeRed(false);
			MissionGlobal.Stage.GUI2D.LockOnEnemy(null);
		}
	}

	public override void ForceCancel(MonsterPanel2D target) {

	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	public void EndCutInAnimation() {
		MissionGlobal.Stage.GUI2D.LockOnCursor.ChangeRed(true);
		MissionGlobal.Stage.GUI2D.LockOnEnemy(Owner);
	}
}
