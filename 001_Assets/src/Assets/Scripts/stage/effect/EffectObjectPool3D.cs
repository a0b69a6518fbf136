/*
 * Spawns effects in the 3D stage scene by instantiating a new copy on every call, with no pooling,
 * placed under this object or under a given parent. It also owns at most one effect attached to
 * the dozer and four side-smoke legacy particle emitters, whose emission is toggled on and off
 * rather than recreated. Awake turns off the emitters' auto-destruction before hiding them, so
 * SetVisibleSideSmokeEffect can switch them repeatedly.
 */
using UnityEngine;

/// <summary>
/// ダメージエフェクト、リーダースキルエフェクトなどを
/// Stage3Dシーン上で生成するためのクラス。
/// </summary>
public class EffectObjectPool3D : MonoBehaviour {

	// エフェクト生成不要フラグ。エフェクトなしの動作確認時はtrueにする
	public bool DebugNoEffect;

	public GameObject effectSmork01;				// 煙エフェクト
	public GameObject effectSmork02;				// 煙エフェクト
	public GameObject effectSmork03;				// 煙エフェクト
	public OneShotEffectWrap effectWrap;			// １回再生エフェクト

	public GameObject sideSmokeL;					// ドーザーサイドスモーク
	public GameObject sideSmokeR;					// ドーザーサイドスモークR
	public GameObject sideSmokeMiniL;				// ドーザーサイドスモークMini
	public GameObject sideSmokeMiniR;				// ドーザーサイドスモークMiniR

	private GameObject attachedDozerEffect = null;	// ドーザーに付け加えたエフェクト Destroyで消点

	/// <summary>
	/// パラメータ初期化
	/// </summary>
	void Awake()
	{
		// This overwrites any value set in the Inspector, as the 2D pool also does.
		DebugNoEffect = false;
		AutoDestractOff (sideSmokeL);
		AutoDestractOff (sideSmokeR);
		AutoDestractOff (sideSmokeMiniL);
		AutoDestractOff (sideSmokeMiniR);
		SetVisibleSideSmokeEffect (false);
	}

	/// <summary>
	/// エフェクトを生成。
	/// GameObjectを指定。数字生成等に使用
	/// </summary>
	public void PutEffect(Vector3 pos, UnityEngine.GameObject effect)
	{
		if (DebugNoEffect) {
			return;
		}

		GameObject eff = Instantiate (effect) as GameObject;
		// Unlike the 2D pool, the full position is kept, including z.
		eff.gameObject.transform.localPosition = pos;
		UnityUtil.addChildGameObject (this.gameObject, eff);
	}
	/// <summary>
	/// エフェクトを生成。
	/// GameObjectを指定。数字生成等に使用
	/// </summary>
	public void PutEffect(Vector3 pos, UnityEngine.GameObject effect, string anim, float destroyTime)
	{
		if (DebugNoEffect) {
			return;
		}

		OneShotEffectWrap wrap = Instantiate( effectWrap ) as OneShotEffectWrap;
		GameObject effectObj = Instantiate (effect) as GameObject;
		wrap.WrapEffect (effectObj, destroyTime);

		wrap.gameObject.transform.localPosition = new Vector3(pos.x,pos.y,pos.z);

		UnityUtil.addChildGameObject(gameObject, wrap.gameObject);
		if (anim.Length > 0) {
			wrap.GetAnimation().StartAnimation(anim);
		}
		return;
	}
	
	/// <summary>
	/// 親にエフェクトをくっつける
	/// </summary>
	public void AttachEffect(GameObject parent, GameObject effect)
	{
		if (DebugNoEffect) {
			return;
		}

		GameObject eff = Instantiate (effect) as GameObject;
		// Vector2.zero is widened to (0, 0, 0), so the effect starts at its parent's origin.
		eff.gameObject.transform.localPosition = Vector2.zero;
		UnityUtil.addChildGameObject(parent, eff);
	}

	public void StartParticleEffect(Vector3 pos, StartParticle startParticle)
	{
		if (DebugNoEffect) {
			return;
		}

		StartParticle particle = Instantiate (startParticle) as StartParticle;
		particle.gameObject.transform.localPosition = new Vector3(pos.x,pos.y,pos.z);
		UnityUtil.addChildGameObject(gameObject, particle.gameObject);
	}

	public void AttachDozer(GameObject effect)
	{
		// A second call is ignored while an effect is still attached; DettachDozer must run first.
		if (attachedDozerEffect != null) {
			return;
		}
		attachedDozerEffect = Instantiate (effect) as GameObject;
		UnityUtil.addChildGameObject(MissionGlobal.Stage.Stage3D.Dozer.gameObject, attachedDozerEffect);
	}

	public void DettachDozer()
	{
		if (attachedDozerEffect != null) {
			Destroy (attachedDozerEffect.gameObject);
		}
		// The reference is cleared even when nothing was attached, so AttachDozer can always run
		// afterwards.
		attachedDozerEffect = null;
	}

	public void SetVisibleSideSmokeEffect(bool show) {
		// Only the emit flag changes; the emitters and their GameObjects stay alive, and existing
		// particles are not removed.
		sideSmokeL.gameObject.particleEmitter.emit = show;
		sideSmokeR.gameObject.particleEmitter.emit = show;
		sideSmokeMiniL.gameObject.particleEmitter.emit = show;
		sideSmokeMiniR.gameObject.particleEmitter.emit = show;
	}

	/// <summary>
	/// With the legacy ParticleAnimator, autodestruct destroys the object once emission stops and
	/// its particles die out. Turning it off keeps the side smoke alive after
	/// SetVisibleSideSmokeEffect sets emit to false. Objects without this component are left as
	/// they are.
	/// </summary>
	private static void AutoDestractOff(GameObject e) {
		ParticleAnimator pa = e.gameObject.GetComponent<ParticleAnimator>();
		if (pa != null) {
			pa.autodestruct = false;
		}
	}
}
