/*
 * Handles skills 187 and 249, which share one timer. Only the top enabled skill decides the
 * effect: 187 makes CheckReturnDropObject true, and 249 gives a side-attack damage value with the
 * owner's attribute. Queued skills turn on the side smoke effect. The SmokeEffect flag makes the
 * smoke turn off once, on the first update with an empty queue after the timer has no entries.
 * Every dequeued skill also cancels enemy skill 142.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropOutSkill : AbstractSkillController {

	/// <summary>
	/// True from the frame the smoke was shown until the frame it is hidden, so the hide call is
	/// not repeated every frame.
	/// </summary>
	private bool SmokeEffect;
	private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
	private SkillTimeChecker time = new SkillTimeChecker();
	
	public override bool HasSkill(MonsterSkillInfo skillInfo) {
		int id = skillInfo.GetId();
		if (id == 187 || id == 249) {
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
					if(id == 187 || id == 249){
						MonsterSkillInfo top = time.MergeTime(skillInfo);
						if (top != skillInfo) {
							AddActiveSkill(top,skillInfo.GetOwner());
						}
						PutBuildUpEffect2Monster(skillInfo.GetOwner());
						//横サイド煙エフェクト表示
						MissionGlobal.Stage.Stage3D.EffectObjectPool.SetVisibleSideSmokeEffect(true);
						SmokeEffect = true;
					}
					
					MissionGlobal.EnemySkill.ForceCancel(142);//飛び散るは打ち消し(ドロップアウト)
				}
			}
		} else {
			// After ForceCancel the smoke stays visible until this branch next runs with the timer
			// empty.
			time.MinusTimeAndClear(Time.deltaTime, true);
			if(SmokeEffect && time.Count <= 0) {
				//横サイド煙エフェクト消去
				MissionGlobal.Stage.Stage3D.EffectObjectPool.SetVisibleSideSmokeEffect(false);
				SmokeEffect = false;
			}
		}
	}
		
	public override void ForceCancel() {
		time.ClearAndSetAllZeroTime();
	}
	
	public override void ForceCancelByOwner(MonsterInfo mi) {
		time.AllCancelByOwner(mi);
	}
	
	/// <summary>
	/// Only the owner of the current top skill counts as having the effect, even if other owners
	/// have entries.
	/// </summary>
	public override bool IsEnableEffect(MonsterInfo mi) {
		if (time.Count > 0) {
			MonsterSkillInfo best = time.GetTopEnableSkill(true);
			if (best != null 
				&& best.GetOwner() == mi ) {
				return true;
			}
		}
		return false;
	}
	
	public bool CheckReturnDropObject(DropObjectType drop) {
		if (time.Count > 0) {
			MonsterSkillInfo best = time.GetTopEnableSkill(true);
			if (best != null 
				&& best.GetId() == 187 ) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns null unless the top skill is 249, so callers must handle null when 187 or nothing is
	/// active.
	/// </summary>
	public CoinMulti.CoinDamageInfo GetSideAttackValue() {
		if (time.Count > 0) {
			MonsterSkillInfo best = time.GetTopEnableSkill(true);
			if (best != null 
				&& best.GetId() == 249 ) {
				return new CoinMulti.CoinDamageInfo{ Damage = best.GetSkillValue(),
					Attribute = AttackLogic.GetAttributeAfterSkills(best.GetOwner())};
			}
		}
		return null;
	}
	
}
