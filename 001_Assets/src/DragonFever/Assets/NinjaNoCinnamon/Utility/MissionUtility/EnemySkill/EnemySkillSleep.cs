using UnityEngine;

/// <summary>
/// 睡眠ボム
/// </summary>
public class EnemySkillSleep : AbstractEnemySkill
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public EnemySkillSleep()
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
		case MissionMessage.OnRoundStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill ()) {
				break;
			}
			// The skill drops one sleep bomb at the first unblocked round start. It has nothing to
			// cancel.
			if (!this.IsEndSkill) {
				this.IsEndSkill = true;
				StartCutInAnimation (null, this.EndCutInAnimation);
			}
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
		// The bomb is dropped under the owner. The cast result is used unchecked, so the pool must
		// return a SleepBomb for this type.
		SleepBomb sleepBomb = MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget(Owner, this.Owner.DropCoinPosition,
			DropObjectType.SleepBomb) as SleepBomb;
		sleepBomb.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
		// SkillValueSub is the sleep time.
		sleepBomb.SleepTime = this.SkillValueSub;
	}
}
