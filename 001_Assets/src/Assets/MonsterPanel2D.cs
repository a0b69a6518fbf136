/*
 * Runs the 2D panel for one player monster: its pooled icon, coin lamps, skill-count and
 * skill-timer icons, attribute advantage icon, and its pinch, poison and skill effects. Awake
 * builds the MonsterStateMachine and the six-lamp master list, and SetMonsterInfo needs that list
 * when it loads the icon and effects from the MissionGlobal pools and picks how many lamps show.
 * MonsterStateSyncIcons then calls the Sync methods, which read monsterInfo, MissionGlobal and the
 * state machine and touch only what changed. Taps, presses and releases go to the mission
 * controller only during play.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// モンスター2D
/// </summary>
public class MonsterPanel2D : AbstractMonsterPanel2D
{
	/// <summary>
	/// Result of comparing this monster's attribute with the locked-on enemy's: Positive shows
	/// advantageIcon01, Negative shows advantageIcon02, and None hides both.
	/// </summary>
	public enum AdvantageState
	{
		None,
		Positive,
		Negative,
	}
	/// <summary>
	/// Last state passed to SetAdvantageIconVisible, so a repeated Positive or Negative does not
	/// restart the looping scale animation.
	/// </summary>
	public AdvantageState advantageState = AdvantageState.None;
	private MonsterInfo monsterInfo = null;
	/// <summary>
	/// The "Image" child sprite of the pooled icon, set by LoadIcon; while it is null, tint changes
	/// are skipped.
	/// </summary>
	private SimpleSprite image = null;
	public UIButton3D tapArea;
	private int panelPosition;
	public MonsterIcon icon;
	public SimpleSprite dummyIcon;
	public CoinLamp lampLeft;
	public CoinLamp lampCenter;
	public CoinLamp lampRight;
	public CoinLamp lampTop;
	public CoinLamp lampTopLeft;
	public CoinLamp lampTopRight;
	public SimSprite advantageIcon01;
	public SimSprite advantageIcon02;
	public SimSprite skillNumIcon;
	public SimSprite skillNumIcon2;
	public SimSprite skillRemainingTimeIcon;
	public SpriteText skillRemainingTime;
	public SkillIcons SkillIcons;
	public AnimationObject animIconMove;
	public AnimationObject animIconState;
	public AnimationObject animAdvantageIcon;
	public AnimationObject animSkillTimer;
	public GameObject monsterIconWrap;
	public GameObject skillEffectWrap;
	public GameObject leaderSkillEffectWrap;

	/// <summary>
	/// Stack count that never drops below zero; while it is above zero the icon is tinted
	/// colorAlpha and SyncCoinLamp lights every lamp.
	/// </summary>
	private int bullet;

	/// <summary>
	/// Rounded-up skill time last written to skillRemainingTime; the text and timer animation are
	/// refreshed only when the value changes.
	/// </summary>
	private int beforeSkillTime;
	/// <summary>
	/// Skill count shown by the last SyncSkillNum; a flash starts only for a slot that was not
	/// shown before, e.g. going from 1 to 2 flashes only the second icon.
	/// </summary>
	private int skillNumView;
	public List<MonsterSkillInfo> ActiveSkills = new List<MonsterSkillInfo>();
	public MonsterStateMachine StateMachine;
	public GameObject EffectPinch;
	public GameObject EffectPoison;
	public SkillFlushEffect EffectStartSkill;
	public SkillFlushEffect EffectStartSkill2;
	public ParticleParentManual EffectEnableSkill;
	public ParticleParent EffectLeaderSkillStart;
	public MonsterPanelTapableEffect TapableEffect = null;

	/// <summary>
	/// LoadIcon runs before the tint reset because it is what sets image, and SyncCoinMaxNum relies
	/// on lampsMaster from Awake. LoadIcon and LoadEffect do nothing once their objects exist, so a
	/// later call keeps the first icon while lamps and bullet are reset.
	/// </summary>
	public void SetMonsterInfo(MonsterInfo monsterInfo)
	{
		this.monsterInfo = monsterInfo;
		LoadIcon();
		LoadEffect();
		SyncCoinMaxNum();
		this.bullet = 0;
		if (this.image) {
			this.image.SetColor(colorWhite);
		}
	}

	public void		SetPanelPosition(int pos) {
		this.panelPosition = pos;
	}

	public int		GetPanelPosition() {
		return this.panelPosition;
	}

	public MonsterInfo	GetMonsterInfo() {
		return this.monsterInfo;
	}

	/// <summary>
	/// n may be negative; the sum is clamped at zero and the tint follows it, e.g. bullet 1 with n
	/// = -3 gives -2, clamped to 0, so the icon goes back to colorWhite.
	/// </summary>
	public void	StackBullet(int n) {
		this.bullet += n;
		if (this.bullet < 0) {
			this.bullet = 0;
		}
		if(this.bullet > 0) {
			if (this.image) {
				this.image.SetColor(colorAlpha);
			}
		} else {
			if (this.image) {
				this.image.SetColor(colorWhite);
			}
		}
	}

	/// <summary>
	/// None always stops the animation and hides both icons; Positive and Negative change nothing
	/// when already current, otherwise they show one icon and start the looping scale animation.
	/// The state is stored in every case.
	/// </summary>
	public void		SetAdvantageIconVisible(AdvantageState state)
	{
		switch (state) {
		case AdvantageState.None:
			this.animAdvantageIcon.StopAnimation();
			this.advantageIcon01.gameObject.SetActive(false);
			this.advantageIcon02.gameObject.SetActive(false);
			break;
		case AdvantageState.Positive:
			if (state == this.advantageState) {
				break;
			}
			this.advantageIcon01.gameObject.SetActive(true);
			this.advantageIcon02.gameObject.SetActive(false);
			this.animAdvantageIcon.SetWrapMode(WrapMode.Loop);
			this.animAdvantageIcon.StartAnimation(AnimationObject.AdvantageIconScale);
			break;
		case AdvantageState.Negative:
			if (state == this.advantageState) {
				break;
			}
			this.advantageIcon01.gameObject.SetActive(false);
			this.advantageIcon02.gameObject.SetActive(true);
			this.animAdvantageIcon.SetWrapMode(WrapMode.Loop);
			this.animAdvantageIcon.StartAnimation(AnimationObject.AdvantageIconScale);
			break;
		}
		this.advantageState = state;
	}

	public override AnimationObject GetAnimationIconMove()
	{
		return this.animIconMove;
	}

	public override AnimationObject GetAnimationIconState()
	{
		return this.animIconState;
	}

	public override Vector3 GetCenterPosition ()
	{
		return transform.position;
	}

	/// <summary>
	/// Only Eject and Sleep take the panel out of the game; poison and confusion leave it in play.
	/// </summary>
	public override bool IsOutGame()
	{
		if (this.StateMachine.IsStateEnable(MonsterStateIds.Eject)) {
			return true;
		}
		if (this.StateMachine.IsStateEnable(MonsterStateIds.Sleep)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// All six lamps in Awake's order (left, center, right, top-left, top, top-right); lamps holds
	/// the leading ones in use, and index 0 is lit first.
	/// </summary>
	private List<CoinLamp>	lampsMaster = new List<CoinLamp>();
	private List<CoinLamp>	lamps = new List<CoinLamp>();

	/// <summary>
	/// Duplicates are ignored so one skill's time is not summed twice in SyncSkill.
	/// </summary>
	public void	AddActiveSkill(MonsterSkillInfo s) {
		if (!this.ActiveSkills.Contains (s)) {
			this.ActiveSkills.Add(s);
		}
	}



	/// <summary>
	/// Counts 0 to 2 set the skill-number icons and flashes; any other count leaves them as they
	/// are but is still stored in skillNumView. While player skills are disabled, the second cancel
	/// icon shows only for two or more skills.
	/// </summary>
	public void	SyncSkillNum() {
		if (this.monsterInfo == null) {
			return;
		}
		int	n = this.monsterInfo.GetSkillNum();
		switch (n) {
		case 0:
			this.SetVisibleSkillNum (false, false);
			this.EffectStartSkill.StopEffect();
			this.EffectStartSkill2.StopEffect();
			break;
		case 1:
			this.SetVisibleSkillNum(true, false);
			if (this.skillNumView < 1) {
				this.EffectStartSkill.StartEffect();
			}
			this.EffectStartSkill2.StopEffect();
			break;
		case 2:
			this.SetVisibleSkillNum(true, true);
			if (this.skillNumView < 1) {
				this.EffectStartSkill.StartEffect();
			}
			if (this.skillNumView < 2) {
				this.EffectStartSkill2.StartEffect();
			}
			break;
		}
		this.skillNumView = n;
		// ダメージスキル発動禁止状態
		if (MissionGlobal.EnemySkill.DisablePlayerSkill()) {
			this.SkillIcons.SetVisible("SkillCancel", true);
			if (this.monsterInfo.GetSkillNum() >= 2) {
				this.SkillIcons.SetVisible("SkillCancel2", true);
			}
		} else {
			this.SkillIcons.SetVisible("SkillCancel", false);
			this.SkillIcons.SetVisible("SkillCancel2", false);
		}
	}

	/**
	* スキル発動可能数のアイコン表示の切り替え
	*/
	private void	SetVisibleSkillNum(bool visible1, bool visible2) {
		if (this.skillNumIcon.gameObject.activeSelf != visible1) {
			this.skillNumIcon.gameObject.SetActive(visible1);
		}
		if (this.skillNumIcon2.gameObject.activeSelf != visible2) {
			this.skillNumIcon2.gameObject.SetActive(visible2);
		}
	}

	/**
	* スキル残りターン表示をアイコンごと切り替え
	*/
	private void	SetVisibleSkillTimer(bool visible) {
		if (this.skillRemainingTimeIcon.gameObject.activeSelf != visible) {
			this.skillRemainingTimeIcon.gameObject.SetActive(visible);
			this.skillRemainingTime.gameObject.SetActive(visible);
		}
	}

	/// <summary>
	/// Sums the remaining time of every active skill and rounds up, e.g. 1.2 + 0.5 = 1.7 shows 2.
	/// Once the sum reaches zero the list is cleared, and the next call hides the timer.
	/// </summary>
	public void	SyncSkill() {
		// スキル持続時間表示
		if (this.ActiveSkills.Count > 0) {
			int	view = 0;
			float	sum = 0.0f;
			for (int i = 0; i < this.ActiveSkills.Count; i++) {
				sum += this.ActiveSkills[i].GetReminingTime();
			}
			view = Mathf.CeilToInt(sum);
			if (view != this.beforeSkillTime) {
				this.SetVisibleSkillTimer(true);
				this.skillRemainingTime.Text = view.ToString();
				this.animSkillTimer.StartAnimation(AnimationObject.SkillTimer);
				this.beforeSkillTime = view;
			}
			if (view <= 0) {
				this.ActiveSkills.Clear();
			}
		} else {
			this.SetVisibleSkillTimer(false);
		}
	}

	/// <summary>
	/// Needs the effect that LoadEffect creates and the monster info; the skill manager then
	/// decides whether the skill-ready effect and the tappable pulse are on.
	/// </summary>
	public void	SyncSkillEffect() {

		if (this.EffectEnableSkill == null) {
			return;
		}
		if (this.monsterInfo == null) {
			return;
		}

		if (MissionGlobal.Skill.IsEnableEffect(this.monsterInfo)) {
			this.EffectEnableSkill.StartEffect();
		} else {
			this.EffectEnableSkill.StopEffect();
		}
		if (MissionGlobal.Skill.IsEnableTapableEffect (this.monsterInfo)) {
			this.TapableEffect.SetVisible(true);
		} else {
			this.TapableEffect.SetVisible(false);
		}
	}

	/// <summary>
	/// The state machine must exist before any Sync method or IsOutGame runs, since they query it.
	/// </summary>
	void Awake() {
		// ステートマシンを初期化
		this.StateMachine = new MonsterStateMachine(this);
		// ライトの登録
		lampsMaster.Add(this.lampLeft);
		lampsMaster.Add(this.lampCenter);
		lampsMaster.Add(this.lampRight);
		lampsMaster.Add(this.lampTopLeft);
		lampsMaster.Add(this.lampTop);
		lampsMaster.Add(this.lampTopRight);
	}
	
	// Use this for initialization
	void Start()
	{

		if (this.dummyIcon != null) {
			Destroy (this.dummyIcon);
			this.dummyIcon = null;
		}
		
		this.tapArea.AddInputDelegate(DispatchInputDelegate);
		this.SetAdvantageIconVisible(AdvantageState.None);
		this.SetVisibleSkillNum(false, false);
		this.SyncSkillNum();
	}
	
	/// <summary>
	/// Tap, press and release are forwarded only while the mission state is Play; otherwise they
	/// are dropped.
	/// </summary>
	protected override void OnTap ()
	{
		if (MissionGlobal.MissionState == MissionGlobal.State.Play) {
			MissionGlobal.Controller.OnTapMonsterPanel (this);
		}
	}
	
	protected override void OnPress ()
	{
		if (MissionGlobal.MissionState == MissionGlobal.State.Play) {
			MissionGlobal.Controller.OnPressMonsterPanel (this);
		}
	}
	
	protected override void OnRelease ()
		
	{
		if (MissionGlobal.MissionState == MissionGlobal.State.Play) {
			MissionGlobal.Controller.OnReleaseMonsterPanel (this);
		}
	}

	/// <summary>
	/// Runs only when the mission is enabled, info is set and no icon exists yet; the popped icon
	/// goes under monsterIconWrap and its "Image" child is kept for tinting.
	/// </summary>
	private void	LoadIcon() {
		if (MissionGlobal.IsEnable && this.monsterInfo != null && this.icon == null) {
			this.icon = MissionGlobal.Stage.ResourcePool.PopMonsterIcon(this.monsterInfo);
			UnityUtil.addChildGameObject(this.monsterIconWrap, this.icon.gameObject);
			this.image = this.icon.gameObject.transform.Find("Image").GetComponent<SimpleSprite>();
		}
	}

	/// <summary>
	/// A non-null EffectPinch marks the effects as built, so each is created once per panel; pinch
	/// and poison start with emission off.
	/// </summary>
	private void	LoadEffect() {
		if (this.EffectPinch != null) {
			return;
		}
		this.EffectPinch = MissionGlobal.Stage.GUI2D.EffectObjectPool.AttachEffect(this.gameObject, 
		                                                                           MissionGlobal.Stage.GUI2D.EffectObjectPool.effectPinch);
		this.EffectPinch.transform.localPosition = new Vector3(0.0f, 0.0f, -6.0f);
		this.EffectPinch.particleEmitter.emit = false;
		this.EffectPoison = MissionGlobal.Stage.GUI2D.EffectObjectPool.AttachEffect(this.gameObject, 
		                                                                            MissionGlobal.Stage.GUI2D.EffectObjectPool.effectPoison);
		this.EffectPoison.transform.localPosition = new Vector3(0.0f, 0.0f, -6.0f);
		this.EffectPoison.particleEmitter.emit = false;

		// スキルフラッシュ
		this.EffectStartSkill = GameObject.Instantiate(
			MissionGlobal.Stage.GUI2D.EffectObjectPool.skillFlush) as SkillFlushEffect;
		// Each flash sits under its skill-number icon with AutoStart off, so only SyncSkillNum
		// starts it.
		UnityUtil.addChildGameObject(this.skillNumIcon.gameObject, this.EffectStartSkill.gameObject);
		this.EffectStartSkill.transform.localPosition = new Vector3(0.0f, 0.0f, -6.0f);
		this.EffectStartSkill.AutoStart = false;
		this.EffectStartSkill2 = GameObject.Instantiate(
			MissionGlobal.Stage.GUI2D.EffectObjectPool.skillFlush) as SkillFlushEffect;
		UnityUtil.addChildGameObject(this.skillNumIcon2.gameObject, this.EffectStartSkill2.gameObject);
		this.EffectStartSkill2.transform.localPosition = new Vector3(0.0f, 0.0f, -6.0f);
		this.EffectStartSkill2.AutoStart = false;

		this.EffectEnableSkill = GameObject.Instantiate(
			MissionGlobal.Stage.GUI2D.EffectObjectPool.effectEnableSkill) as ParticleParentManual;
		UnityUtil.addChildGameObject(this.skillEffectWrap.gameObject, this.EffectEnableSkill.gameObject);
		this.EffectEnableSkill.SetAutoStart(false);

		this.EffectLeaderSkillStart = GameObject.Instantiate(
			MissionGlobal.Stage.GUI2D.EffectObjectPool.leaderSkillStart) as ParticleParent;
		UnityUtil.addChildGameObject(this.leaderSkillEffectWrap.gameObject, this.EffectLeaderSkillStart.gameObject);
		this.EffectLeaderSkillStart.SetAutoStart(false);
	}
	
	/// <summary>
	/// Lit lamps = GetAttackTurnMax() - AttackTurn, counted from lamps[0]; e.g. max 3 and
	/// AttackTurn 1 gives 2, lighting lamps 0 and 1 and turning lamp 2 off. Zero or below turns all
	/// off.
	/// </summary>
	public void	SyncCoinLamp() {
		if (this.monsterInfo == null) {
			return;
		}

		if (this.bullet > 0) {
			// 暗幕中はライト全点灯
			for (int i = 0; i < this.lamps.Count; i++) {
				this.lamps[i].SetEnableLamp(true);
			}
		} else {
			int total = this.monsterInfo.GetAttackTurnMax();
			int	nActive = total - this.monsterInfo.AttackTurn;
			for (int i = 0; i < this.lamps.Count; i++) {
				if (nActive > i) {
					this.lamps[i].SetEnableLamp(true);
				} else {
					this.lamps[i].SetEnableLamp(false);
				}
			}
		}
	}

	/// <summary>
	/// Shows the first maxNum lamps and hides the rest; with six lamps a larger maximum still shows
	/// six, and zero hides all.
	/// </summary>
	public void	SyncCoinMaxNum() {
		if (this.monsterInfo == null) {
			return;
		}
		int	maxNum = this.monsterInfo.GetAttackTurnMax();
		
		this.lamps.Clear();
		for (int i = 0; i < this.lampsMaster.Count; i++) {
			CoinLamp	lamp = this.lampsMaster[i];
			if (i < maxNum) {
				this.lamps.Add(lamp);
				lamp.SetActive(true);
			} else {
				lamp.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Poison wins over pinch: while poisoned only the poison emitter runs, otherwise pinch follows
	/// the team HP bar. Emission is written only when it differs.
	/// </summary>
	public void	SyncPinchAndPoison() {
		if (this.EffectPinch == null || this.EffectPoison == null) {
			return;
		}
		if (!MissionGlobal.IsEnable) {
			return;
		}
		StageComponents	stage = MissionGlobal.Stage;
		if (stage == null) {
			return;
		}
		bool	pinch = stage.GUI2D.TeamHpBar.IsPinch();
		bool	poison = this.StateMachine.IsStateEnable(MonsterStateIds.Poison);
		if (poison) {
			if (! this.EffectPoison.particleEmitter.emit) {
				this.EffectPoison.particleEmitter.emit = true;
			}
			if (this.EffectPinch.particleEmitter.emit) {
				this.EffectPinch.particleEmitter.emit = false;
			}
		} else {
			if (this.EffectPoison.particleEmitter.emit) {
				this.EffectPoison.particleEmitter.emit = false;
			}
			if (this.EffectPinch.particleEmitter.emit != pinch) {
				this.EffectPinch.particleEmitter.emit = pinch;
			}
		}
	}

	/// <summary>
	/// Needs a locked-on enemy with a visible cursor. The enemy's attribute is always taken after
	/// skills, the player's only when the mission is enabled; the sign of the comparison picks the
	/// state. A null info leaves the icon as it was.
	/// </summary>
	public void SyncAdvantageIcon() {
		EnemyPanel2D	enemy = MissionGlobal.Stage.GUI2D.GetLockOnEnemy();
		if (enemy != null && MissionGlobal.Stage.GUI2D.LockOnCursor.IsVisible()) {
			EnemyMonsterInfo	enemyInfo = enemy.GetMonsterInfo();
			MonsterInfo			playerInfo = this.GetMonsterInfo();
			if (enemyInfo == null || playerInfo == null) {
				return;
			}

			int	playerAttribute = playerInfo.Attribute;
			if (MissionGlobal.IsEnable) {
				playerAttribute = AttackLogic.GetAttributeAfterSkills(playerInfo);
			}
			int	n = AttackLogic.CompareAttributeAbout(playerAttribute,
			                                          AttackLogic.GetAttributeAfterSkills(
				enemyInfo));
			if (n > 0) {
				this.SetAdvantageIconVisible(AdvantageState.Positive);
			} else if (n < 0) {
				this.SetAdvantageIconVisible(AdvantageState.Negative);
			} else {
				this.SetAdvantageIconVisible(AdvantageState.None);
			}
		} else {
			this.SetAdvantageIconVisible(AdvantageState.None);
		}
	}

	/**
	 * 属性カバーを表示/非表示
	 */
	public void	SyncAttributeCoverIcon() {
		// Hides every attribute icon, then shows the one for the attribute after skills only when
		// skills changed it from the base attribute.
		if (this.monsterInfo == null) {
			return;
		}
		int	attr_cv = this.monsterInfo.Attribute;
		int	currentAttr = AttackLogic.GetAttributeAfterSkills(this.monsterInfo);
		this.SkillIcons.HideAllAttributeIcon();
		if (attr_cv != currentAttr) {
			this.SkillIcons.SetVisible(SkillIcons.GetAttributeIcon(currentAttr), true);
		}
	}

	void	OnDestroy() {
	}
}
