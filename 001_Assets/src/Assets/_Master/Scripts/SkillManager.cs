/*
 * Routes skills started by monsters to the skill controllers and drives those controllers each
 * frame. StartSkill queues a skill. UpdateSequece pauses during a cut-in or while the continue
 * panel is shown. Otherwise it either dispatches one queued skill to the first registered
 * controller that claims it and shows the cut-in, or, with nothing queued, updates every
 * controller. Cancels, effect queries, taps and messages are fanned out over the same registered
 * list, and StartCopySkill replays the last started skill that was not a Copy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillManager : MessageListener
{
		/// <summary>
		/// Holds the last skill passed to StartSkill other than a Copy, so a Copy never becomes the
		/// skill it repeats; StartCopySkill reads it.
		/// </summary>
		public MonsterSkillInfo BeforeSkill;
	
		//画面作成時に登録してください
		private Queue<MonsterSkillInfo> infos = new Queue<MonsterSkillInfo> ();
		/// <summary>
		/// The order of this list matters: dispatch stops at the first controller whose HasSkill
		/// matches. Every controller field below is added to it in the constructor.
		/// </summary>
		private List<AbstractSkillController> skills = new List<AbstractSkillController> ();
	
		public CoinShotSkill CoinShot = new CoinShotSkill ();
		public CoinBigSkill CoinBig = new CoinBigSkill ();
		public CoinHealSkill CoinHeal = new CoinHealSkill ();
		public CoinGetSkill CoinGet = new CoinGetSkill ();
		public CoinLampSkill CoinLamp = new CoinLampSkill ();
		public CoinChangeSkill CoinChange = new CoinChangeSkill ();
		public CoinFallSkill CoinFall = new CoinFallSkill ();
		public AttackParamSkillRatio AttackParamRatio = new AttackParamSkillRatio ();
		public AttackParamSkillAttribute AttackParamAttribute = new AttackParamSkillAttribute ();
		public AttackParamSkillPoint AttackParamPoint = new AttackParamSkillPoint ();
		public AttackParamSkillEnemyRatio AttackParamEnemyRatio = new AttackParamSkillEnemyRatio ();
		public AttributeParamSkill AttributeParam = new AttributeParamSkill ();
		public CriticalParamSkill CriticalParam = new CriticalParamSkill ();
		public SweepSkill Sweep = new SweepSkill ();
		public MirrorSkill Mirror = new MirrorSkill ();
		public DoubleAttackSkill DoubleAttack = new DoubleAttackSkill ();
		public ComboSkill Combo = new ComboSkill ();
		public AttackTurnSkill AttackTurn = new AttackTurnSkill ();
		public EnemyCoinSkill EnemyCoin = new EnemyCoinSkill ();
		public ReturnHealSkill ReturnHeal = new ReturnHealSkill ();
		public DropOutSkill DropOut = new DropOutSkill ();
		public CoinTowerSkill CoinTower = new CoinTowerSkill ();
		public PusherSkill Pusher = new PusherSkill ();
		public SpecialSkill Special = new SpecialSkill ();
		public StateSkill State = new StateSkill ();
		public AttackRelaySkill AttackRelay = new AttackRelaySkill ();
		public WallSkill Wall = new WallSkill ();
		public SlipperSkill Slipper = new SlipperSkill ();
		public HealSkill Heal = new HealSkill ();
		
		public PusherShakeSkill Shake = new PusherShakeSkill();
	
	
		/// <summary>
		/// Registration order sets dispatch priority, so Pusher is asked first and Shake last.
		/// </summary>
		public SkillManager ()
		{
				skills.Add (Pusher);
				skills.Add (Wall);
				skills.Add (Slipper);
				skills.Add (CoinShot);
				skills.Add (CoinBig);
				skills.Add (CoinGet);
				skills.Add (CoinTower);
				skills.Add (CoinFall);
				skills.Add (Heal);
				skills.Add (CoinHeal);	
				skills.Add (CoinChange);
				skills.Add (AttackParamRatio);
				skills.Add (AttackParamAttribute);
				skills.Add (AttackParamPoint);
				skills.Add (AttackParamEnemyRatio);
				skills.Add (AttributeParam);
				skills.Add (CriticalParam);
				skills.Add (Sweep);
				skills.Add (Mirror);
				skills.Add (DoubleAttack);
				skills.Add (Combo);
				skills.Add (AttackTurn);
				skills.Add (EnemyCoin);
				skills.Add (ReturnHeal);
				skills.Add (DropOut);
				skills.Add (State);
				skills.Add (Special);
				skills.Add (AttackRelay);
				skills.Add (CoinLamp);
				skills.Add (Shake);
		}
	
		public void InitSkill ()
		{
				for (int i = 0; i < skills.Count; i++) {
						skills [i].InitSkill ();
				}
				// Clears the flag so IsSkillProcessActive does not report a dispatch left over
				// from before the init.
				flagSkillStartProcess = false;
		}
	
		/// <summary>
		/// Guards infos, BeforeSkill and the loops over the controllers, which StartSkill,
		/// UpdateSequece and the cancels all touch.
		/// </summary>
		object lockObject = new object ();
	
		public void StartSkill (MonsterSkillInfo skillInfo)
		{
				lock (lockObject) {
						if (skillInfo.GetId () != SkillIds.Copy) {
								BeforeSkill = skillInfo;
						}
						
						skillInfo.ResetReminingTime ();
						infos.Enqueue (skillInfo);
				}
		}

		private bool flagSkillStartProcess = false;
		
		public void UpdateSequece ()
		{
				if (MissionGlobal.Stage.GUI2D.SkillCutIn.IsAnimation ()) {
						return;
				}
				if(MissionGlobal.Stage.GUI2D.ContinuePanel.IsVisible)
				{
					return;
				}
				
                // A call that dispatches a skill runs no controller's UpdateSequence. Example:
                // with three skills queued, three calls dispatch them and only the fourth updates
                // the controllers.
                if (infos.Count > 0)
                {
						lock (lockObject)
						{
                        	MonsterSkillInfo info = infos.Dequeue();
							for (int i = 0; i < skills.Count; i++) {
									// The flag is set before HasSkill is checked, so it stays true
									// even when no controller matches. It clears only after the
									// next pass that updates the controllers.
									flagSkillStartProcess = true;
									if (skills [i].HasSkill (info)) {
											SkillCutInParam param = new SkillCutInParam ();
											param.SkillName = info.GetViewName ();
											param.Detail = info.GetDetail ();
											param.CutInTime = info.CutInTime;
											param.CutInType = SkillCutInParam.CutInTypeDefine.Skill;
											param.StartCallBack = info.StartCallBack;
											param.EndCallBack = info.EndCallBack;
											MonsterInfo owner = info.GetOwner ();
											// A skill with no owner still shows its cut-in, just
											// without an image, name or rarity.
											if (owner != null) {
													param.MonsterImageFile = owner.GetMaster ().ImageFile;
													param.MonsterName = owner.GetMaster ().ViewName;
													param.Rarity = owner.Rarity;
											}
											// The cut-in starts before the controller receives the
											// skill.
											MissionGlobal.Stage.GUI2D.SkillCutIn.StartCutIn (param);
					
											skills [i].StartSkill (info);					
											// Only the first matching controller receives the
											// skill.
											break;
									}
							}
						}
				} else {
						lock (lockObject) {
							for (int i = 0; i < skills.Count; i++) {
									skills [i].UpdateSequence ();
							}
							flagSkillStartProcess = false;
						}
				}
		}
		/// <summary>
		/// Returns true while skills are queued, or after a dispatch until the controllers have
		/// been updated once.
		/// </summary>
		public bool IsSkillProcessActive()
		{
			if(infos.Count > 0 || flagSkillStartProcess)
			{
				return true;
			}
			return false;
		}
	
		public void ForceCancel ()
		{
				lock (lockObject) {
						for (int i = 0; i < skills.Count; i++) {
								skills [i].ForceCancel ();
						}
				}
		}
		
		public void ForceCancelByOwner (MonsterInfo mi)
		{
				lock (lockObject) {
						for (int i = 0; i < skills.Count; i++) {
								skills [i].ForceCancelByOwner (mi);
						}
				}
		}
	
		public void ForceCancelChangeAttributeSkills ()
		{
				AttributeParam.ForceCancel ();
		}
	
		public void ForceCancelPowerDownEnemySkills ()
		{
				AttackParamEnemyRatio.ForceCancel ();
		}
	
		public void ForceCancelPowerUpSkills ()
		{
				AttackParamRatio.ForceCancel ();
				AttackParamAttribute.ForceCancel ();
				AttackParamPoint.ForceCancel ();
				AttackParamAttribute.ForceCancel ();
		}

		public void StartCopySkill (MonsterSkillInfo copySkill)
		{
				// With no earlier skill, or with a Copy that has no owner, only the no-synchro
				// message is shown and nothing starts.
				if (BeforeSkill == null || copySkill.GetOwner () == null) {
						MissionGlobal.Stage.GUI2D.InformationPanel.ShowCommonFrame (copySkill.GetViewName (), StaticMessage.GetMessage ("$_SKILL_NO_SYNCHRO"), 22, true);
						return;
				}

				//執念情報
				DummyMonsterSkillInfo buildUpSkillInfo = new DummyMonsterSkillInfo (BeforeSkill.GetId (), BeforeSkill.GetBaseTime (), BeforeSkill.GetBaseSkillValue (), copySkill.GetSkillLevel (), BeforeSkill.GetLevelupValue (), BeforeSkill.GetLevelupTarget ());
				buildUpSkillInfo.SetOwner (copySkill.GetOwner ());
				buildUpSkillInfo.ResetReminingTime ();

				//新すキル
				MonsterPanel2D panel = MissionGlobal.Stage.GUI2D.GetMonsterPanel (copySkill.GetOwner ());
				// Any active skill on the owner's panel with the same id is removed before the
				// copy is added, so the panel lists that id once.
				if (panel != null) {
						tmpSkills.Clear ();
						for (int i = 0; i < panel.ActiveSkills.Count; i++) {
								MonsterSkillInfo ski = panel.ActiveSkills [i];
								if (ski.GetId () != buildUpSkillInfo.GetId ()) {
										tmpSkills.Add (ski);
								}
						}
						panel.ActiveSkills.Clear ();
						for (int i = 0; i < tmpSkills.Count; i++) {
								panel.ActiveSkills.Add (tmpSkills [i]);
						}
						
						panel.AddActiveSkill (buildUpSkillInfo);
						
						tmpSkills.Clear ();
				}

				// Unlike UpdateSequece, this bypasses the queue and the cut-in, leaves BeforeSkill
				// unchanged, and starts the copy on every controller that matches, not only the
				// first.
				for (int i = 0; i < skills.Count; i++) {
						if (skills [i].HasSkill (buildUpSkillInfo)) {
								skills [i].StartSkill (buildUpSkillInfo);
						}
				}

				
				//表示回り
				MissionGlobal.Stage.GUI2D.InformationPanel.ShowCommonFrame (BeforeSkill.GetViewName (), BeforeSkill.GetDetail (), 22, true);		
		}

		public bool IsEnableEffect (MonsterInfo mi)
		{
				if (skills.Count == 0) {
						return false;
				}
				for (int i = 0; i < skills.Count; i++) {
						AbstractSkillController skill = skills [i];
						if (skill.IsEnableEffect (mi)) {
								return true;
						}
				}
				return false;
		}
		public bool IsEnableTapableEffect (MonsterInfo mi)
		{
			if (skills.Count == 0) {
					return false;
			}
			for (int i = 0; i < skills.Count; i++) {
					AbstractSkillController skill = skills[i];
					if (skill.IsEnableTapableEffect(mi)) {
							return true;
					}
			}
			return false;
		}
		/// <summary>
		/// Scratch list that StartCopySkill uses to rebuild a panel's active skills; it is cleared
		/// before and after each use.
		/// </summary>
		List<MonsterSkillInfo> tmpSkills = new List<MonsterSkillInfo> ();
	
		/// <summary>
		/// Stops at the first controller that consumes the tap, so registration order decides which
		/// one handles it.
		/// </summary>
		public bool InterruptOnTapMonsterPanelEvent (MonsterPanel2D panel)
		{			
				for (int i = 0; i < skills.Count; i++) {
						AbstractSkillController skill = skills [i];
						if (skill.InterruptOnTapMonsterPanelEvent (panel)) {
								return true;
						}
				}
				return false;
		}
	
		#region implemented abstract members of MessageListener
	
		/// <summary>
		/// Every registered controller receives every message, in registration order.
		/// </summary>
		public void OnMessage (MissionMessage type, object msg)
		{
				for (int i = 0; i < skills.Count; i++) {
						skills [i].OnMessage (type, msg);
				}
		}
	
		#endregion
}
