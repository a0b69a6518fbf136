/*
 * Runs enemy-side coin buffs: ids 173–179 and 1011 go into six timers, namely silver or green coin
 * drop on attack, on damage, all-green coins, and extra silver coins. StartSkill queues under a
 * lock, and UpdateSequence drains the queue, registers each skill as an effect on all enemies, and
 * plays the enemy skill effect. On frames with an empty queue all six timers advance
 * independently. Getters return each timer's top enabled value, the always-green flag, or a silver
 * coin multiplier.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyCoinSkill : AbstractSkillController {

	private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
	private SkillTimeChecker timeEnemyDropSilverCoinOnAttack = new SkillTimeChecker();
	private SkillTimeChecker timeEnemyDropGreenCoinOnAttack = new SkillTimeChecker();
	private SkillTimeChecker timeEnemyDropSilverCoinOnDamaged = new SkillTimeChecker();
	private SkillTimeChecker timeEnemyDropGreenCoinOnDamaged = new SkillTimeChecker();
	private SkillTimeChecker timeEnemyCoinAllGreen = new SkillTimeChecker();
	private SkillTimeChecker timeEnemyCoinNumUp = new SkillTimeChecker();

	public override bool HasSkill(MonsterSkillInfo skillInfo) {
		int id = skillInfo.GetId();
		if (id == 173 || id == 174 || id == 175 || id == 176 || id == 1011 || id == 177 || id == 178 || id == 179) {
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
					// Each id matches at most one branch: 176 and 1011 share the damaged-green
					// timer, and 178 and 179 share the coin-count timer. An unmatched id still
					// gets the enemy-wide effect below.
					if(id == 173){
						timeEnemyDropSilverCoinOnAttack.Add(skillInfo);
					}
					if(id == 174){
						timeEnemyDropGreenCoinOnAttack.Add(skillInfo);
					}
					if(id == 175){
						timeEnemyDropSilverCoinOnDamaged.Add(skillInfo);
					}
					if(id == 176 || id == 1011){
						timeEnemyDropGreenCoinOnDamaged.Add(skillInfo);
					}
					if(id == 177){
						timeEnemyCoinAllGreen.Add(skillInfo);
					}
					if(id == 178 || id == 179){
						timeEnemyCoinNumUp.Add(skillInfo);
					}
					// Registering and playing effects runs once per dequeued skill, whether or not
					// any timer took it.
					AddEffectSkillEnemyAll(skillInfo);
					PutEnemySkillEffectAll();
				}
			}
		} else {
			// Each timer is advanced separately, with no priority among them; only the coin-count
			// timer is called with the extra true argument.
			timeEnemyDropSilverCoinOnAttack.MinusTimeAndClear(Time.deltaTime);
			timeEnemyDropGreenCoinOnAttack.MinusTimeAndClear(Time.deltaTime);
			timeEnemyDropSilverCoinOnDamaged.MinusTimeAndClear(Time.deltaTime);
			timeEnemyDropGreenCoinOnDamaged.MinusTimeAndClear(Time.deltaTime);
			timeEnemyCoinAllGreen.MinusTimeAndClear(Time.deltaTime);
			timeEnemyCoinNumUp.MinusTimeAndClear(Time.deltaTime, true);
		}
	}
		
	/// <summary>
	/// Each bonus getter gives only the highest enabled value in its timer; values from several
	/// skills are not added.
	/// </summary>
	public int GetAttackEnemyBonusSilverCoin() {
		return timeEnemyDropSilverCoinOnAttack.GetTopEnableSkillValue();
	}

	public int GetAttackEnemyBonusGreenCoin() {
		return timeEnemyDropGreenCoinOnAttack.GetTopEnableSkillValue();
	}
	
	public int GetDamagedEnemyBonusSilverCoin() {
		return timeEnemyDropSilverCoinOnDamaged.GetTopEnableSkillValue();
	}
	
	public int GetDamagedEnemyBonusGreenCoin() {
		return timeEnemyDropGreenCoinOnDamaged.GetTopEnableSkillValue();
	}
	
	/// <summary>
	/// Reads whole remaining time, so the flag may go false slightly before the timer's fractional
	/// time reaches zero.
	/// </summary>
	public bool isAlwaysGreenCoin() {
		if(timeEnemyCoinAllGreen.GetRemainingTimeInt() > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Percent bonus on top of 1: a rate of 30 gives 30 * 0.01 + 1 = 1.3, and no active skill gives
	/// 1.0.
	/// </summary>
	public float GetEnemyDropSilverCoinRatio() {
		float returnValue = 1.0f;
		int rate = timeEnemyCoinNumUp.GetTopEnableSkillValue(true);
		if (rate > 0) {
			returnValue *= (rate * 0.01f + 1f);
		}
		return returnValue;
	}
	
	public override void ForceCancel() {
		timeEnemyDropSilverCoinOnAttack.ClearAndSetAllZeroTime();
		timeEnemyDropGreenCoinOnAttack.ClearAndSetAllZeroTime();
		timeEnemyDropSilverCoinOnDamaged.ClearAndSetAllZeroTime();
		timeEnemyDropGreenCoinOnDamaged.ClearAndSetAllZeroTime();
		timeEnemyCoinAllGreen.ClearAndSetAllZeroTime();
		timeEnemyCoinNumUp.ClearAndSetAllZeroTime();
	}
	
	public override void ForceCancelByOwner(MonsterInfo mi) {
		timeEnemyDropSilverCoinOnAttack.AllCancelByOwner(mi);
		timeEnemyDropGreenCoinOnAttack.AllCancelByOwner(mi);
		timeEnemyDropSilverCoinOnDamaged.AllCancelByOwner(mi);
		timeEnemyDropGreenCoinOnDamaged.AllCancelByOwner(mi);
		timeEnemyCoinAllGreen.AllCancelByOwner(mi);
		timeEnemyCoinNumUp.AllCancelByOwner(mi);
	}
	
	/// <summary>
	/// True if mi owns an entry in any of the six timers.
	/// </summary>
	public override bool IsEnableEffect(MonsterInfo mi) {
		if (timeEnemyDropSilverCoinOnAttack.ContainOwner(mi)) {
			return true;
		}
		if (timeEnemyDropGreenCoinOnAttack.ContainOwner(mi)) {
			return true;
		}
		if (timeEnemyDropSilverCoinOnDamaged.ContainOwner(mi)) {
			return true;
		}
		if (timeEnemyDropGreenCoinOnDamaged.ContainOwner(mi)) {
			return true;
		}
		if (timeEnemyCoinAllGreen.ContainOwner(mi)) {
			return true;
		}
		if (timeEnemyCoinNumUp.ContainOwner(mi)) {
			return true;
		}
		return false;
	}
}
