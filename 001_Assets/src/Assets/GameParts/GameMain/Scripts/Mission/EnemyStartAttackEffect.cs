/*
 * Plays an enemy attack-start effect and then returns itself to its pool. Awake wraps the effect
 * object in a ParticleController, which turns emission off. Update runs a small state machine: in
 * Start it plays ef_attack_02 and starts the particles, and in Work it drives the particles until
 * they stop, then goes back to Ready and calls ReleaseInstance. StartEffect reactivates the child
 * objects and re-enters Start, which lets a pooled instance be reused.
 */
using UnityEngine;

/// <summary>
/// 敵の攻撃開始エフェクトのクラス
/// </summary>
public class EnemyStartAttackEffect : AbstractEffectObject
{
	public AnimationObject anim;
	public GameObject effect;
	public SimpleSprite texture;

	public ParticleController particle;

	public enum State{
		Ready,
		Start,
		Work,
	};
	
	public State state;
	
	/// <summary>
	/// Must be set false through SetAutoStart before Unity calls Start, or the effect plays as soon
	/// as it is created.
	/// </summary>
	bool autostart = true;
	
	void Awake()
	{
		particle = new ParticleController(effect);
	}
	
	void Start()
	{
		if(autostart)
		{
			state = State.Start;
		}
	}
	
	void Update ()
	{
		switch(state)
		{
		case State.Ready:
			break;
		case State.Start:
			anim.StartAnimation(AnimationObject.ef_attack_02);
			particle.StartEffect();
			state = State.Work;
			break;
		case State.Work:
			particle.Update();
			// Release happens on the first frame the particle timer has passed the emitter's
			// maxEnergy.
			if(particle.NowUse() == false)
			{
				state = State.Ready;
		        ReleaseInstance();
			}
			break;
		}
	}
	
	public void SetAutoStart(bool auto)
	{
		autostart = auto;
	}

    public override EffectObjectType GetEffectObjectType()
    {
        return EffectObjectType.EnemyStartAttack;
    }

    public override void SetEffectObjectType(EffectObjectType type) { }
    
    public override void StartEffect()
    {
        this.gameObject.SetActive(true);
        this.anim.gameObject.SetActive(true);
        this.effect.gameObject.SetActive(true);
        this.texture.gameObject.SetActive(true);
        state = State.Start;
    }
    
    public override void ResetParams() 
    {

    }

}
