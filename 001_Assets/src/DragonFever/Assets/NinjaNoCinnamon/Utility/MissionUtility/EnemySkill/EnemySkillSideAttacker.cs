/*
 * Implements an enemy skill that, after a successful attack ends, cancels the player's drop-out
 * skill and stays enabled. While enabled, every coin that drops into a side area starts a
 * MonsterBomb attack of SkillValue damage with a random monster panel as attacker. A continue or
 * the owner's death disables it; the cut-in callback does nothing, so the effect begins as soon as
 * the skill is enabled.
 */
using UnityEngine;

/// <summary>
/// ドロップアウトカウンタースキル
/// </summary>
public class EnemySkillSideAttacker : AbstractEnemySkill
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public EnemySkillSideAttacker()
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
		case MissionMessage.OnAttackEndSuccess:
			if (MissionGlobal.Skill.State.IsStopEnemySkill ()) {
				break;
			}
			// Fires once; the owner's HP is not checked here.
			if (!this.IsEnable && !this.IsEndSkill) {
				this.IsEnable = true;
				this.IsEndSkill = true;
				MissionGlobal.Skill.DropOut.ForceCancel ();
				StartCutInAnimation (null, this.EndCutInAnimation);
			}
			break;
		case MissionMessage.OnDropSideArea:
			if (this.IsEnable) {
				// Messages that are not an AbstractDropObject end handling without an attack, and
				// non-coin drop types are ignored.
				AbstractDropObject obj = msg as AbstractDropObject;
				if (obj == null) {
					return;
				}
				if (CoinMulti.IsCoin (obj.GetDropObjectType ())) {
					ProcAttack pa = new ProcAttack ();
					pa.Type = ProcAttack.ProcType.MonsterBomb;
					pa.DamagePoint = this.SkillValue;
					// Random.Range with ints excludes the upper bound, so the attacker is one of
					// panels 0 to 4.
					pa.Attacker = MissionGlobal.Stage.GUI2D.GetMonsterPanel (Random.Range (0, 5));
					MissionGlobal.Attack.StartAttack (pa);
				}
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
		}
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
	/// カットインアニメーション終了
	/// </summary>
	public void EndCutInAnimation()
	{
	}
}
