/*
 * Drives the legacy emitter on its own GameObject as a pooled effect. Awake caches the emitter and
 * animator, and Start turns autodestruct and emission off. StartEffect, accepted only in Ready,
 * activates the object; the next Update turns emission on. Emission stops after maxEnergy seconds,
 * and the object then goes back to Ready and calls ReleaseInstance. The reported effect type
 * starts as Locus and can be changed by SetEffectObjectType.
 */
using UnityEngine;

/// <summary>
/// エフェクトオブジェクトラッパー
/// </summary>
public class ParticleEffectWrap : AbstractEffectObject
{
    private enum State
    {
        Ready,
        Start,
        Work,
    }

    State state;

    float timer;

    EffectObjectType effectType = EffectObjectType.Locus;

    public override EffectObjectType GetEffectObjectType()
    {
        return effectType;
    }

    public override void StartEffect()
    {
        // Ignored while an emission is already running, so one playback cannot be restarted
        // mid-way.
        if (this.state != State.Ready)
        {
            return;
        }

        this.gameObject.SetActive(true);

        this.state = State.Start;
    }

    public override void ResetParams()
    {

    }

    public override void SetEffectObjectType(EffectObjectType type)
    {
        this.effectType = type;
    }
    
    ParticleEmitter emitter;
	ParticleAnimator animator;

    void Awake()
    {
        this.emitter = gameObject.particleEmitter;
        this.animator = gameObject.GetComponent<ParticleAnimator>();
    }
	
	void Start ()
	{
        this.animator.autodestruct = false;
        this.emitter.emit = false;
    }

    void Update()
    {
        switch (state)
        {
			case State.Ready:
				break;
			case State.Start:

				this.timer = 0;
				
				state = State.Work;
				this.emitter.emit = true;
				
				break;
				
			case State.Work:
				
				timer += Time.deltaTime;
				
				// Timing counts from the frame emission was switched on, not from the StartEffect
				// call.
				if (timer >= this.emitter.maxEnergy)
				{
					this.emitter.emit = false;
				
					state = State.Ready;
				
					this.ReleaseInstance();
				}
				break;
			default:
				break;
		}
        
    }
}
