/*
 * Sleep status for an enemy, with state id 2. Sleep bombs and sleep skills start it, or add their
 * time when the owner is already asleep. Each OnUpdate counts the timer down and shows the whole
 * seconds left. The sleep ends on timeout, on damage, at zero HP or at round end.
 */
using UnityEngine;


public class EnemyStateSleep : AbstractMonsterState<EnemyPanel2D>
{
	private float timer;
	private int sec;

	public EnemyStateSleep(EnemyPanel2D owner)
	{
		this.Owner = owner;
		this.StateId = 2;
	}

	public override void OnMessage(MissionMessage type, object msg)
	{
		switch (type)
		{
			case MissionMessage.OnDropSleepBomb:
				{
					if (Owner.GetMonsterInfo().Hp <= 0) { return; }
					SleepBomb sb = msg as SleepBomb;
					if (sb == null) { return; }
					this.Sleep(sb.SleepTime);
				}
				break;
			case MissionMessage.OnSleepSkill:
				{
					if (Owner.GetMonsterInfo().Hp <= 0) { return; }
					MonsterSkillInfo ss = msg as MonsterSkillInfo;
					if (ss == null) { return; }
					this.Sleep(ss.GetTime());
				}
				break;
			case MissionMessage.OnUpdate:
				if (!this.IsEnable) { return; }
				if (Owner.GetMonsterInfo().Hp <= 0)
				{
					this.Wakeup();
					return;
				}
				timer -= Time.deltaTime;
				if (timer <= 0f)
				{
					this.Wakeup();
				}
				else
				{
					this.SyncTimerText();
				}
				break;
			case MissionMessage.OnDamaged:
				if (this.IsEnable)
				{
					this.Wakeup();
				}
				break;
			case MissionMessage.OnRoundEnd:
				if (this.IsEnable)
				{
					this.Wakeup();
				}
				break;
		}
	}


	private void Sleep(float sleepSec)
	{

		if (this.IsEnable)
		{
			// Stacking: 2 s left plus a 3 s bomb gives 5 s.
			timer += sleepSec;
		}
		else
		{
			this.IsEnable = true;
			Owner.SkillIcons.SetVisible("Sleep", true);
			MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(Owner.GetCenterPosition(), EffectObjectType.SleepDamage01);
			this.timer = sleepSec;
			// Resetting sec makes SyncTimerText write the text even when the rounded seconds match
			// the value from an earlier sleep.
			this.sec = 0;
		}
		this.SyncTimerText();
	}

	private void Wakeup()
	{
		this.IsEnable = false;
		Owner.SkillIcons.SetVisible("Sleep", false);
	}

	// 実際の時間とはずれるが、一秒単位で数値を減算しているだけ
	private void SyncTimerText()
	{
		// Rounds up, so 2.3 s left shows 3, and the text changes only when the whole-second value
		// changes.
		int SleepTiimer = (int)Mathf.Ceil(timer);
		if(SleepTiimer < 0){SleepTiimer = 0;}

		if (this.sec == SleepTiimer) { return; }
		this.sec = SleepTiimer;
		if (Owner.SkillIcons.SleepText != null)
		{
			Owner.SkillIcons.SleepText.Text = this.sec.ToString();
		}
	}

}
