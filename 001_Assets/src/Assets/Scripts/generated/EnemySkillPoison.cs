/*
 * Serves both the Poison and HighPoison skill ids. At the first round start it plays a cut-in, and
 * when the cut-in ends it drops a poison bomb under the owner. The skill never sets IsEnable, so
 * it never counts as enabled in manager checks, and both cancels do nothing.
 */
using UnityEngine;

public class EnemySkillPoison : AbstractEnemySkill {
	public EnemySkillPoison() {
	}

	public override void OnMessage(MissionMessage type, object msg) {
		// ラウンド開始時
		switch (type) {
		case MissionMessage.OnRoundStart: // 攻撃前の移動直後
			if (MissionGlobal.Skill.State.IsStopEnemySkill()) break;

			if (!IsEndSkill) {
				IsEndSkill = true;
				StartCutInAnimation((SkillCutInParam.SkillCutInCallBack)null, new SkillCutInParam.SkillCutInCallBack(EndCutInAnimation));
			}
			break;
		}
	}

	public override void ForceCancel() {

	}

	public override void ForceCancel(MonsterPanel2D target) {
		
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	public void EndCutInAnimation() {
		// The bomb takes its damage from SkillValue and its range from SkillValueSub; any other
		// SkillId drops nothing.
		if (SkillId == EnemySkillId.Poison) {
			PoisonBomb bomb = MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget(Owner, Owner.DropCoinPosition, DropObjectType.PoisonBomb) as PoisonBomb;
			// The dropped bomb's rotation is reset to zero on all axes before its values are set.
			bomb.transform.rotation = Quaternion.Euler(0f, 0f, 0f); // 正面に向ける
			bomb.Damage = SkillValue;
			bomb.Range = SkillValueSub;
		} else if (SkillId == EnemySkillId.HighPoison) {
			PoisonBombBig bomb = MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget(Owner, Owner.DropCoinPosition, DropObjectType.PoisonBombBig) as PoisonBombBig;
			bomb.transform.rotation = Quaternion.Euler(0f, 0f, 0f); // 正面に向ける
			bomb.Damage = SkillValue;
			bomb.Range = SkillValueSub;
		}
	}
}
