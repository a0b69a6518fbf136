using UnityEngine;

/// <summary>
/// ドロップアウト一番上と同じアルゴリズムを利用する
/// </summary>
public class EnemySkillSmallCoin : AbstractEnemySkill
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public EnemySkillSmallCoin()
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
			// The skill fires once and cancels the player's big coin skill. It does nothing more
			// after the cut-in.
			if (!this.IsEndSkill && !this.IsEnable) {
				this.IsEnable = true;
				this.IsEndSkill = true;
				MissionGlobal.Skill.CoinBig.ForceCancel ();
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
		// IsEndSkill is already true, so cancelling only ends the active state.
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
