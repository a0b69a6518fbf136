/*
 * Implements a one-shot enemy skill that shortens the pusher: at an attack start it cancels the
 * player's pusher skill and plays a cut-in, whose end applies the short dozer parameters and
 * detaches dozer effects. A round end, continue or the owner's death restores normal dozer
 * parameters through ForceCancel.
 */
using UnityEngine;

/// <summary>
/// プッシャー短くする
/// </summary>
public class EnemySkillShortPusher : AbstractEnemySkill
{
	/// <summary>
	/// 短いプッシャーパラメータ
	/// </summary>
	private static DozerParam paramShort = new DozerParam (-1.0f, 0.0f, 2.0f);

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public EnemySkillShortPusher()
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
			// Both flags must be clear, so the skill fires at most once per instance.
			if (!this.IsEndSkill && !this.IsEnable) {
				this.IsEnable = true;
				this.IsEndSkill = true;
				// Cancelling the player's pusher skill first keeps it from running alongside the
				// custom dozer parameters.
				MissionGlobal.Skill.Pusher.ForceCancel ();
				StartCutInAnimation (null, this.EndCutInAnimation);
			}
			break;
		case MissionMessage.OnRoundEnd:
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
			this.IsEndSkill = true;
			// While Parent.HasEnableSkill(139) is true the dozer keeps its current parameters;
			// otherwise it goes back to normal.
			if (!this.Parent.HasEnableSkill (139)) {
				MissionGlobal.Stage.Stage3D.Dozer.SetNormalParam ();
			}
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
		// Parameters are applied only after the cut-in, so the pusher keeps its normal stroke
		// while the animation plays.
		MissionGlobal.Stage.Stage3D.Dozer.SetCustomParam (EnemySkillShortPusher.paramShort);
		EffectObjectPool3D pool = MissionGlobal.Stage.Stage3D.EffectObjectPool;
		pool.DettachDozer ();
	}
}
