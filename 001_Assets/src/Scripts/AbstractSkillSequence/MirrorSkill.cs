/*
 * Reflects enemy attacks for skills 149, 150, 151 and 217. Queued skills join one timer and play
 * effects on all monsters. Each frame a separate extension countdown also falls, clamped at zero.
 * The 2D barrier that blocks input is shown while either the timer or the extension has time left.
 * Callers take the top enabled skill and convert an enemy's attack into returned damage (150, 151)
 * or a heal (217); 149 yields zero from both.
 */
using UnityEngine;
using System.Collections.Generic;

public class MirrorSkill : AbstractSkillController {

	private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
	private SkillTimeChecker timeMirror = new SkillTimeChecker();
	/// <summary>
	/// Seconds of extra barrier time, set by SetExtension and lowered by frame time in every
	/// UpdateSequence whether or not skills are pending.
	/// </summary>
	private float extension;

	public override bool HasSkill(MonsterSkillInfo skillInfo) {
		int id = skillInfo.GetId();
		if (id == 150 || id == 149 || id == 151 || id == 217) {
			return true;
		}
		return false;
	}
		
	public override void InitSkill() {
	}
	
	public override void StartSkill(MonsterSkillInfo skillInfo) {
		lock (queues) {
			queues.Enqueue(skillInfo);
		}
	}
	
	public override void UpdateSequence() {
		// Runs before the queue branch, so the extension falls even on frames that drain new
		// skills.
		extension -= Time.deltaTime;
		if (extension < 0) {
			extension = 0;
		}
		
		if (queues.Count > 0) {
			lock (queues) {
				while (queues.Count > 0) {
					MonsterSkillInfo skillInfo = queues.Dequeue();
					
					timeMirror.Add(skillInfo);
					PutBuildUpEffect2MonsterAll();
				}
			}
		} else {
			timeMirror.MinusTimeAndClear(Time.deltaTime, true);
		}

		// Checked every frame after both branches, so the barrier turns off on the first frame
		// when both timer and extension have run out.
		if (timeMirror.GetRemainingTimeInt() > 0 || extension > 0) {
			//入力を遮断する
			MissionGlobal.Stage.GUI2D.Barrier.SetVisible(true);
		}else {
			MissionGlobal.Stage.GUI2D.Barrier.SetVisible(false);
		}
	}
	
	public MonsterSkillInfo GetEnableMirrorSkill () {
		return timeMirror.GetTopEnableSkill(true);
	}
	
	/// <summary>
	/// Replaces, not adds to, any remaining extension.
	/// </summary>
	public void SetExtension (float time) {
		extension = time;
	}
	
	/// <summary>
	/// Value is a percent of the enemy's attack: value 150 against attack 40 returns 60, truncated
	/// toward zero.
	/// </summary>
	public int GetReturnDamage(EnemyMonsterInfo mi, MonsterSkillInfo s) {
		switch (s.GetId()) {
		case 150:
		case 151:
			//100%のダメージ(確率)を返す
			return (int) (s.GetSkillValue() * 0.01f * mi.GetAttackPoint());
		default:
			return 0;
		}
	}
	
	public int GetReturnHeal(EnemyMonsterInfo mi, MonsterSkillInfo s) {
		switch (s.GetId()) {
		case 217:
			//攻撃力から回復量を確定させてしまう100%
			return (int) (s.GetSkillValue() * 0.01f * mi.GetAttackPoint());
		default:
			return 0;
		}
	}
		
	public override void ForceCancel() {
		timeMirror.ClearAndSetAllZeroTime();
	}
	
	public override void ForceCancelByOwner(MonsterInfo mi) {
		timeMirror.AllCancelByOwner(mi);
	}
		
	public override bool IsEnableEffect(MonsterInfo mi) {
		if (timeMirror.Count > 0) {
			return true;
		}
		return false;
	}
}
