/*
 * Implements a one-shot enemy skill that, at an attack start, records the MonsterInfo of every
 * monster panel as a target, cancels power changes on both sides, and plays a cut-in that shows
 * "DownBig" icons. While enabled and while the owner still has HP, IsTarget reports those
 * monsters, so code elsewhere can treat them as affected. The next attack start, a continue or a
 * death ends the skill through ForceCancel, which hides the icons. ForceCancel(MonsterPanel2D)
 * drops a single monster from the target list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 選ばれていないモンスターの攻撃力を最低にする
/// </summary>
public class EnemySkillPowerZeroOther : AbstractEnemySkill
{
	/// <summary>
	/// 設定されているモンスター
	/// </summary>
	public List<MonsterInfo> TargetMonsters = new List<MonsterInfo>();

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public EnemySkillPowerZeroOther()
	{
	}

	/// <summary>
	/// メッセージを受け取った
	/// </summary>
	/// <param name="type">メッセージ種類</param>
	/// <param name="msg">メッセージ</param>
	public override void OnMessage(MissionMessage type, object msg)
	{
		switch (type) {
		case MissionMessage.OnAttackStart:
			// IsEndSkill is set only by ForceCancel, so once the skill has been cancelled it never
			// fires again.
			if (this.IsEndSkill) {
				break;
			}
			if (Owner.GetMonsterInfo().GetHP() <= 0) {
				break;
			}
			if (!this.IsEnable) {
				if (MissionGlobal.Skill.State.IsStopEnemySkill ()) {
					break;
				}
				// The parent's power-down and power-up skills and the global power-up skills are
				// cancelled before enabling, so no other power change runs alongside this one.
				this.Parent.ForceCancelPowerDownEnemySkills ();
				this.Parent.ForceCancelPowerUpSkills ();
				MissionGlobal.Skill.ForceCancelPowerUpSkills ();
				this.IsEnable = true;
				// The list is cleared first, so targets are rebuilt from the panels shown right
				// now.
				this.TargetMonsters.Clear ();
				List<MonsterPanel2D> monsters = MissionGlobal.Stage.GUI2D.MonsterPanels;
				for (int i = 0; i < monsters.Count; i++) {
					this.TargetMonsters.Add (monsters [i].GetMonsterInfo ());
				}
				StartCutInAnimation (null, this.EndCutInAnimation);
			} else {
				// An attack start while already enabled ends the skill, so the effect lasts from
				// one attack start to the next; the stop-enemy-skill check above does not block
				// this cancel.
				this.ForceCancel ();
			}
			break;
		// A continue and the owner's death both end the skill.
		case MissionMessage.OnContinue:
		case MissionMessage.OnDead:
			this.ForceCancel ();
			break;
		}
	}

	/// <summary>
	/// スキルを無理やり終了する
	/// </summary>
	public override void ForceCancel()
	{
		// Only an enabled skill is cleaned up, so a repeated call leaves IsEndSkill and the icons
		// alone.
		if (this.IsEnable) {
			this.IsEnable = false;
			this.IsEndSkill = true;
			this.TargetMonsters.Clear ();
			this.SetVisibleIconAllEnemy (false, "DownBig");
			this.SetVisibleIconAllMonster (false, "DownBig");
		}
	}
	
	/// <summary>
	/// カットインアニメーション終了
	/// </summary>
	public void EndCutInAnimation()
	{
		// All enemies and monsters get the icon, then the owner's own copy is hidden, so every
		// enemy but the owner shows it.
		this.SetVisibleIconAllEnemy (true, "DownBig");
		this.SetVisibleIconAllMonster (true, "DownBig");
		this.Owner.SkillIcons.SetVisible ("DownBig", false);
	}

	/// <summary>
	/// 指定されたモンスターがターゲットかどうか
	/// </summary>
	/// <param name="mi">対象のモンスター</param>
	/// <returns>ターゲットかどうか</returns>
	public override bool IsTarget(MonsterInfo mi)
	{
		if (!this.IsEnable) {
			return false;
		}
		// A dead owner stops the effect at once, even before ForceCancel has run.
		if (Owner.GetMonsterInfo().GetHP() <= 0) {
			return false;
		}
		if (this.TargetMonsters.Contains (mi)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// スキルを無理やり終了する
	/// </summary>
	/// <param name="target">対象のモンスターパネル2D</param>
	public override void ForceCancel(MonsterPanel2D target)
	{
		// A panel that is not in the list is left untouched, including its icon.
		if (this.TargetMonsters.Contains (target.GetMonsterInfo ())) {
			this.TargetMonsters.Remove (target.GetMonsterInfo ());
			target.SkillIcons.SetVisible ("DownBig", false);
		}
	}
}
