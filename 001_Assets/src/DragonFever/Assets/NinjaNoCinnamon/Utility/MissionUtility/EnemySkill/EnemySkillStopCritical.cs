/*
 * Implements a one-shot enemy skill that, at an attack start, cancels the critical parameter skill
 * and adds every monster panel to Targets, then shows shield icons on all enemies after the
 * cut-in. IsTarget reports a monster as a target while enabled and its panel is still listed;
 * ForceCancel(MonsterPanel2D) removes one panel. ForceCancel on continue or the owner's death
 * hides the shields and clears the list. Every access to Targets goes through lock(Targets).
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// クリティカル無効化
/// </summary>
public class EnemySkillStopCritical : AbstractEnemySkill
{
	/// <summary>
	/// 設定されているターゲット
	/// </summary>
	public List<MonsterPanel2D> Targets = new List<MonsterPanel2D>(
	);
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public EnemySkillStopCritical()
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
			if (MissionGlobal.Skill.State.IsStopEnemySkill ()) {
				break;
			}
			if (Owner.GetMonsterInfo().GetHP() <= 0) {
				break;
			}
			if (!this.IsEndSkill && !this.IsEnable) {
				this.IsEnable = true;
				this.IsEndSkill = true;
				// The critical parameter skill is cancelled before targets are set.
				MissionGlobal.Skill.CriticalParam.ForceCancel();
				// Targets is not cleared here; the one-shot flags keep it from being filled twice.
				lock (Targets) {
					List<MonsterPanel2D> monsters = MissionGlobal.Stage.GUI2D.MonsterPanels;
					for (int i = 0; i < monsters.Count; i++) {
						this.Targets.Add (monsters [i]);
					}
				}
				StartCutInAnimation (null, this.EndCutInAnimation);
			}
			break;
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
		if (this.IsEnable) {
			this.IsEnable = false;
			List<EnemyPanel2D> enemies = MissionGlobal.Stage.GUI2D.EnemyPanels;
			for (int i = 0; i < enemies.Count; i++) {
				// Shields come off every enemy panel, matching the ones shown by
				// EndCutInAnimation.
				EnemySkillIconUtil.SetVisibleShieldIcon (false, enemies [i]);
			}
			lock (Targets) {
				this.Targets.Clear ();
			}
		}
	}
	
	/// <summary>
	/// カットインアニメーション終了
	/// </summary>
	public void EndCutInAnimation()
	{
		List<EnemyPanel2D> enemies = MissionGlobal.Stage.GUI2D.EnemyPanels;
		for (int i = 0; i < enemies.Count; i++) {
			EnemySkillIconUtil.SetVisibleShieldIcon (true, enemies [i]);
		}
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
		lock (Targets) {
			for (int i = 0; i < this.Targets.Count; i++) {
				// Compares by MonsterInfo reference, so a different object with equal data is not
				// a target.
				if (this.Targets [i].GetMonsterInfo () == mi) {
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// スキルを無理やり終了する
	/// </summary>
	/// <param name="target">対象のモンスターパネル2D</param>
	public override void ForceCancel(MonsterPanel2D target)
	{
		// Removing a panel that is not listed returns without change.
		lock (Targets) {
			if (!this.Targets.Contains (target)) {
				return;
			}
			this.Targets.Remove (target);
		}
	}
}
