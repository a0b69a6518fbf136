/*
 * Lowers the attack of the player's monsters that were on the field when the skill fired. At the
 * first attack start, while the owner is alive, it copies every player panel into Targets and
 * cancels power-up skills. After the cut-in it shows the DownBig icon on all monsters. IsTarget
 * checks Targets by MonsterInfo, which is how the manager finds whom to weaken. Panels can be
 * released one at a time, or all together on cancel.
 */
using System.Collections.Generic;

public class EnemySkillPowerDown : AbstractEnemySkill {
	public List<MonsterPanel2D> Targets = new List<MonsterPanel2D>();

	public EnemySkillPowerDown() {
	}

	public override void OnMessage(MissionMessage type, object msg) {
		switch (type) {
		case MissionMessage.OnAttackStart: // 攻撃開始直前
			if (MissionGlobal.Skill.State.IsStopEnemySkill()) break;
			if (Owner.GetMonsterInfo().GetHP() <= 0) break;
			
			// スキル発動
			if (!IsEndSkill && !IsEnable) {
				
				// The list is a snapshot; panels added later are not targets.
				lock (Targets) {
					List<MonsterPanel2D> list = MissionGlobal.Stage.GUI2D.MonsterPanels;
					for (int i = 0; i < list.Count; ++i) {
						Targets.Add(list[i]);
					}
				}
				
				IsEnable = true;
				IsEndSkill = true;
				// Power-ups are cancelled before the cut-in, so their boost ends as this skill
				// begins.
				MissionGlobal.Skill.ForceCancelPowerUpSkills();
				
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
			
			lock (Targets) {
				Targets.Clear();
			}
			
			// IsEnable is already false, so this skill no longer counts itself; the icons stay
			// while another PowerDown remains enabled.
			if (!Parent.HasEnableSkill(SkillId)) {
				SetVisibleIconAllMonster(false, "DownBig");
			}
		}
	}

	public override bool IsTarget(MonsterInfo mi) {
		lock (Targets) {
			for (int i = 0; i < Targets.Count; ++i) {
				if (Targets[i].GetMonsterInfo() == mi)
					return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Releases one panel while the skill stays enabled for the rest; this runs even when the skill
	/// is not enabled.
	/// </summary>
	public override void ForceCancel(MonsterPanel2D target) {
		lock (Targets) {
			target.SkillIcons.SetVisible("DownBig", false);
			Targets.Remove(target);
		}
	}
	
	public void EndCutInAnimation() {
		SetVisibleIconAllMonster(true, "DownBig");
	}
}
