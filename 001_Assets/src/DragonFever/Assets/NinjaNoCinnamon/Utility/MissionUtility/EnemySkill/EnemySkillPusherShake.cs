/*
 * Implements an enemy skill that shakes the pusher: the first attack start plays a cut-in and then
 * a large shake, and every later attack start while enabled does a smaller shake. Each shake first
 * cancels the wall and coin tower skills and enemy skills under 128, then crashes both side
 * guards. A continue or the owner's death disables later shakes for good.
 */
using UnityEngine;

/// <summary>
/// プッシャー連動
/// </summary>
public class EnemySkillPusherShake : AbstractEnemySkill
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public EnemySkillPusherShake()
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
			// IsEndSkill marks that the first shake has been started; IsEnable then decides
			// whether repeat shakes happen.
			if (!this.IsEndSkill) {
				this.IsEndSkill = true;
				this.IsEnable = true;
				StartCutInAnimation(null, this.EndCutInAnimation);
			} else if (this.IsEnable) {
				this.Shake(false);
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
		// Sets IsEndSkill as well, so a cancel before the first attack also stops the first shake.
		this.IsEnable = false;
		this.IsEndSkill = true;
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
		this.Shake(true);
	}
	
	/// <summary>
	/// プッシャーシェイク
	/// </summary>
	/// <param name="first">最初かどうか</param>
	private void Shake(bool first)
	{
		// Wall, coin tower and enemy skills are cancelled, and both side guards crashed, before
		// the shake animation starts.
		MissionGlobal.Skill.Wall.ForceCancel ();
		MissionGlobal.Skill.CoinTower.ForceCancel ();
		MissionGlobal.EnemySkill.ForceCancel (128);
		MissionGlobal.Stage.Stage3D.SideGuardLeft.Crash ();
		MissionGlobal.Stage.Stage3D.SideGuardRight.Crash ();
		// first is true only from the cut-in callback, which picks the large animation; repeats
		// use the small one.
		if (first) {
			MissionGlobal.Stage.Stage3D.StageController.PusherShake (AnimationObject.PusherShakeEnemy);
		} else {
			MissionGlobal.Stage.Stage3D.StageController.PusherShake (AnimationObject.PusherShakeEnemySmall);
		}
	}
}
