/*
 * Overrides the critical point with skill values from queued skills, split into single-target ids
 * 152–154 and all-target ids 155–157. StartSkill queues under a lock; UpdateSequence drains the
 * queue on one frame and advances timers on frames when it is empty. While the all-target timer
 * has remaining time, single-target timers are not advanced. BoostCriticalPoint reads the
 * all-target best first and then the caller's own single-target best.
 */
using UnityEngine;
using System.Collections.Generic;

public class CriticalParamSkill : AbstractSkillController {

	private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
	private SkillTimeChecker timeSingle = new SkillTimeChecker();
	private SkillTimeChecker timeAll = new SkillTimeChecker();
	
	public override bool HasSkill(MonsterSkillInfo skillInfo) {
		int id = skillInfo.GetId();
		if (id == 152 || id == 153 || id == 154 || id == 155 || id == 156 || id == 157) {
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
					// Single-target: enemy skill 133 is cancelled only on the owner's panel, and
					// MergeTime returns the top skill, which is registered as active for this
					// owner when it is a different object from the one just queued.
					if(id == 152 || id == 153 || id == 154){
					
						MissionGlobal.EnemySkill.ForceCancel(133,MissionGlobal.Stage.GUI2D.GetMonsterPanel(skillInfo.GetOwner()));
						MonsterSkillInfo top = timeSingle.MergeTime(skillInfo);
						if (top != skillInfo) {
							AddActiveSkill(top,skillInfo.GetOwner());
						}
						PutBuildUpEffect2Monster(skillInfo.GetOwner());
						
					}
					// All-target: enemy skill 133 is cancelled everywhere and the skill is added
					// without merging.
					if(id == 155 || id == 156 || id == 157){
					
						MissionGlobal.EnemySkill.ForceCancel(133);
						timeAll.Add(skillInfo);
						PutBuildUpEffect2MonsterAll();
					}
				}
			}
		} else {
			if (timeAll.GetRemainingTimeInt() > 0) {
				//全体になったら速効で打ち消し
				timeAll.MinusTimeAndClear(Time.deltaTime, true);
			}else {
				timeSingle.MinusTimeParallelAndClear(Time.deltaTime);
			}
		}
	}
	
	/// <summary>
	/// Returns the skill value in place of the default, not added to it. For example, an all-target
	/// best with value 80 returns 80 even if mi has its own single-target skill; with no enabled
	/// skill the default is returned unchanged.
	/// </summary>
	public int BoostCriticalPoint(int defaultCriticalPoint, MonsterInfo mi) {
		
		MonsterSkillInfo best = timeAll.GetTopEnableSkill(true);
		if (best != null) {
			//クリティカル値が大きいスキルは、更新する
			return best.GetSkillValue();
		}
		
		best = timeSingle.GetTopEnableSkill(mi,true);
		if (best != null) {
			//クリティカル値が大きいスキルは、更新する
			return best.GetSkillValue();
		}
		return defaultCriticalPoint;
	}
	
	public override void ForceCancel() {
		timeAll.ClearAndSetAllZeroTime();
		timeSingle.ClearAndSetAllZeroTime();
	}
	
	public override void ForceCancelByOwner(MonsterInfo mi) {
		timeAll.AllCancelByOwner(mi);
		timeSingle.AllCancelByOwner(mi);
	}
	
	/// <summary>
	/// True for mi's own single-target skill, or for any all-target entry regardless of owner.
	/// </summary>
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
