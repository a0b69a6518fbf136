/*
 * Supplies a double-attack damage ratio from skills 162–165. Ids 164 and 165 apply to all
 * monsters; 162 and 163 are merged per owner. Queued skills are drained on one frame, and timers
 * advance only on frames without pending skills. Single-target time is paused while the all-target
 * timer has entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoubleAttackSkill : AbstractSkillController {

	private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
	private SkillTimeChecker timeSingle = new SkillTimeChecker();
	private SkillTimeChecker timeAll = new SkillTimeChecker();
	
	public override bool HasSkill(MonsterSkillInfo skillInfo) {
		int id = skillInfo.GetId();
		if (id == 162 || id == 164 || id == 163 || id == 165) {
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

		if (queues.Count > 0) {
			lock (queues) {
				while (queues.Count > 0) {
					MonsterSkillInfo skillInfo = queues.Dequeue();
					
					int id = skillInfo.GetId();
					// All-target skills stack in timeAll; single-target ones go through MergeTime,
					// and a different top skill is registered as active for the owner.
					if(id == 164 || id == 165){
						timeAll.Add(skillInfo);
						PutBuildUpEffect2MonsterAll();
					}
					if(id == 162 || id == 163){
						MonsterSkillInfo top = timeSingle.MergeTime(skillInfo);
						if (top != skillInfo) {
							AddActiveSkill(top,skillInfo.GetOwner());
						}
						PutBuildUpEffect2Monster(skillInfo.GetOwner());
					}
				}
			}
		} else {
			if (timeAll.Count > 0) {
				//全体になったら速効で打ち消し
				timeAll.MinusTimeAndClear(Time.deltaTime, true);
			}else {
				timeSingle.MinusTimeParallelAndClear(Time.deltaTime);
			}
		}
	}
	
	/// <summary>
	/// The value is a percentage: an all-target value of 50 returns 0.5 for every monster.
	/// Otherwise mi's best single-target value is used, and 0 means no double attack.
	/// </summary>
	public float GetDoubleAttackDamageRatio(MonsterInfo mi) {
		float returnValue = 0f;
		int rate = timeAll.GetTopEnableSkillValue(true);
		if (rate > 0) {
			return (rate * 0.01f);
		}
		
		MonsterSkillInfo best = timeSingle.GetTopEnableSkill(mi,true);
		if (best != null) {
			//コンボ倍率が大きいスキルは、更新する
			return (best.GetSkillValue() * 0.01f);
		}
		return returnValue;
	}
	
	public override void ForceCancel() {
		timeSingle.ClearAndSetAllZeroTime();
		timeAll.ClearAndSetAllZeroTime();
	}
	
	public override void ForceCancelByOwner(MonsterInfo mi) {
		timeSingle.AllCancelByOwner(mi);
		timeAll.AllCancelByOwner(mi);
	}
	
	public override bool IsEnableEffect(MonsterInfo mi) {
		if (timeSingle.ContainOwner(mi)) {
			return true;
		}
		if (timeAll.Count > 0) {
			return true;
		}
		return false;
	}
}
