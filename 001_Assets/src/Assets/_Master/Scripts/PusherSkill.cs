/*
 * Defines the integer skill ids that controllers match on, and the controller that changes how the
 * pusher moves while timed pusher skills run. StartSkill puts skills in a locked queue. The next
 * UpdateSequence files each one into the timer for its kind. On calls with nothing queued,
 * UpdateSequence counts those timers down and calls ControllPusher, which picks one motion
 * parameter set and one smoke effect from the remaining times. Stop outranks End, End outranks
 * God, and God adds its time to both Power and Turbo. ForceCancel, ForceCancelByOwner and a tap on
 * the panel of a monster that owns a Stop end timers early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Constant
public class SkillIds
{
		/// <summary>
		/// Ids 101 to 253 are the regular skills. Controllers switch on these constants, so
		/// changing a value changes which controller's HasSkill accepts a skill.
		/// </summary>
		public const int PowerPusher = 101;
		public const int TurboPusher = 102;
		public const int GreatWall = 103, LeftWall = 104, RightWall = 105;
		public const int SlipperTime = 106;
		public const int TwinShot = 107, TripleShot = 108;
		public const int NorthTower = 109, EastTower = 110, WestTower = 111, SouthTower = 112;
		public const int CentralTower = 113;
		public const int LineTower = 114;
		public const int CoinFall = 115;
		public const int CoinFallSacrifice = 116;
		public const int BigSilver = 117;
		public const int Heal01 = 118, Heal02 = 119, Heal03 = 120;
		public const int HealMax = 121;
		public const int HealOnAttack01 = 122, HealOnAttack02 = 123;
		public const int CoinHealAll = 124;
		public const int Power = 125;
		public const int HighPower = 126;
		public const int AllPower = 127;
		public const int AllHighPower = 128;
		public const int FlareBoost = 129;
		public const int FlareFever = 130;
		public const int AquaBoost = 131;
		public const int AquaFever = 132;
		public const int TreeBoost = 133;
		public const int TreeFever = 134;
		public const int LightBoost = 135;
		public const int LightFever = 136;
		public const int DarkBoost = 137;
		public const int DarkFever = 138;
		public const int ClearBoost = 139;
		public const int ClearFever = 140;
		public const int OneForAll = 141;
		public const int AllFlare = 143;
		public const int AllAqua = 144;
		public const int AllTree = 145;
		public const int AllLight = 146;
		public const int AllDark = 147;
		public const int AllClear = 148;
		public const int MirrorGuard = 149, MirrorAttack = 150, MirrorSlash = 151;
		public const int CriticalUp01 = 152, CriticalUp02 = 153, CriticalUp03 = 154;
		public const int AllCriticalUp01 = 155, AllCriticalUp02 = 156, AllCriticalUp03 = 157;
		public const int Sweep = 158, AllSweep = 159;
		public const int CoinHealRatio01 = 160, CoinHealRatio02 = 161;
		public const int DoubleAttack01 = 162, DoubleAttack02 = 163;
		public const int DoubleAttackAll01 = 164, DoubleAttackAll02 = 165;
		public const int ComboExtension01 = 166, ComboExtension02 = 167;
		public const int ComboAlways = 168;
		public const int CoinShare = 169;//IM
		public const int DoubleCount = 170;
		public const int Stop = 171;
		public const int Delay = 172;//IM
		public const int EnemyDropSilverCoinOnAttack = 173;
		public const int EnemyDropGreenCoinOnAttack = 174;
		public const int EnemyDropSilverCoinOnDamaged = 175;
		public const int EnemyDropGreenCoinOnDamaged = 176;
		public const int EnemyCoinAllGreen = 177;
		public const int EnemyCoinNumUp01 = 178, EnemyCoinNumUp02 = 179;
		public const int EnemyAttackDown01 = 180, EnemyAttackDown02 = 181;
		public const int GodPusher = 182;
		public const int EndPusher = 183;
		public const int StopPusher = 184;
		public const int TripleTower = 185;
		public const int GigaSilver = 186;
		public const int DropOutAllReturn = 187;
		public const int Confusion = 188;
		public const int CoinShareNeighbor = 189;//IM
		public const int CounterAttack = 190;
		public const int ColorPower = 191;
		public const int Copy = 192;
		public const int AttackWait = 193;
		public const int ColorHighPower = 194;
		public const int AttackWaitAll = 195;
		public const int SleepAll = 196;
		public const int SkillBoxSacrifice = 197;
		public const int ChanceBox = 198;
		public const int StopSingle = 199;
		public const int StopEnemySkill = 200;
		public const int AttackRelayFlare = 201;
		public const int AttackRelayAqua = 202;
		public const int AttackRelayTree = 203;
		public const int AttackRelayLight = 204;
		public const int AttackRelayDark = 205;
		public const int CoinWallL = 206;
		public const int CoinWallR = 207;
		public const int PowerSameAttackCoin = 208;
		public const int CoinGetFromOther = 209;
		public const int NoStopAttack = 210;
		public const int RiskyAttack = 211;
		public const int RiskyAttackAll = 212;
		public const int Quick = 213;
		public const int QuickAll = 214;
		public const int AttributeChange = 215;
		public const int AllAttributeChange = 216;
		public const int MirrorHeal = 217;
		public const int CureDouble = 218;
		public const int AllCureDouble = 219;
		public const int GoldDouble = 220;
		public const int AllGoldDouble = 221;
		public const int BigTriTower = 223;
		public const int GreatCoinWall = 224;
		/// <summary>
		/// CureTower keeps 222 even though it is declared after 223 and 224; only the value matters
		/// to the switch statements.
		/// </summary>
		public const int CureTower = 222;
		public const int FireWaterBoost = 225;
		public const int FireTreeBoost = 226;
		public const int FireShadowBoost = 227;
		public const int FireLightBoost = 228;
		public const int WaterTreeBoost = 229;
		public const int WaterShadowBoost = 230;
		public const int WaterLightBoost = 231;
		public const int TreeShadowBoost = 232;
		public const int TreeLightBoost = 233;
		public const int ShadowLightBoost = 234;
		public const int FireWaterFever = 235;
		public const int FireTreeFever = 236;
		public const int FireShadowFever = 237;
		public const int FireLightFever = 238;
		public const int WaterTreeFever = 239;
		public const int WaterShadowFever = 240;
		public const int WaterLightFever = 241;
		public const int TreeShadowFever = 242;
		public const int TreeLightFever = 243;
		public const int ShadowLightFever = 244;
		public const int DrawGold = 245;
		public const int DrawCure = 246;
		public const int CureChange = 247;
		public const int AllCounter = 248;
		public const int SideAttacker = 249;
		public const int Damage10PerGuard = 250;
		public const int EnemyCountUp = 251;
		public const int PusherShake = 252;
		public const int BigTwinTower = 253;
		
		
		/// <summary>
		/// The IM_ ids start at 1001, above every regular id, so the two sets cannot collide.
		/// </summary>
		public const int IM_CoinShare = 1000 + 1;
		public const int IM_QuickAll = 1000 + 2;
		public const int IM_SleepAll = 1000 + 3;
		public const int IM_Delay = 1000 + 4;
		public const int IM_TwinShot = 1000 + 5;
		public const int IM_AttackWaitAll = 1000 + 6;
		public const int IM_ComboGod = 1000 + 7;
		public const int IM_StopSingle = 1000 + 8;
		public const int IM_Confusion = 1000 + 9;
		public const int IM_CoinShareNeighbor = 1000 + 10;
		public const int IM_EnemyDropGreenCoinOnDamaged = 1000 + 11;
		public const int IM_HealMax = 1000 + 12;
		public const int IM_StopEnemySkill = 1000 + 13;
}


public class PusherSkill : AbstractSkillController
{
		/// <summary>
		/// Holds the parameter set last applied to the dozer, or null for normal motion.
		/// ControllPusher compares references against the static sets above, so it calls
		/// SetCustomParam and swaps effects only when the chosen mode changes, not on every frame.
		/// </summary>
		private DozerParam currentParam = null;
		
		//power
		private static DozerParam paramPower = new DozerParam (-2.5f, 0.5f, 5.0f);
	
		//turbo
		private static DozerParam paramTurbo = new DozerParam (-1.5f, 0.5f, 2.0f);
	
		//power+turbo
		private static DozerParam paramMix = new DozerParam (-2.5f, 0.5f, 2.0f);
	
		//end
		private static DozerParam paramEnd = new DozerParam (-2.8f, 2.7f, 4.0f);
		
		//stop
		private static DozerParam paramStop = new DozerParam (-1.5f, 0.5f, 4.0f);
	
		/// <summary>
		/// There is one timer per pusher skill kind, and each receives every info of its kind
		/// through Add. The owners of these infos are what ForceCancelByOwner, IsEnableEffect and
		/// the tap interrupt look up.
		/// </summary>
		private SkillTimeChecker timePowerPusher = new SkillTimeChecker ();
		private SkillTimeChecker timeTurboPusher = new SkillTimeChecker ();
		private SkillTimeChecker timeStopPusher = new SkillTimeChecker ();
		private SkillTimeChecker timeGodPusher = new SkillTimeChecker ();
		private SkillTimeChecker timeEndPusher = new SkillTimeChecker ();
	
		/// <summary>
		/// StartSkill and UpdateSequence both lock this queue; skills wait here until a later
		/// UpdateSequence drains it.
		/// </summary>
		private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo> ();
		
		#region implemented abstract members of AbstractSkillController
		/// <summary>
		/// Accepts exactly the five pusher ids. SkillManager hands a skill to the first registered
		/// controller whose HasSkill is true, and this controller is registered first.
		/// </summary>
		public override bool HasSkill (MonsterSkillInfo skillInfo)
		{
				int id = skillInfo.GetId ();
				switch (id) {
				case SkillIds.PowerPusher:
				case SkillIds.TurboPusher:
				case SkillIds.StopPusher:
				case SkillIds.GodPusher:
				case SkillIds.EndPusher:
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
	
		/// <summary>
		/// Each call runs in one of two modes. If anything is queued, it only files the queued
		/// skills into timers: no countdown happens and ControllPusher is not called on that call.
		/// Otherwise it counts timers down and updates the pusher.
		/// </summary>
		public override void UpdateSequence ()
		{
				// Count is read outside the lock as a quick check; the lock is then held while the
				// whole queue is drained.
				if (queues.Count > 0) {
						lock (queues) {
								while (queues.Count > 0) {
										MonsterSkillInfo info = queues.Dequeue ();
										int id = info.GetId ();
										switch (id) {
										case SkillIds.PowerPusher:
												timePowerPusher.Add (info);
												break;
										case SkillIds.TurboPusher:
												timeTurboPusher.Add (info);
												break;
										case SkillIds.StopPusher:
												timeStopPusher.Add (info);
												break;
										case SkillIds.GodPusher:
												timeGodPusher.Add (info);
												break;
										case SkillIds.EndPusher:
												timeEndPusher.Add (info);
												break;
										}							
					
										// Power, God and End are handled as bursts here. The two
										// cancels run once for each such info dequeued, after the
										// info has been added to its timer.
										if (id == SkillIds.PowerPusher || id == SkillIds.GodPusher || id == SkillIds.EndPusher) {
												//バースト系の場合はLaserとHardlockをキャンセル
												MissionGlobal.EnemySkill.ForceCancel (128);
												MissionGlobal.EnemySkill.ForceCancel (139);	
										}
								}
						}
				} else {
						// Only one chain of timers advances per frame. While Stop has time, End,
						// God, Power and Turbo are frozen; End freezes God, Power and Turbo; God
						// freezes Power and Turbo. Example: Power with 5 s left plus a 3 s Stop
						// runs the Stop out first, and Power still has 5 s afterwards.
						if (timeStopPusher.Count > 0) {
								timeStopPusher.MinusTimeAndClear (Time.deltaTime);
								// The notice appears on the frame when the last Stop entry is
								// cleared.
								if (timeStopPusher.Count <= 0) {
										ShowCancelSkillInfomation (StaticMessage.GetMessage ("$_SKILL_184_NAME"));//④「スピード戻り１」が解除された時点で解除
								}
						} else if (timeEndPusher.Count > 0) {
								timeEndPusher.MinusTimeAndClear (Time.deltaTime);
						} else if (timeGodPusher.Count > 0) {
								timeGodPusher.MinusTimeAndClear (Time.deltaTime);
						} else {
								//他はKeep
								timePowerPusher.MinusTimeAndClear (Time.deltaTime);
								timeTurboPusher.MinusTimeAndClear (Time.deltaTime);
						}
			
						//コントロール
						//停止が最優先
						ControllPusher ();
				}
		}
	
		/// <summary>
		/// Derives one mode from the integer remaining times in a fixed priority order, and applies
		/// it only when it differs from currentParam. Each switch detaches the current dozer effect
		/// before attaching the new one, so at most one smoke effect stays attached.
		/// </summary>
		private void ControllPusher ()
		{
				// Despite its name, powerSec holds the Stop timer's remaining time; powerSec2
				// holds Power's.
				int powerSec = timeStopPusher.GetRemainingTimeInt ();
				int endSec = timeEndPusher.GetRemainingTimeInt ();
				int powerSec2 = timePowerPusher.GetRemainingTimeInt ();
				int turboSec = timeTurboPusher.GetRemainingTimeInt ();
		
				//Burst
				powerSec2 += timeGodPusher.GetRemainingTimeInt ();
				turboSec += timeGodPusher.GetRemainingTimeInt ();
		
				EffectObjectPool3D pool = MissionGlobal.Stage.Stage3D.EffectObjectPool;
		
				// The checks run in order Stop, End, then the Power/Turbo combinations, so a
				// higher mode hides all the lower ones while it lasts.
				if (powerSec > 0) {
						//Stop
						if (currentParam != paramStop) {
								MissionGlobal.Stage.Stage3D.Dozer.SetCustomParam (paramStop);
								currentParam = paramStop;
				
								// Stop only detaches the effect and attaches no new one, so the
								// pusher shows no smoke while stopped.
								pool.DettachDozer ();
						}
				} else if (endSec > 0) {
						//Finish
						if (currentParam != paramEnd) {
								MissionGlobal.Stage.Stage3D.Dozer.SetCustomParam (paramEnd, 1.8f);
								currentParam = paramEnd;
				
								pool.DettachDozer ();
								pool.AttachDozer (pool.effectSmork03);						
						}
				} else if (powerSec2 > 0 && turboSec > 0) {
						//Power + Turbo
						if (currentParam != paramMix) {
								MissionGlobal.Stage.Stage3D.Dozer.SetCustomParam (paramMix);
								currentParam = paramMix;
				
								pool.DettachDozer ();
								pool.AttachDozer (pool.effectSmork03);
						}
				} else if (powerSec2 > 0 && turboSec <= 0) {
						//Power
						if (currentParam != paramPower) {
								MissionGlobal.Stage.Stage3D.Dozer.SetCustomParam (paramPower);
								currentParam = paramPower;
				
								pool.DettachDozer ();
								pool.AttachDozer (pool.effectSmork02);
						}
				} else if (powerSec2 <= 0 && turboSec > 0) {
						//Turbo
						if (currentParam != paramTurbo) {
								MissionGlobal.Stage.Stage3D.Dozer.SetCustomParam (paramTurbo);
								currentParam = paramTurbo;
					
								pool.DettachDozer ();
								pool.AttachDozer (pool.effectSmork03);
						}
				} else {
						//Normal
						if (endSec <= 0 && powerSec2 <= 0 && turboSec <= 0) {
								// This branch is reached only when the Power and Turbo totals are
								// both zero or less. The null check makes SetNormalParam and the
								// detach run once, on the transition, rather than on every idle
								// frame.
								if (currentParam != null) {
										//Set Normal
										MissionGlobal.Stage.Stage3D.Dozer.SetNormalParam ();
										currentParam = null;
					
										pool.DettachDozer ();
								}
						}
				}
		}
	
		/// <summary>
		/// Applies the resulting mode right away instead of waiting for the next idle
		/// UpdateSequence. Infos still waiting in queues are not touched and get filed on the next
		/// UpdateSequence.
		/// </summary>
		public override void ForceCancel ()
		{
				timePowerPusher.ClearAndSetAllZeroTime ();
				timeTurboPusher.ClearAndSetAllZeroTime ();
				timeStopPusher.ClearAndSetAllZeroTime ();
				timeGodPusher.ClearAndSetAllZeroTime ();
				timeEndPusher.ClearAndSetAllZeroTime ();
		
				ControllPusher ();
		}
		/// <summary>
		/// Drops only the entries owned by mi, then re-evaluates the mode, so skills from other
		/// monsters keep driving the pusher.
		/// </summary>
		public override void ForceCancelByOwner(MonsterInfo mi)
		{
				timePowerPusher.AllCancelByOwner (mi);
				timeTurboPusher.AllCancelByOwner (mi);
				timeStopPusher.AllCancelByOwner (mi);
				timeGodPusher.AllCancelByOwner (mi);
				timeEndPusher.AllCancelByOwner (mi);
		
				ControllPusher ();
		}
	
		/// <summary>
		/// Returns true if mi owns an entry in any of the five timers.
		/// </summary>
		public override bool IsEnableEffect (MonsterInfo mi)
		{
				if (timePowerPusher.ContainOwner (mi)) {
						return true;
				}
				if (timeTurboPusher.ContainOwner (mi)) {
						return true;
				}
				if (timeStopPusher.ContainOwner (mi)) {
						return true;
				}
				if (timeGodPusher.ContainOwner (mi)) {
						return true;
				}
				if (timeEndPusher.ContainOwner (mi)) {
						return true;
				}
				return false;
		}
	
		/// <summary>
		/// Only Stop counts as tappable, which matches InterruptOnTapMonsterPanelEvent below.
		/// </summary>
		public override bool IsEnableTapableEffect (MonsterInfo mi)
		{
				if (timeStopPusher.ContainOwner (mi)) {
						return true;
				}
				return false;
		}
	
		/// <summary>
		/// A tap on the panel of a monster that owns an active Stop cuts that Stop short. Returning
		/// true tells SkillManager the tap was consumed, so controllers registered later never see
		/// it.
		/// </summary>
		public override bool InterruptOnTapMonsterPanelEvent (MonsterPanel2D panel)
		{
				if (timeStopPusher.Count <= 0) {
						return false;
				}
		
				MonsterSkillInfo info = timeStopPusher.GetTopEnableSkill (panel.GetMonsterInfo(), true);
				if (info != null) {
						info.SetRemainingTime (0.01f);//Updateの最初に0になって消える
						return true;
				}
		
				return false;
		}
	
		#endregion
	

		/// <summary>
		/// Returns true while the Stop timer's integer remaining time is above zero.
		/// </summary>
		public bool IsStopPusher ()
		{
				if (timeStopPusher.GetRemainingTimeInt () > 0) {
						return true;
				}
				return false;
		}


}
