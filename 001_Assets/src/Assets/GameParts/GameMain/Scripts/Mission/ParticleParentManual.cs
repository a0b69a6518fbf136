/*
 * Like ParticleParent, but its emitters keep running until told to stop. Start builds a
 * ParticleControllerManual for each entry in particle and enters Start if autostart is still true.
 * Update turns all emitters on and then waits in Work. StopEffect moves any non-Ready state to
 * Release, and the next Update there turns every emitter off, returns to Ready and calls
 * ReleaseInstance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 子に複数あるParticleEmitterを制御するクラス
/// </summary>
public class ParticleParentManual : AbstractEffectObject
{
	public GameObject[] particle;

	public enum State{
		Ready,
		Start,
		Work,
		Release,
	};
	
	/// <summary>
	/// Public, so outside code can read or set the state directly.
	/// </summary>
	public State state;
	
	List<ParticleControllerManual> ctrls = new List<ParticleControllerManual>();
	
	EffectObjectType effectType = EffectObjectType.Locus;

	bool autostart = true;
	
	public void SetAutoStart(bool auto)
	{
		autostart = auto;
	}

	void Start () {
		for(int i = 0; i < particle.Length; i++)
		{
			ctrls.Add(new ParticleControllerManual(particle[i]));
		}

		if(autostart)
		{
			state = State.Start;
		}
	}
	
	void Update ()
	{
		switch(state){
			case State.Ready:
				break;
			case State.Start:		
				for(int i = 0; i < ctrls.Count; i++)
				{
					ctrls[i].StartEffect();
				}
				state = State.Work;
				break;
			case State.Work:
				// Work never ends by itself; only StopEffect leads out of it.
				break;
			case State.Release:
				for(int i = 0; i < ctrls.Count; i++)
				{
					ctrls[i].StopEffect();
				}
                this.state = State.Ready;
                this.ReleaseInstance();
				break;
		}
	}

    public override EffectObjectType GetEffectObjectType()
    {
        return effectType;
    }

    public override void StartEffect()
    {
        this.gameObject.SetActive(true);

        this.state = State.Start;
    }

    public void StopEffect()
    {
        // If called before the Start state has run, the emitters are never switched on, and the
        // next Update releases the object right away.
        if (state != State.Ready)
        {
            state = State.Release;
        }
    }

    public override void ResetParams()
    {

    }

    public override void SetEffectObjectType(EffectObjectType type)
    {
        effectType = type;
    }
}
