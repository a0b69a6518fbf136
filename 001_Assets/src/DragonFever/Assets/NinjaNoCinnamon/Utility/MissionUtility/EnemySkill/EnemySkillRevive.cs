using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// モンスターを復活する
/// </summary>
public class EnemySkillRevive : AbstractEnemySkill
{
	/// <summary>
	/// 復活対象
	/// </summary>
	private EnemyPanel2D target;

	/// <summary>
	/// 作業領域
	/// </summary>
	private List<EnemyPanel2D> deadEnemies = new List<EnemyPanel2D>();

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public EnemySkillRevive()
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
			this.OnAttack ();
			break;
		}
	}

	/// <summary>
	/// スキルを無理やり終了する
	/// </summary>
	public override void ForceCancel()
	{
	}
	
	/// <summary>
	/// 攻撃開始！
	/// </summary>
	private void OnAttack()
	{
		// The skill fires at most once. If no dead enemy is found, IsEndSkill stays false and the
		// next attack start tries again.
		if (!this.IsEndSkill) {
			this.target = this.choose ();
			if (this.target == null) {
				return;
			}
			// HP is restored now, but the panel is revived only after the cut-in.
			this.target.GetMonsterInfo ().FullHP ();
			this.IsEndSkill = true;
			StartCutInAnimation (null, this.EndCutInAnimation);
		}
	}
	
	/// <summary>
	/// カットインアニメーション終了
	/// </summary>
	public void EndCutInAnimation()
	{
		if (this.target) {
			MissionInitializer.ReviveEnemy (this.target);
		}
		// The target is cleared so a later call does nothing.
		this.target = null;
	}

	/// <summary>
	/// スキルを無理やり終了する
	/// </summary>
	/// <param name="target">対象のモンスターパネル2D</param>
	public override void ForceCancel(MonsterPanel2D target)
	{
	}

	/// <summary>
	/// 指定されたモンスターがターゲットかどうか
	/// </summary>
	/// <param name="mi">対象のモンスター</param>
	/// <returns>ターゲットかどうか</returns>
	public override bool IsTarget(MonsterInfo mi)
	{
		return false;
	}

	/// <summary>
	/// 復活対象を選ぶ
	/// </summary>
	/// <returns>復活対象</returns>
	public EnemyPanel2D choose()
	{
		// The work list is reused, so it must be cleared on each call.
		this.deadEnemies.Clear ();
		List<EnemyPanel2D> enemies = MissionGlobal.Stage.GUI2D.EnemyPanels;
		for (int i = 0; i < enemies.Count; i++) {
			EnemyPanel2D pnl = enemies[i];
			// The owner and panels still playing their death animation are skipped; only other
			// panels with zero or less HP qualify.
			if (pnl == this.Owner) {
				continue;
			}
			if (pnl.IsDeadAnimation) {
				continue;
			}
			if (pnl.GetMonsterInfo ().Hp <= 0) {
				this.deadEnemies.Add (pnl);
			}
		}
		if (this.deadEnemies.Count > 0) {
			// The integer Random.Range excludes its max, so the index is 0 to Count-1.
			return deadEnemies [Random.Range (0, deadEnemies.Count)];
		}
		return null;
	}
}
