/*
 * Handles skill 252, which shakes the pusher on start and again on each tap of the owner's panel
 * while the skill's timer has entries. Queued skills are merged by MergeTime and shake once each
 * as they are drained; timers advance only on frames with an empty queue. Every shake first ends
 * the coin tower skill and cancels enemy skills 128, 138 and 145.
 */
using UnityEngine;
using System.Collections.Generic;

public class PusherShakeSkill : AbstractSkillController {

	private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
	private SkillTimeChecker timeShake = new SkillTimeChecker();

	public override bool HasSkill(MonsterSkillInfo skillInfo) {
		int id = skillInfo.GetId();
		if (id == 252) {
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
					if(id == 252){
						MonsterSkillInfo top = timeShake.MergeTime(skillInfo);
						if (top != skillInfo) {
							AddActiveSkill(top,skillInfo.GetOwner());
						}
						PusherShake();
					}
				}
			}
		} else {
			timeShake.MinusTimeAndClear(Time.deltaTime, true);
		}
	}
		
	public override void ForceCancel() {
		timeShake.ClearAndSetAllZeroTime();
	}
	
	public override void ForceCancelByOwner(MonsterInfo mi) {
		timeShake.AllCancelByOwner(mi);
	}
	
	public override bool IsEnableEffect(MonsterInfo mi) {
		return IsEnablePusherShake(mi);
	}
	
	/// <summary>
	/// Uses the same owner rule as IsEnableEffect, so only the top skill's owner is marked as
	/// tappable.
	/// </summary>
	public override bool IsEnableTapableEffect(MonsterInfo mi) {
		return IsEnablePusherShake(mi);
	}
	
	/// <summary>
	/// Returns true when the tap was used for a shake, so the tap is not handled further; other
	/// panels return false.
	/// </summary>
	public override bool InterruptOnTapMonsterPanelEvent(MonsterPanel2D panel) {
		if (IsEnablePusherShake(panel.GetMonsterInfo())) {
			//発動
			PusherShake();
			//処理終了
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Owner-agnostic form: true while any shake entry remains, whoever owns it.
	/// </summary>
	public bool IsEnablePusherShake() {
		if (timeShake.Count > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only the owner of the top enabled entry matches, so other owners with merged entries cannot
	/// trigger a shake by tapping.
	/// </summary>
	private bool IsEnablePusherShake(MonsterInfo mi) {
		if (timeShake.Count > 0) {
			MonsterSkillInfo best = timeShake.GetTopEnableSkill(true);
			if (best.GetOwner() == mi) {
				return true;
			}
		}
		return false;
	}
	
	//突き押し発動処理
	private void PusherShake() {
		//持ち積みが終了
		MissionGlobal.Skill.CoinTower.ForceCancel();
		//コインローチェンジ中なら中断
		MissionGlobal.EnemySkill.ForceCancel(128);
		//コインローチェンジ逆順中なら中断
		MissionGlobal.EnemySkill.ForceCancel(138);
		//掘り出しチャンス中なら中断
		MissionGlobal.EnemySkill.ForceCancel(145);
		//コインを横押し
		MissionGlobal.Stage.Stage3D.StageController.PusherShake(AnimationObject.PusherShakePlayer);
	}
}
