/*
 * Pairs a timed burst emitter with a continuous one. Awake builds both controllers before Start,
 * so the automatic StartEffect in Start finds them ready. Update drives only the timed burst,
 * which stops by itself after maxEnergy. The continuous emitter runs until StopEffect.
 */
using UnityEngine;

/// <summary>
/// スキル発動時のエフェクト
/// 再生して即止めればOK
/// </summary>
public class SkillFlushEffect : MonoBehaviour {

	public GameObject effectStart;
	public GameObject effectAlways;
	
	ParticleController start;
	ParticleControllerManual always;
	
	public bool AutoStart = true;
	
	void Awake()
	{
		start = new ParticleController(effectStart);
		always = new ParticleControllerManual(effectAlways);
	}
	
	void Start () {
		if(AutoStart)
		{
			StartEffect();
		}
	}
	
	public void StartEffect()
	{
        start.StartEffect();
        always.StartEffect();
	}
	
	void Update () {
		start.Update ();
	}
	
	public void StopEffect()
	{
		always.StopEffect();
	}
}
