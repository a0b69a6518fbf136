/*
 * Heals the player's team by a percentage of damage while a HealOnAttack skill is active. Queued
 * infos are filed into one timer on the next UpdateSequence, which counts down only on calls with
 * nothing queued. HealHP reads the timer's top value as a percent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReturnHealSkill : AbstractSkillController
{
		private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo> ();
		private SkillTimeChecker timeCheck = new SkillTimeChecker ();

		#region implemented abstract members of AbstractSkillController

		public override bool HasSkill (MonsterSkillInfo skillInfo)
		{
				int id = skillInfo.GetId ();
				switch (id) {
				case SkillIds.HealOnAttack01:
				case SkillIds.HealOnAttack02:
						return true;
				default:
						return false;
				}
		}

		public override void InitSkill ()
		{
		}

		public override void StartSkill (MonsterSkillInfo skillInfo)
		{
				lock (queues) {
						queues.Enqueue (skillInfo);
				}
		}

		public override void UpdateSequence ()
		{
				if (queues.Count > 0) {
						lock (queues) {
								while (queues.Count > 0) {
										MonsterSkillInfo info = queues.Dequeue ();
										int id = info.GetId ();
										switch (id) {
										case SkillIds.HealOnAttack01:
										case SkillIds.HealOnAttack02:
												timeCheck.Add (info);
												break;
										}	
										// Every filed info cancels the same enemy skill and puts a
										// build-up effect on all monsters.
										MissionGlobal.EnemySkill.ForceCancel (146);
										PutBuildUpEffect2MonsterAll ();
								}
						}
				} else {	
						timeCheck.MinusTimeAndClear (Time.deltaTime, true/*SkillTimeChecker use percent*/);
				}
		}
	

		/// <summary>
		/// Example: damage 253 with a top value of 20 gives 253 * 20 * 0.01 = 50.6, which the int
		/// casts truncate to 50 HP.
		/// </summary>
		public void HealHP (int damage)
		{
				float healHP = 0;
				int val = timeCheck.GetTopEnableSkillValue (true/*Percent*/);
				if (val > 0) {
						healHP = damage * val * 0.01f;
				}

				if (healHP > 0) {
						MissionGlobal.Mission.MyMonsterTeam.PlusHP ((int)healHP);

						MissionGlobal.Stage.GUI2D.EffectObjectPool.PutHealEffect ((int)healHP);
				}
		}

		public override void ForceCancel ()
		{
				timeCheck.ClearAndSetAllZeroTime ();
		}
		public override void ForceCancelByOwner(MonsterInfo mi)
		{
				timeCheck.AllCancelByOwner (mi);
		}

		/// <summary>
		/// Returns true for any mi while the timer holds any entry; unlike PusherSkill, the owner
		/// is not checked.
		/// </summary>
		public override bool IsEnableEffect (MonsterInfo mi)
		{
				if (timeCheck.Count > 0) {
						return true;
				}
				return false;
		}

		#endregion
}
