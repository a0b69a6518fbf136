/*
 * Implements an enemy time bomb: at an attack start it sets a countdown of SkillValueSub seconds
 * and shows a "TimerBomb" icon after the cut-in. Each update lowers the timer and updates the
 * shown whole seconds; at zero the owner makes an EnemySuicide attack of SkillValue damage. If the
 * owner dies first, an EnemyBomb attack of the same damage starts instead. Continue and death end
 * the skill through ForceCancel.
 */
using UnityEngine;

/// <summary>
/// 制限時間つき大ダメージ
/// </summary>
public class EnemySkillTimerBomb : AbstractEnemySkill
{
	/// <summary>
	/// 制限時間
	/// </summary>
	public const float DefaultTime = 10.0f;
	
	/// <summary>
	/// タイマー残り時間
	/// </summary>
	private float timer;

	/// <summary>
	/// テキスト表示用
	/// </summary>
	private int sec;
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public EnemySkillTimerBomb()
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
			if (!this.IsEnable && !this.IsEndSkill) {
				this.IsEnable = true;
				// IsEndSkill is not set here; it marks that the bomb has gone off or been
				// cancelled, and the countdown runs from now, not from the cut-in's end.
				this.timer = this.SkillValueSub;
				StartCutInAnimation (null, this.EndCutInAnimation);
			}
			break;
		case MissionMessage.OnUpdate:
			this.OnUpdate ();
			break;
		case MissionMessage.OnDead:
			// A death during the countdown starts the bomb attack before ForceCancel ends the
			// skill.
			if (this.IsEnable && !this.IsEndSkill) {
				ProcAttack pa = new ProcAttack ();
				pa.Type = ProcAttack.ProcType.EnemyBomb;
				pa.DamagePoint = this.SkillValue;
				MissionGlobal.Attack.StartAttack (pa);
			}
			this.ForceCancel ();
			break;
		case MissionMessage.OnContinue:
			this.ForceCancel ();
			break;
		}
	}
	
	/// <summary>
	/// スキルを無理やり終了する
	/// </summary>
	public override void ForceCancel()
	{
		// Only an armed, not yet finished bomb is cancelled, so a repeat call does nothing.
		if (this.IsEnable && !this.IsEndSkill) {
			this.IsEnable = false;
			this.IsEndSkill = true;
			Owner.SkillIcons.SetVisible ("TimerBomb", false);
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
	/// 更新
	/// </summary>
	private void OnUpdate()
	{
		// Updates do nothing until armed and stop once IsEndSkill is set.
		if (this.IsEnable && !this.IsEndSkill) {
			this.timer -= Time.deltaTime;
			this.SyncTimerText ();
			if (this.timer <= 0.0f) {
				this.IsEnable = false;
				this.IsEndSkill = true;
				Owner.SkillIcons.SetVisible ("TimerBomb", false);
				// The owner is set as defender, so the damage is aimed at the owner.
				ProcAttack pa = new ProcAttack ();
				pa.Type = ProcAttack.ProcType.EnemySuicide;
				pa.Defenser = Owner;
				pa.DamagePoint = this.SkillValue;
				MissionGlobal.Attack.StartAttack (pa);
			}
		}
	}
	
	/// <summary>
	/// カットインアニメーション終了
	/// </summary>
	public void EndCutInAnimation()
	{
		this.SyncTimerText ();
		Owner.SkillIcons.SetVisible ("TimerBomb", true);
	}
	
	/// <summary>
	/// タイマーテキスト表示を同期させる
	/// </summary>
	public void SyncTimerText()
	{
		// Rounds up so the text shows 1 until the timer reaches 0: 3.2 shows 4, 0.1 shows 1,
		// negative values show 0; the text changes only when the value differs from sec.
		int val = (int)Mathf.Ceil (timer);
		if (val < 0) {
			val = 0;
		}
		if (val == sec) {
			return;
		}
		sec = val;
		Owner.SkillIcons.TimerBombText.Text = sec.ToString ();
	}
}
