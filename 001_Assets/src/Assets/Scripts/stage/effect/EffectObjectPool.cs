/*
 * Keeps per-type stacks of reusable 2D battle effect objects, so damage numbers, bullets, trails
 * and elemental hit effects are recycled rather than created anew each time.
 * CreateCustomEffectObject pops an idle object from the stack that matches its EffectObjectType,
 * or instantiates the matching prefab when that stack is empty, then binds the object to this pool
 * and resets it. ReleaseObject hides a finished object, reparents it here and pushes it back onto
 * the stack chosen by its stored type. Start fills the stacks ahead of time, partly according to
 * MissionGlobal.Analyzer flags. The Put methods wrap this cycle for callers; some effects are
 * instead instantiated fresh on every call or are scene objects started in place, and
 * DebugNoEffect makes most Put methods return early.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectObjectPool : MonoBehaviour {

	// エフェクト生成不要フラグ。エフェクトなしの動作確認時はtrueにする
	public bool DebugNoEffect;

	public GameObject effectCriticalHit;					// クリティカル
	public GameObject effectSkillBuildUp;					// スキル発動溜め
	public GameObject effectMirrorDamage;					// 反射ダメージ
	public GameObject effectSkillEnemyAttacked;				// 敵スキル発動
	public GameObject effectPinch;							// ピンチエフェクト
	public GameObject effectPoison;							// 毒
	public GameObject effectBomb;							// 爆弾
	public GameObject effectRebirth;						// 蘇生
	public CounterEffect prefabCounter;						// 数値オブジェクト
	public JumpCounterEffect prefabJumpCounter;				// 飛ぶ数値オブジェクト
	public MonsterBullet prefabMonsterBullet;				// 味方弾
	public EnemyBullet prefabEnemyBullet;					// 敵弾
	public GameObject prefabDamage;					// ダメージエフェクト
	public GameObject prefabDamageBig;				// ダメージエフェクト
	public StartParticle startParticleBossBreak;			// ボス討伐時
	public OneShotEffectWrap effectWrap;					// １回再生
	public ParticleEffectWrap peLocus;						// 軌跡
	public HealEffect healEffect;							// 回復エフェクト
	public SkillFlushEffect skillFlush;						// スキル発動フラッシュ
	

	public ParticleParent flameDamage01;					// 火ダメージエフェクト
	public ParticleParent flameDamage02;					// 火ダメージエフェクト大
	public ParticleParent greenDamage01;					// 木ダメージエフェクト
	public ParticleParent greenDamage02;					// 木ダメージエフェクト大
	public ParticleParent waterDamage01;					// 水ダメージエフェクト
	public ParticleParent waterDamage02;					// 水ダメージエフェクト大
	public ParticleParent darkDamage01;						// 闇ダメージエフェクト
	public ParticleParent darkDamage02;						// 闇ダメージエフェクト大
	public ParticleParent lightDamage01;					// 光ダメージエフェクト
	public ParticleParent lightDamage02;					// 光ダメージエフェクト大
	public ParticleParent noDamage01;						// 無属性ダメージエフェクト
	public ParticleParent noDamage02;						// 無属性ダメージエフェクト大
	public ParticleParent poisonDamage01;					// 毒ダメージエフェクト
	public ParticleParent sleepDamage01;					// 睡眠ダメージエフェクト
	public ParticleParent confusionDamage01;				// 混乱ダメージエフェクト

	public ParticleEffectWrap flushEffect;					// フラッシュエフェクト
	public ParticleEffectWrap attackMyMonster;				// 味方に攻撃された
	public ParticleParent myMonsterDamage;					// 味方にダメージ
	public ParticleParent myMonsterDamagePoison;			// 味方毒ダメージ
	public ParticleParent myMonsterDamageSleep;				// 味方睡眠ダメージ
	public ParticleParent myMonsterDamageConfusion;			// 味方混乱ダメージ
	public ParticleParentManual effectEnableSkill;			// スキル使用可能
	public ParticleParent leaderSkillStart;					// リーダースキル
	public EnemyStartAttackEffect enemyStartAttack;			// 敵攻撃開始

	
	/// <summary>
	/// One LIFO stack per pooled EffectObjectType, holding idle objects that ReleaseObject
	/// deactivated and parented under this pool. PopEffect instantiates a new object whenever a
	/// stack is empty, so there is no fixed cap on how many instances of a type can exist.
	/// </summary>
	private Stack<AbstractEffectObject> counters = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> jumps = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> monsterBullets = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> enemyBullets = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> locuses = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> flameDamage01s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> flameDamage02s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> greenDamage01s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> greenDamage02s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> waterDamage01s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> waterDamage02s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> darkDamage01s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> darkDamage02s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> lightDamage01s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> lightDamage02s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> noDamage01s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> noDamage02s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> poisonDamage01s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> sleepDamage01s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> confusionDamage01s = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> flushEffects = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> attackMyMonsters = new Stack<AbstractEffectObject>();
	private Stack<AbstractEffectObject> enemyStartAttacks = new Stack<AbstractEffectObject>();

	/// <summary>
	/// パラメータ初期化
	/// </summary>
	void Awake()
	{
		// Turning off auto start leaves these scene-bound effects idle until a caller invokes
		// StartEffect, as PutHealEffect, PutMyMonsterDamageEffect and PutMyMonsterPoisonEffect do.
		myMonsterDamage.SetAutoStart(false);
		myMonsterDamagePoison.SetAutoStart(false);
		myMonsterDamageSleep.SetAutoStart(false);
		myMonsterDamageConfusion.SetAutoStart(false);
		healEffect.SetAutoStart(false);
		// This overwrites any value set in the Inspector, so effects are always on at startup and
		// the flag only suppresses them if it is set to true after Awake.
		DebugNoEffect = false;
	}

	void Start ()
	{
		// 最低限の分は最初にプールする
		InitLoad(EffectObjectType.Counter, 10);
		InitLoad(EffectObjectType.JumpCounter, 4);
		InitLoad(EffectObjectType.Locus, 6);
		InitLoad(EffectObjectType.EnemyBullet, 3);
		InitLoad(EffectObjectType.MonsterBullet, 10);
		// Element hit effects are preloaded only for the elements the Analyzer reports. Other
		// elements still work, because PopEffect instantiates them on first use, so this only
		// decides whether the instantiation cost is paid up front or mid-battle.
		if (MissionGlobal.Analyzer.MonsterFire) {
			InitLoad(EffectObjectType.FlameDamage01, 2);
			InitLoad(EffectObjectType.FlameDamage02, 2);
		}
		if (MissionGlobal.Analyzer.MonsterTree) {
			InitLoad(EffectObjectType.GreenDamage01, 2);
			InitLoad(EffectObjectType.GreenDamage02, 2);
		}
		if (MissionGlobal.Analyzer.MonsterWater) {
			InitLoad(EffectObjectType.WaterDamage01, 2);
			InitLoad(EffectObjectType.WaterDamage02, 2);
		}
		if (MissionGlobal.Analyzer.MonsterShadow) {
			InitLoad(EffectObjectType.DarkDamage01, 2);
			InitLoad(EffectObjectType.DarkDamage02, 2);
		}
		if (MissionGlobal.Analyzer.MonsterLight) {
			InitLoad(EffectObjectType.LightDamage01, 2);
			InitLoad(EffectObjectType.LightDamage02, 2);
		}
		if (MissionGlobal.Analyzer.MonsterNothing) {
			InitLoad(EffectObjectType.NoDamage01, 2);
			InitLoad(EffectObjectType.NoDamage02, 2);
		}
		// A status effect is preloaded when either its bomb source or its skill source is flagged;
		// poison instead checks both bomb strengths.
		if (MissionGlobal.Analyzer.BombPoison || MissionGlobal.Analyzer.BombHighPoison) {
			InitLoad(EffectObjectType.PoisonDamage01, 3);
		}
		if (MissionGlobal.Analyzer.BombSleep || MissionGlobal.Analyzer.SkillSleep) {
			InitLoad(EffectObjectType.SleepDamage01, 3);
		}
		if (MissionGlobal.Analyzer.BombConfusion || MissionGlobal.Analyzer.SkillConfusion) {
			InitLoad(EffectObjectType.ConfusionDamage01, 3);
		}
		InitLoad(EffectObjectType.Flush, 5);
		InitLoad(EffectObjectType.AttackMyMonster, 4);
		InitLoad(EffectObjectType.EnemyStartAttack, 3);
	}

	void OnDestroy()
	{
		// Clearing only drops the stacks' references to the pooled objects and does not destroy
		// their GameObjects.
		counters.Clear();
		jumps.Clear();
		monsterBullets.Clear();
		enemyBullets.Clear();
		locuses.Clear();
		flameDamage01s.Clear();
		flameDamage02s.Clear();
		greenDamage01s.Clear();
		greenDamage02s.Clear();
		waterDamage01s.Clear();
		waterDamage02s.Clear();
		darkDamage01s.Clear();
		darkDamage02s.Clear();
		lightDamage01s.Clear();
		lightDamage02s.Clear();
		noDamage01s.Clear();
		noDamage02s.Clear();
		poisonDamage01s.Clear();
		sleepDamage01s.Clear();
		confusionDamage01s.Clear();
		flushEffects.Clear();
		attackMyMonsters.Clear();
	}

	// 再利用オブジェクトの返却
	public void ReleaseObject(AbstractEffectObject obj) {
		// Reparenting under the pool detaches the object from whatever it followed, such as a
		// trail under a bullet's locusEffectWrap. Deactivating it hides it until PopEffect hands
		// it out again.
		UnityUtil.addChildGameObject(this.gameObject, obj.gameObject);
		obj.gameObject.SetActive(false);
		// Routing uses the type that PopEffect stamped at instantiation, so an object returns to
		// the stack it came from. A type with no case here falls to default: it is hidden and
		// reparented but kept in no stack, so it is never reused.
		switch (obj.GetEffectObjectType()) {
		case EffectObjectType.Counter:
			counters.Push(obj);
			break;
		case EffectObjectType.JumpCounter:
			jumps.Push(obj);
			break;
		case EffectObjectType.MonsterBullet:
			monsterBullets.Push(obj);
			break;
		case EffectObjectType.EnemyBullet:
			enemyBullets.Push(obj);
			break;
		case EffectObjectType.Locus:
			locuses.Push(obj);
			break;
		case EffectObjectType.FlameDamage01:
			flameDamage01s.Push(obj);
			break;
		case EffectObjectType.FlameDamage02:
			flameDamage02s.Push(obj);
			break;
		case EffectObjectType.GreenDamage01:
			greenDamage01s.Push(obj);
			break;
		case EffectObjectType.GreenDamage02:
			greenDamage02s.Push(obj);
			break;
		case EffectObjectType.WaterDamage01:
			waterDamage01s.Push(obj);
			break;
		case EffectObjectType.WaterDamage02:
			waterDamage02s.Push(obj);
			break;
		case EffectObjectType.DarkDamage01:
			darkDamage01s.Push(obj);
			break;
		case EffectObjectType.DarkDamage02:
			darkDamage02s.Push(obj);
			break;
		case EffectObjectType.LightDamage01:
			lightDamage01s.Push(obj);
			break;
		case EffectObjectType.LightDamage02:
			lightDamage02s.Push(obj);
			break;
		case EffectObjectType.NoDamage01:
			noDamage01s.Push(obj);
			break;
		case EffectObjectType.NoDamage02:
			noDamage02s.Push(obj);
			break;
		case EffectObjectType.PoisonDamage01:
			poisonDamage01s.Push(obj);
			break;
		case EffectObjectType.SleepDamage01:
			sleepDamage01s.Push(obj);
			break;
		case EffectObjectType.ConfusionDamage01:
			confusionDamage01s.Push(obj);
			break;
		case EffectObjectType.Flush:
			flushEffects.Push(obj);
			break;
		case EffectObjectType.AttackMyMonster:
			attackMyMonsters.Push(obj);
			break;
		case EffectObjectType.EnemyStartAttack:
			enemyStartAttacks.Push(obj);
			break;
		default:
			break;
		}
	}

	/// クリエイトエフェクト
	public AbstractEffectObject CreateCustomEffectObject(EffectObjectType type) {
		// Stays null for any type without a case below. That null is returned to the caller, which
		// is why PutEffect(Vector3, EffectObjectType) checks the result.
		AbstractEffectObject obj = null;
		switch (type) {
		case EffectObjectType.Counter:
			obj = PopEffect(counters, prefabCounter, EffectObjectType.Counter);
			break;
		case EffectObjectType.JumpCounter:
			obj = PopEffect(jumps, prefabJumpCounter, EffectObjectType.JumpCounter);
			break;
		case EffectObjectType.MonsterBullet:
			obj = PopEffect(monsterBullets, prefabMonsterBullet, EffectObjectType.MonsterBullet);
			break;
		case EffectObjectType.EnemyBullet:
			obj = PopEffect(enemyBullets, prefabEnemyBullet, EffectObjectType.EnemyBullet);
			break;
		case EffectObjectType.Locus:
			obj = PopEffect(locuses, peLocus, EffectObjectType.Locus);
			break;
		case EffectObjectType.FlameDamage01:
			obj = PopEffect(flameDamage01s, flameDamage01, EffectObjectType.FlameDamage01);
			break;
		case EffectObjectType.FlameDamage02:
			obj = PopEffect(flameDamage02s, flameDamage02, EffectObjectType.FlameDamage02);
			break;
		case EffectObjectType.GreenDamage01:
			obj = PopEffect(greenDamage01s, greenDamage01, EffectObjectType.GreenDamage01);
			break;
		case EffectObjectType.GreenDamage02:
			obj = PopEffect(greenDamage02s, greenDamage02, EffectObjectType.GreenDamage02);
			break;
		case EffectObjectType.WaterDamage01:
			obj = PopEffect(waterDamage01s, waterDamage01, EffectObjectType.WaterDamage01);
			break;
		case EffectObjectType.WaterDamage02:
			obj = PopEffect(waterDamage02s, waterDamage02, EffectObjectType.WaterDamage02);
			break;
		case EffectObjectType.DarkDamage01:
			obj = PopEffect(darkDamage01s, darkDamage01, EffectObjectType.DarkDamage01);
			break;
		case EffectObjectType.DarkDamage02:
			obj = PopEffect(darkDamage02s, darkDamage02, EffectObjectType.DarkDamage02);
			break;
		case EffectObjectType.LightDamage01:
			obj = PopEffect(lightDamage01s, lightDamage01, EffectObjectType.LightDamage01);
			break;
		case EffectObjectType.LightDamage02:
			obj = PopEffect(lightDamage02s, lightDamage02, EffectObjectType.LightDamage02);
			break;
		case EffectObjectType.NoDamage01:
			obj = PopEffect(noDamage01s, noDamage01, EffectObjectType.NoDamage01);
			break;
		case EffectObjectType.NoDamage02:
			obj = PopEffect(noDamage02s, noDamage02, EffectObjectType.NoDamage02);
			break;
		case EffectObjectType.PoisonDamage01:
			obj = PopEffect(poisonDamage01s, poisonDamage01, EffectObjectType.PoisonDamage01);
			break;
		case EffectObjectType.SleepDamage01:
			obj = PopEffect(sleepDamage01s, sleepDamage01, EffectObjectType.SleepDamage01);
			break;
		case EffectObjectType.ConfusionDamage01:
			obj = PopEffect(confusionDamage01s, confusionDamage01, EffectObjectType.ConfusionDamage01);
			break;
		case EffectObjectType.Flush:
			obj = PopEffect(flushEffects, flushEffect, EffectObjectType.Flush);
			break;
		case EffectObjectType.AttackMyMonster:
			obj = PopEffect(attackMyMonsters, attackMyMonster, EffectObjectType.AttackMyMonster);
			break;
		case EffectObjectType.EnemyStartAttack:
			obj = PopEffect(enemyStartAttacks, enemyStartAttack, EffectObjectType.EnemyStartAttack);
			break;
		}

		// The pool is rebound and parameters are reset on every hand-out, whether the object is
		// reused or new, so state left from its previous use does not carry over.
		if (obj != null) {
			obj.SetEffectObjectPool (this);
			obj.ResetParams ();
		}
		return obj;
	}

	// エフェクトのプール
	private AbstractEffectObject PopEffect<T>(Stack<AbstractEffectObject> stack, T prefab, EffectObjectType t) where T : AbstractEffectObject {
		AbstractEffectObject obj;
		// Because this is a stack, the most recently released instance is the first to be reused.
		if (stack.Count > 0) {
			obj = stack.Pop();
		} else {
			// The type is set only once, at instantiation. ReleaseObject depends on it to route
			// the object back, and reused objects keep it from that first creation.
			T eff = Instantiate(prefab) as T;
			eff.SetEffectObjectType(t);
			obj = (AbstractEffectObject)eff;
			// Only new instances need parenting here; popped ones are already children of the pool
			// because ReleaseObject put them there.
			UnityUtil.addChildGameObject(this.gameObject, obj.gameObject);
		}
		return obj;
	}

	/// <summary>
	/// エフェクトを生成。
	/// GameObjectを指定。数字生成等に使用
	/// </summary>
	public void PutEffect(Vector3 pos, UnityEngine.GameObject effect)
	{
		// Defaults to no animation and passes 3.0 seconds to the wrapper.
		PutEffect (pos, effect, string.Empty, 3.0f);
	}

	/// <summary>
	/// エフェクトを生成。
	/// GameObjectを指定。数字生成等に使用
	/// </summary>
	public void PutEffect(Vector3 pos, UnityEngine.GameObject effect, string anim, float sec)
	{
		if (DebugNoEffect) {
			return;
		}

		// Not pooled: each call instantiates a new OneShotEffectWrap and a new copy of the effect,
		// and hands sec to the wrapper together with the effect.
		OneShotEffectWrap wrap = Instantiate( effectWrap ) as OneShotEffectWrap;
		GameObject effectObj = Instantiate (effect) as GameObject;
		
		wrap.WrapEffect (effectObj,sec);
		// z is forced to 0, so the wrapper sits on the pool's plane whatever depth the caller
		// passes.
		wrap.gameObject.transform.localPosition = new Vector3(pos.x,pos.y,0.0f);
		UnityUtil.addChildGameObject(gameObject, wrap.gameObject);
		// anim must be non-null; passing an empty string skips the animation.
		if (anim.Length != 0) {
			wrap.GetAnimation().StartAnimation(anim);
		}
		return;
	}
	
	/// <summary>
	/// 親にエフェクトをくっつける
	/// </summary>
	public GameObject AttachEffect(GameObject parent,GameObject prefab)
	{
		// Returns null when effects are off, so callers must check the result. Otherwise the new
		// instance is parented under parent, not under this pool, and is never pooled.
		if (DebugNoEffect) {
			return null;
		}

		GameObject eff = Instantiate( prefab ) as GameObject;
		UnityUtil.addChildGameObject(parent, eff);

		return eff;
	}

	public void StartParticleEffect(Vector3 pos, StartParticle startParticle)
	{
		if (DebugNoEffect) {
			return;
		}

		// A new instance is made on every call, placed at pos with z forced to 0.
		StartParticle particle = Instantiate (startParticle) as StartParticle;
		particle.gameObject.transform.localPosition = new Vector3(pos.x,pos.y,0.0f);
		UnityUtil.addChildGameObject(gameObject, particle.gameObject);
	}

	public void PutCounterEffect(Vector3 pos, int count, Color color, float fontSizeRatio = 1.0f, bool mixColor = false)
	{
		if (DebugNoEffect) {
			return;
		}

		// The as-cast yields null if the pooled object is not a CounterEffect; the check makes the
		// call a silent no-op in that case.
		CounterEffect eff = CreateCustomEffectObject (EffectObjectType.Counter) as CounterEffect;
		if (eff == null) {
			return;
		}
		eff.SetCount( count );
		// Counters are placed by world position, unlike the damage effects, which use local
		// position.
		eff.transform.position = pos;
		// Mix-colour mode is used instead of a single colour, so color is ignored when mixColor is
		// true. A fontSizeRatio of 1.0 keeps the default size.
		if (mixColor) {
			eff.SetMixColorMode(true);
		} else {
			eff.SetColor( color );
		}
		eff.SetFontSizeScale (fontSizeRatio);
		eff.StartEffect();
	}

	public void PutJumpCounterEffect(Vector3 pos, int count, Color color, bool mixColor = false)
	{
		if (DebugNoEffect) {
			return;
		}

		// Same flow as PutCounterEffect, except there is no font scaling.
		JumpCounterEffect eff = CreateCustomEffectObject (EffectObjectType.JumpCounter) as JumpCounterEffect;
		if (eff == null) {
			return;
		}
		eff.SetCount( count );
		eff.transform.position = pos;
		if (mixColor) {
			eff.SetMixColorMode(true);
		} else {
			eff.SetColor( color );
		}
		eff.StartEffect();
	}

	public MonsterBullet PutMonsterBullet(Vector3 pos, MonsterPanel2D panel, bool locus, EffectScale size)
	{
		// The three public bullet methods differ only in the animation name they forward to
		// StartEffectAndAnimation.
		return _PutMonsterBullet(AnimationObject.MonsterAttackUp, pos, panel, locus, size);
	}

	public MonsterBullet PutMonsterBulletConfusion(Vector3 pos, MonsterPanel2D panel, bool locus, EffectScale size)
	{
		return _PutMonsterBullet(AnimationObject.MonsterConfusion, pos, panel, locus, size);
	}

	public MonsterBullet PutMonsterBulletFailed(Vector3 pos, MonsterPanel2D panel, bool locus, EffectScale size)
	{
		return _PutMonsterBullet(AnimationObject.MonsterAttackFailed, pos, panel, locus, size);
	}

	private MonsterBullet _PutMonsterBullet(string animationFile, Vector3 pos, MonsterPanel2D panel, bool locus, EffectScale size)
	{
		// Bullets are handed out even when DebugNoEffect is set; only the trail below depends on
		// that flag.
		MonsterBullet bullet = CreateCustomEffectObject (EffectObjectType.MonsterBullet) as MonsterBullet;
		bullet.Initialize (panel, MissionGlobal.Stage.ResourcePool);
		// The bullet starts at the firing panel's position, shifted by -1 on z.
		bullet.transform.position = panel.transform.position + new Vector3 (0, 0, -1.0f);
		
		if (!DebugNoEffect && locus) {
			// The trail is a pooled Locus object parented under the bullet's locusEffectWrap so
			// that it moves with the bullet. ReleaseObject later moves it back under the pool.
			AbstractEffectObject locusObj = CreateCustomEffectObject(EffectObjectType.Locus);
			UnityUtil.addChildGameObject (bullet.locusEffectWrap, locusObj.gameObject);
			locusObj.StartEffect();
		}

		bullet.StartEffectAndAnimation (animationFile);
		bullet.ChangeScale (size);
		return bullet;
	}

	public EnemyBullet PutEnemyBullet(Vector3 pos, EnemyPanel2D panel, EnemyBullet.BulletAnimationType animationType, EffectScale size)
	{
		// Follows the same creation path as _PutMonsterBullet, but draws no trail, and the
		// animation is chosen through AnimationType before StartEffect runs.
		EnemyBullet bullet = CreateCustomEffectObject (EffectObjectType.EnemyBullet) as EnemyBullet;
		bullet.Initialize (panel, MissionGlobal.Stage.ResourcePool);
		bullet.transform.position = panel.transform.position + new Vector3 (0, 0, -1.0f);
		bullet.AnimationType = animationType;
		bullet.StartEffect ();
		bullet.ChangeScale (size);
		return bullet;
	}

	/// <summary>
	/// 回復エフェクトを表示する。演出もここが担当する
	/// </summary>
	public void PutHealEffect(int point)
	{
		if (DebugNoEffect) {
			return;
		}

		// GUIにヒールエフェクトを表示
		Vector3 pos = MissionGlobal.Stage.GUI2D.TeamHpBar.gameObject.transform.position;
		Vector3 jumpPos = new Vector3(pos.x + UnityEngine.Random.Range(-80.0f, 50.0f), pos.y + UnityEngine.Random.Range(-10.0f, 20.0f), 0);
		// The number is sent through the GUI2D pool reached through MissionGlobal.Stage, while
		// healEffect is this pool's own scene object started in place.
		MissionGlobal.Stage.GUI2D.EffectObjectPool.PutJumpCounterEffect(jumpPos, point, FontDefines.HealColor);
		healEffect.StartEffect();
		// 回復SE
		MissionGlobal.Stage.SE.Play(7);

	}

	public void PutMyMonsterDamageEffect()
	{
		if (DebugNoEffect) {
			return;
		}
		myMonsterDamage.StartEffect();
	}

	public void PutMyMonsterPoisonEffect()
	{
		if (DebugNoEffect) {
			return;
		}
		myMonsterDamagePoison.StartEffect();
	}

	public void PutDamageEffect(Vector3 pos, int attribute, bool isBigDamage)
	{
		if (DebugNoEffect) {
			return;
		}
		AbstractEffectObject eff = null;
		// attribute selects the element: 1 flame, 2 water, 3 green, 4 light, 5 dark, 6 none, and
		// any other value falls back to the no-attribute effect. isBigDamage picks the 02 variant;
		// for example, attribute 2 with isBigDamage true gives WaterDamage02.
		if (!isBigDamage) {
			switch (attribute) {
			case 5:
				eff = CreateCustomEffectObject(EffectObjectType.DarkDamage01);
				break;
			case 1:
				eff = CreateCustomEffectObject(EffectObjectType.FlameDamage01);
				break;
			case 4:
				eff = CreateCustomEffectObject(EffectObjectType.LightDamage01);
				break;
			case 6:
				eff = CreateCustomEffectObject(EffectObjectType.NoDamage01);
				break;
			case 3:
				eff = CreateCustomEffectObject(EffectObjectType.GreenDamage01);
				break;
			case 2:
				eff = CreateCustomEffectObject(EffectObjectType.WaterDamage01);
				break;
			default:
				eff = CreateCustomEffectObject(EffectObjectType.NoDamage01);
				break;
			}
		} else {
			switch (attribute) {
			case 5:
				eff = CreateCustomEffectObject(EffectObjectType.DarkDamage02);
				break;
			case 1:
				eff = CreateCustomEffectObject(EffectObjectType.FlameDamage02);
				break;
			case 4:
				eff = CreateCustomEffectObject(EffectObjectType.LightDamage02);
				break;
			case 6:
				eff = CreateCustomEffectObject(EffectObjectType.NoDamage02);
				break;
			case 3:
				eff = CreateCustomEffectObject(EffectObjectType.GreenDamage02);
				break;
			case 2:
				eff = CreateCustomEffectObject(EffectObjectType.WaterDamage02);
				break;
			default:
				eff = CreateCustomEffectObject(EffectObjectType.NoDamage02);
				break;
			}
		}
		// Placed by local position relative to its parent with z forced to 0, unlike counters,
		// which are placed by world position.
		eff.transform.localPosition = new Vector3 (pos.x, pos.y, 0f);
		eff.StartEffect ();
	}

	/// <summary>
	/// Generic entry point for any pooled type. The null check covers types that
	/// CreateCustomEffectObject has no case for.
	/// </summary>
	public void PutEffect(Vector3 pos, EffectObjectType t) {
		if (DebugNoEffect) {
			return;
		}
		AbstractEffectObject eff = CreateCustomEffectObject (t);
		if (eff != null) {
			eff.transform.localPosition = new Vector3 (pos.x, pos.y, 0f);
			eff.StartEffect ();
		}
	}

	private void InitLoad(EffectObjectType t, int n) {
		List<AbstractEffectObject> objs = new List<AbstractEffectObject> ();
		// All n objects are taken before any is released. If each were released straight after
		// being created, the stack could hand the same instance back each time instead of building
		// up n separate ones.
		for (int i = 0; i < n; i++) {
			objs.Add (CreateCustomEffectObject (t));
		}
		for (int i = 0; i < objs.Count; i++) {
			// Each object is then released through its own ReleaseInstance, so that it can be
			// handed out again later.
			objs [i].ReleaseInstance ();
		}
		objs.Clear ();
	}
}
