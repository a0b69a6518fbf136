/*
 * Status states for a MonsterPanel2D (poison, sleep, confusion and eject) plus an internal state
 * that keeps the panel's icons in step, all grouped by MonsterStateMachine. In OnMessage, a bomb
 * message turns a status on unless the leader skill blocks bad status or it is already on, and
 * eject, round end or continue turn it off. Each change sets the matching SkillIcons entry and
 * sends OnStatusChanged to the owner, which MonsterStateSyncIcons handles by calling the panel's
 * Sync methods. OnUpdate drives poison ticks, the eject check timer and the skill timer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// モンスターステート（共通）
/// </summary>
public class MonsterStateIds
{
	/// <summary>
	/// Ids checked through IsStateEnable; None belongs to MonsterStateSyncIcons, which is not a
	/// status.
	/// </summary>
	public const int None = 0;
	public const int Poison = 1;
	public const int Sleep = 2;
	public const int Confusion = 3;
	public const int Eject = 4;
}



/// <summary>
/// 毒ステート
/// </summary>
public class MonsterStatePoison
	: AbstractMonsterState<MonsterPanel2D>
{
	public MonsterStatePoison(MonsterPanel2D owner)
	{
		this.Owner = owner;
		this.StateId = MonsterStateIds.Poison;
	}
	
	/// <summary>
	/// Small and big poison bombs share one path; a bomb while already poisoned is ignored, so its
	/// range and damage do not replace the current ones.
	/// </summary>
	public override void OnMessage(MissionMessage type, object msg)
	{
		switch (type)
		{
		case MissionMessage.OnDropPoisonBomb:
		{
			if (MissionGlobal.LeaderSkill.BlockBadStatus(this.Owner)) {
				return ;
			}
			if (this.IsEnable) {
				return;
			}
			PoisonBomb	p = msg as PoisonBomb;
			if (p == null) {
				return;
			}
			this.StartPoison(p.Range, p.Damage);
			break;
		}
		case MissionMessage.OnDropPoisonBombBig:
		{
			if (MissionGlobal.LeaderSkill.BlockBadStatus(this.Owner)) {
				return ;
			}
			if (this.IsEnable) {
				return;
			}
			PoisonBombBig	p = msg as PoisonBombBig;
			if (p == null) {
				return;
			}
			this.StartPoison(p.Range, p.Damage);
			break;
		}
		case MissionMessage.OnUpdate:
		{
			if (!this.IsEnable) {
				return ;
			}
			// No ticks while the round is changing or in the end phase; the timer does not advance
			// then.
			if (MissionGlobal.Controller.IsChangeNextRoundState()) {
				break;
			}
			if (MissionGlobal.Controller.IsEndPhaseState()) {
				break;
			}
			// 毒ダメージをモンスターに返す
			this.timer += Time.deltaTime;
			if (this.timer > this.range) {
				this.timer = 0;
				ProcAttack	a = new ProcAttack();
				a.Type = ProcAttack.ProcType.MonsterPoison;
				a.DamagePoint = this.damage;
				a.Attacker = this.Owner;
				MissionGlobal.Attack.StartAttack(a);
			}
			break;
		}
		case MissionMessage.OnEject:
		case MissionMessage.OnRoundEnd:
		case MissionMessage.OnContinue:
		{
			this.StopPoison();
			break;
		}
		default:
		{
			break;
		}
		}
	}
	
	private int damage = 0;
	private float timer = 0.0f;
	/// <summary>
	/// Seconds between ticks; the default of 5 holds until StartPoison sets it from the bomb.
	/// </summary>
	private float range = 5.0f;

	/// <summary>
	/// Acts only on the off state, so the icon and OnStatusChanged go out once per poisoning;
	/// StopPoison mirrors this.
	/// </summary>
	private void	StartPoison(float r, int d) {
		if (!this.IsEnable) {
			this.IsEnable = true;
			this.range = r;
			this.damage = d;
			// アイコン
			this.Owner.SkillIcons.SetVisible("Poison", true);
			MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, this.Owner);
		}
	}
	private void	StopPoison() {
		if (this.IsEnable) {
			this.IsEnable = false;
			// アイコン
			this.Owner.SkillIcons.SetVisible("Poison", false);
			MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, this.Owner);
		}
	}
}



/// <summary>
/// 睡眠ステート
/// </summary>
public class MonsterStateSleep
	: AbstractMonsterState<MonsterPanel2D>
{
	public MonsterStateSleep(MonsterPanel2D owner)
	{
		this.Owner = owner;
		this.StateId = MonsterStateIds.Sleep;
	}
	
	public override void OnMessage(MissionMessage type, object msg)
	{
		switch (type)
		{
		case MissionMessage.OnDropSleepBomb:
		{
			if (MissionGlobal.LeaderSkill.BlockBadStatus(this.Owner)) {
				return ;
			}
			if (this.IsEnable) {
				return;
			}
			SleepBomb	s = msg as SleepBomb;
			if (s == null) {
				return;
			}
			this.IsEnable = true;
			// アイコン
			this.Owner.SkillIcons.SetVisible("Sleep", true);
			MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, this.Owner);
			break;
		}
		case MissionMessage.OnEject:
		case MissionMessage.OnRoundEnd:
		case MissionMessage.OnContinue:
		// Unlike poison and confusion, being damaged also ends this state.
		case MissionMessage.OnDamaged:
		{
			if (this.IsEnable) {
				this.Wakeup();
			}
			break;
		}
		default:
		{
			break;
		}
		}
	}
	
	private void	Wakeup() {
		this.IsEnable = false;
		// アイコン
		this.Owner.SkillIcons.SetVisible("Sleep", false);
		MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, this.Owner);
	}
}



/// <summary>
/// 混乱ステート
/// </summary>
public class MonsterStateConfusion
	: AbstractMonsterState<MonsterPanel2D>
{
	public MonsterStateConfusion(MonsterPanel2D owner)
	{
		this.Owner  = owner;
		this.StateId = MonsterStateIds.Confusion;
	}
	
	public override void OnMessage(MissionMessage type, object msg)
	{
		switch (type)
		{
		case MissionMessage.OnDropConfusionBomb:
		{
			if (MissionGlobal.LeaderSkill.BlockBadStatus(this.Owner)) {
				return ;
			}
			if (this.IsEnable) {
				return;
			}
			ConfusionBomb	c = msg as ConfusionBomb;
			if (c == null) {
				return;
			}
			this.IsEnable = true;
			// The bomb's ratio is copied onto the panel while confused, and Wakeup resets it to 0.
			this.Owner.ConfusionRatio = c.Ratio;
			// アイコン
			this.Owner.SkillIcons.SetVisible("Confusion", true);
			MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, this.Owner);
			break;
		}
		case MissionMessage.OnEject:
		case MissionMessage.OnRoundEnd:
		case MissionMessage.OnContinue:
		{
			if (this.IsEnable) {
				this.Wakeup();
			}
			break;
		}
		default:
		{
			break;
		}
		}
	}
	
	private void	Wakeup() {
		this.IsEnable = false;
		this.Owner.ConfusionRatio = 0;
		// アイコン
		this.Owner.SkillIcons.SetVisible("Confusion", false);
		MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, this.Owner);
	}
}



/// <summary>
/// エジェクトステート
/// </summary>
public class MonsterStateEject
	: AbstractMonsterState<MonsterPanel2D>
{
	public MonsterStateEject(MonsterPanel2D owner)
	{
		this.Owner  = owner;
		this.StateId = MonsterStateIds.Eject;
	}

	public override void OnMessage(MissionMessage type, object msg)
	{
		switch (type)
		{
		case MissionMessage.OnEject:
		{
			if (this.IsEnable) {
				return;
			}
			this.Eject(true);
			break;
		}
		case MissionMessage.OnRoundEnd:
		case MissionMessage.OnContinue:
		// Cancel, round end and continue bring an ejected monster back in; a second OnEject while
		// it is out is ignored.
		case MissionMessage.OnEjectCancel:
		{
			if (this.IsEnable) {
				this.Eject(false);
			}
			break;
		}
		case MissionMessage.OnUpdate:
		{
			// Countdown set by Eject(true) to the out animation's length plus 0.5 s, e.g. 1.0 s
			// gives 1.5 s, so CheckAllEject runs once after the panel has left.
			if (this.timerCheckAllEject > 0.0f) {
				this.timerCheckAllEject -= Time.deltaTime;
				if (this.timerCheckAllEject <= 0.0f) {
					this.CheckAllEject();
				}
			}
			break;
		}
		default:
		{
			break;
		}
		}
	}

	/**
	 * 全体がエジェクト中ならスキルで抜けるようにメッセージを飛ばす
	 */
	private void	CheckAllEject() {
		// If every panel is ejected, OnEjectCancel goes to all monsters and brings them all back;
		// an empty panel list also counts as all ejected.
		bool				isAllEject = true;
		List<MonsterPanel2D>	panels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		for (int i = 0; i < panels.Count; i++) {
			if (!panels[i].StateMachine.IsStateEnable(MonsterStateIds.Eject)) {
				isAllEject = false;
				break;
			}
		}
		if (isAllEject) {
			MissionMessageProxy.SendToMonsters(MissionMessage.OnEjectCancel, null);
		}
	}

	private void	Eject(bool eject) {
		if (eject) {
			this.IsEnable = true;
			// アイコン
			this.Owner.SkillIcons.SetVisible("Eject", true);
			this.timerCheckAllEject = this.Owner.GetAnimationIconMove().GetAnimationLength(AnimationObject.MonsterEjectOut) + 0.5f;
			this.Owner.GetAnimationIconMove().StartAnimation(AnimationObject.MonsterEjectOut);
			// Skills owned by this monster are force-cancelled when it is ejected.
			MissionGlobal.Skill.ForceCancelByOwner(this.Owner.GetMonsterInfo());
			MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, this.Owner);
		} else {
			this.IsEnable = false;
			// アイコン
			this.Owner.SkillIcons.SetVisible("Eject", false);
			this.Owner.GetAnimationIconMove().StartAnimation(AnimationObject.MonsterEjectIn);
			MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, this.Owner);
		}
	}

	private float timerCheckAllEject;
}



/// <summary>
/// ステートマシン
/// </summary>
public class MonsterStateMachine
	: AbstractMonsterStateMachine<MonsterPanel2D>
{
	public MonsterStateMachine(MonsterPanel2D owner)
	{
		// Builds one instance of each state per panel, all with the same owner; the sync state is
		// added last.
		this.States.Add(new MonsterStatePoison(owner));
		this.States.Add(new MonsterStateSleep(owner));
		this.States.Add(new MonsterStateConfusion(owner));
		this.States.Add(new MonsterStateEject(owner));
		this.States.Add(new MonsterStateSyncIcons(owner));
	}
}



/// <summary>
/// アイコン表示などのための内部処理用ステート
/// </summary>
public class	MonsterStateSyncIcons
	: AbstractMonsterState<MonsterPanel2D>
{
	public MonsterStateSyncIcons(MonsterPanel2D owner)
	{
		this.Owner = owner;
		this.StateId = MonsterStateIds.None;
	}
	
	public override void OnMessage(MissionMessage type, object msg)
	{
		switch (type)
		{
		// Each frame only the skill timer is refreshed; the other Sync methods run only on
		// OnStatusChanged.
		case MissionMessage.OnUpdate:
		{
			this.Owner.SyncSkill();
			break;
		}
		case MissionMessage.OnStatusChanged:
		{
			this.Owner.SyncSkillEffect();
			this.Owner.SyncCoinLamp();
			this.Owner.SyncPinchAndPoison();
			this.Owner.SyncSkillNum();
			this.Owner.SyncAdvantageIcon();
			this.Owner.SyncAttributeCoverIcon();
			break;
		}
		default:
		{
			break;
		}
		}
	}
}
