/*
 * Implements an enemy heal: once the owner's HP falls to SkillValue percent of its maximum after
 * damage or poison, a countdown of SkillValueSub seconds starts and shows a "TimerHeal" icon after
 * the cut-in. When it reaches zero and the owner still lives, HP is refilled and a rebirth effect
 * shown. The ratio is set at each round start; death or continue cancels the countdown.
 */
using UnityEngine;

/// <summary>
/// HP半分以下で回復
/// </summary>
public class EnemySkillTimerHeal : AbstractEnemySkill
{
	/// <summary>
	/// 制限時間
	/// </summary>
	public const float DefaultTime = 10.0f;

	/// <summary>
	/// 発動するHP割合
	/// </summary>
	private float hpRatio;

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
	public EnemySkillTimerHeal()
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
			// SkillValue is a percentage: 50 gives 0.5. Until a round start sets it, the ratio is
			// 0 and no living owner passes the check.
			this.hpRatio = this.SkillValue * 0.01f;
			break;
		case MissionMessage.OnDamaged:
		case MissionMessage.OnPoisonDamaged:
			if (MissionGlobal.Skill.State.IsStopEnemySkill ()) {
				break;
			}
			if (!this.IsEnable && !this.IsEndSkill) {
				EnemyMonsterInfo mi = Owner.GetMonsterInfo();
				// A dead owner never starts the heal.
				if (mi.Hp <= 0) {
					break;
				}
				// HpMax 0 is rejected so no division by zero happens; with ratio 0.5, 400 of 1000
				// HP gives 0.4 and starts the heal, 600 does not.
				if (mi.HpMax == 0 || (float)mi.Hp / (float)mi.HpMax > this.hpRatio) {
					break;
				}
				this.IsEnable = true;
				this.IsEndSkill = true;
				this.timer = this.SkillValueSub;
				StartCutInAnimation (null, this.EndCutInAnimation);
			}
			break;
		case MissionMessage.OnUpdate:
			this.OnUpdate ();
			break;
		case MissionMessage.OnDead:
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
		if (this.IsEnable) {
			this.IsEnable = false;
			Owner.SkillIcons.SetVisible ("TimerHeal", false);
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
		// Unlike the timer bomb, this depends only on IsEnable, which ForceCancel clears.
		if (this.IsEnable) {
			this.timer -= Time.deltaTime;
			this.SyncTimerText ();
			if (this.timer <= 0.0f) {
				this.IsEnable = false;
				Owner.SkillIcons.SetVisible ("TimerHeal", false);
				EnemyMonsterInfo mi = Owner.GetMonsterInfo();
				// The owner must still be alive when the timer ends; a dead owner is not revived.
				if (mi.Hp > 0) {
					mi.FullHP ();
					MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(Owner.GetCenterPosition(),
					                                                     MissionGlobal.Stage.GUI2D.EffectObjectPool.effectRebirth,
					                                                     string.Empty, 1.0f);
				}
			}
		}
	}

	/// <summary>
	/// カットインアニメーション終了
	/// </summary>
	public void EndCutInAnimation()
	{
		this.SyncTimerText ();
		Owner.SkillIcons.SetVisible ("TimerHeal", true);
	}
	
	/// <summary>
	/// タイマーテキスト表示を同期させる
	/// </summary>
	public void SyncTimerText()
	{
		// Same rounding as the bomb timer: 2.5 shows 3, values below zero show 0, and text is
		// rewritten only when the shown number changes.
		int val = (int)Mathf.Ceil (timer);
		if (val < 0) {
			val = 0;
		}
		if (val == sec) {
			return;
		}
		sec = val;
		Owner.SkillIcons.TimerHealText.Text = sec.ToString ();
	}
}
