/*
 * Starts every emitter referenced in particle together and releases itself when all have stopped.
 * Start builds one ParticleController per entry, on the referenced objects themselves rather than
 * on copies. It enters Start if autostart is still true. Update starts all controllers at once. In
 * Work it updates them each frame until none reports NowUse, so playback lasts as long as the
 * longest maxEnergy. It then returns to Ready and calls ReleaseInstance. StartEffect reactivates
 * the object and repeats the cycle.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 子に複数あるParticleEmitterを制御するクラス
/// </summary>
public class ParticleParent : AbstractEffectObject
{
	public GameObject[] particle;

	private enum State{
		Ready,
		Start,
		Work,
	};
	
	State state;
	
	List<ParticleController> ctrls = new List<ParticleController>();
	
	EffectObjectType effectType = EffectObjectType.Locus;

	bool autostart = true;
	
	public void SetAutoStart(bool auto)
	{
		autostart = auto;
	}

	void Start () {
		for(int i = 0; i < particle.Length; i++)
		{
			ctrls.Add(new ParticleController(particle[i]));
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
				// Every controller is updated before the result is checked, so each one's timer
				// keeps advancing even after another has been found still running.
				bool used = false;
				for(int i = 0; i < ctrls.Count; i++)
				{
					ctrls[i].Update ();
					
					if(ctrls[i].NowUse())
					{
						used = true;
					}
				}
				
				
				
				if(!used)
				{
					state = State.Ready;
                    this.ReleaseInstance();
				}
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

    public override void ResetParams()
    {

    }

    public override void SetEffectObjectType(EffectObjectType type)
    {
        this.effectType = type; 
    }
}
