/*
 * Runs combo-related buffs: StartSkill queues a skill under a lock, and the next UpdateSequence
 * drains the queue. Each skill goes into one of three timers by id, effects play on all monsters,
 * and two enemy skills are cancelled. Timers advance only on frames where the queue was empty, and
 * while the always-combo timer has entries the two extension timers are paused. Callers read the
 * combined extension seconds, whether always-combo is active, and whether any combo timer still
 * has time.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComboSkill : AbstractSkillController {

	private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
	private SkillTimeChecker timeComboExtension01 = new SkillTimeChecker();
	private SkillTimeChecker timeComboExtension02 = new SkillTimeChecker();
	private SkillTimeChecker timeComboAlways = new SkillTimeChecker();
	
	public override bool HasSkill(MonsterSkillInfo skillInfo) {
		int id = skillInfo.GetId();
		if (id == 166 || id == 167 || id == 168 || id == 1007) {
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
	
	/// <summary>
	/// A frame either drains pending skills or advances timers, never both, so a skill added this
	/// frame starts counting down next frame.
	/// </summary>
	public override void UpdateSequence() {

		if (queues.Count > 0) {
			lock (queues) {
				while (queues.Count > 0) {
					MonsterSkillInfo skillInfo = queues.Dequeue();
					
					int id = skillInfo.GetId();
					// Routing by id: 166 goes to the first extension timer, 167 to the second, and
					// 168 or 1007 to the always timer; any other id adds to no timer but still
					// plays effects and cancels.
					if(id == 166){
						timeComboExtension01.Add(skillInfo);
					}
					if(id == 167){
						timeComboExtension02.Add(skillInfo);
					}
					if(id == 168 || id == 1007){
						timeComboAlways.Add(skillInfo);
					}
					
					//普通は敵1体にしか使用できないと思われるが
					//今後使用しやすくするためすべての敵にエフェクトを再生
					PutBuildUpEffect2MonsterAll();
					
					// These cancels run for every dequeued skill, whichever timer it joined.
					MissionGlobal.EnemySkill.ForceCancel(135);//超コンボは打ち消し
					MissionGlobal.EnemySkill.ForceCancel(143);//連撃は打ち消し
				}
			}
		} else {
			// Always-combo takes priority: while it holds entries, extension time is frozen and
			// resumes once it empties.
			if(timeComboAlways.Count > 0) {
				timeComboAlways.MinusTimeAndClear(Time.deltaTime);
			}else {
				timeComboExtension02.MinusTimeAndClear(Time.deltaTime);
				timeComboExtension01.MinusTimeAndClear(Time.deltaTime);
			}
		}
	}
	
	//コンボ延長時間を取得(単位は秒)
	public float GetExtensionTime() {
		float returnExtension = 0;
		returnExtension += timeComboExtension01.GetTotalEnableSkillValue() * 0.001f;
		returnExtension += timeComboExtension02.GetTotalEnableSkillValue() * 0.001f;
		return returnExtension;
	}
	
	//常に有効なスキルかどうか
	public bool IsAlwaysCombo() {
		if(timeComboAlways.GetRemainingTimeInt() > 0) {
			return true;
		}
		return false;
	}
	
	//コンボが発生しているかどうか
	public bool EnableComboSkill() {
		if(timeComboExtension01.GetRemainingTime() > 0) {
			return true;
		}
		if(timeComboExtension02.GetRemainingTime() > 0) {
			return true;
		}
		if(timeComboAlways.GetRemainingTime() > 0) {
			return true;
		}
		return false;
	}
	
	public override void ForceCancel() {
		timeComboAlways.ClearAndSetAllZeroTime();
		timeComboExtension02.ClearAndSetAllZeroTime();
		timeComboExtension01.ClearAndSetAllZeroTime();
	}
	
	public override void ForceCancelByOwner(MonsterInfo mi) {
		timeComboAlways.AllCancelByOwner(mi);
		timeComboExtension02.AllCancelByOwner(mi);
		timeComboExtension01.AllCancelByOwner(mi);
	}
	
	/// <summary>
	/// Ignores mi and reports true while any of the three timers holds an entry, whoever owns it.
	/// </summary>
	public override bool IsEnableEffect(MonsterInfo mi) {
		if (timeComboExtension01.Count > 0) {
			return true;
		}
		if (timeComboExtension02.Count > 0) {
			return true;
		}
		if (timeComboAlways.Count > 0) {
			return true;
		}
		return false;
	}
}
