/*
 * Runs an enemy skill that steals coins of CoinDropType from the stage and then escapes. It arms
 * at attack start only while such coins lie on the stage. On the first successful attack it
 * registers itself as the scatter thief, and the Thief callback counts each coin taken. On a later
 * successful attack it clears its state and starts an escape attack. If the owner dies while
 * holding coins, ForceCancel drops the stolen coins plus a bonus under the owner.
 */
using UnityEngine;

public class EnemySkillGoldThiefHigh : AbstractEnemyThiefSkill, DropObjectThief {
	public EnemySkillGoldThiefHigh() {
	}

	public override void OnMessage(MissionMessage type, object msg) {
		// 攻撃前は盗めません
		switch (type) {
		case MissionMessage.OnAttackStart: // 攻撃オブジェクト発射直前
			if (MissionGlobal.Skill.State.IsStopEnemySkill()) break;
			if (Owner.GetMonsterInfo().GetHP() <= 0) break;
			
			// スキル発動条件の確認
			if (!IsEndSkill && !IsEnable && MissionGlobal.Stage.Stage3D.DropObjectPool.GetStageObjectNum(CoinDropType) > 0) {
				// IsEnable stays true from here until the escape or a cancel, so the skill arms
				// only once until then.
				IsEnable = true;
				// スキル発動のアニメーション
				StartCutInAnimation(null, null);
			}
			break;

		case MissionMessage.OnAttackEndSuccess: // 攻撃成功
			// 盗む設定解除
			if (IsEnable) {
				// This branch is taken while nothing has been counted yet, so a success that took
				// no coins runs the steal step again on the next success.
				if (ThiefCoin <= 0) {
					IsEndSkill = true;
					MissionGlobal.Stage.Stage3D.DropObjectPool.Scatter.Thief = this;
					MissionGlobal.Stage.Stage3D.DropObjectPool.ThiefObject(this);
					Owner.SkillIcons.GoldThiefText.Text = ThiefCoin.ToString();
					Owner.SkillIcons.SetVisible("GoldThief", true);
				} else {
					// This branch is reached only once ThiefCoin is above zero, so the escape
					// follows an earlier steal that counted at least one coin.
					IsEnable = false;
					MissionGlobal.Stage.Stage3D.DropObjectPool.Scatter.Thief = null;
					ThiefCoin = 0;
					Owner.SkillIcons.GoldThiefText.Text = string.Empty;
					Owner.SkillIcons.SetVisible("GoldThief", false);

					// 逃亡
					ProcAttack proc = new ProcAttack();
					proc.Type = ProcAttack.ProcType.EnemyEscape;
					proc.Defenser = Owner;
					MissionGlobal.Attack.StartAttack(proc);
				}
			}
			break;

		case MissionMessage.OnAttackFailedByMirror: // 鏡に防がれた場合盗みスキルを終了
			// This ends the skill only if no coins were taken; with coins held, the skill stays
			// armed and the escape path is still open.
			if (IsEnable && ThiefCoin <= 0) {
				IsEndSkill = true;
				IsEnable = false;
			}
			break;

		case MissionMessage.OnDead:
			ForceCancel();
			break;
		}
	}

	public override void ForceCancel() {
		// Nothing is dropped when no coins are held. For example, 3 stolen coins and a SkillValue
		// of 2 give 5 coin drops under the owner.
		if (IsEnable && ThiefCoin > 0) {
			IsEnable = false;
			MissionGlobal.Stage.Stage3D.DropObjectPool.Scatter.Thief = null;
			Owner.SkillIcons.GoldThiefText.Text = string.Empty;
			ThiefCoin += SkillValue;
			for (int i = 0; i < ThiefCoin; ++i) {
				MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget(Owner, Owner.DropCoinPosition, CoinDropType);
			}
			ThiefCoin = 0;
			Owner.SkillIcons.SetVisible("GoldThief", false);
		}
	}

	public override void ForceCancel(MonsterPanel2D target) {

	}

	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	/// <summary>
	/// Called once per object during the steal; only objects of CoinDropType are counted and
	/// accepted, so a null or any other type returns false.
	/// </summary>
	public bool Thief(AbstractDropObject obj) {
		if (obj == null) return false;
		if (obj.GetDropObjectType() == CoinDropType) {
			ThiefCoin++;
			Owner.SkillIcons.GoldThiefText.Text = ThiefCoin.ToString();
			return true;
		}
		
		return false;
	}
}
