/*
 * Plays one main particle plus a timed series of child particles. Start instantiates a child copy
 * of each prefab in particle and wraps each copy, and mainParticle, in a ParticleController.
 * StartEffect works only from Ready. Update then starts the main emitter and, in Work, starts one
 * child every 0.6 seconds, the first on the same frame. For example, three prefabs start at 0, 0.6
 * and 1.2 seconds. WaitFinish returns to Ready once no controller is emitting.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 引数はGameObjectだがParticleを生成するだけのクラス
/// </summary>
public class HealEffect : MonoBehaviour {

	public GameObject[] particle;
	public GameObject mainParticle;
	
	/// <summary>
	/// Index of the next child controller to start; it is reset to 0 in the Start state.
	/// </summary>
	public int num;
	
	private enum State{
		Ready,
		Start,
		Work,
		WaitFinish,
		
	};
	
	State state;
	
	ParticleController mainCtrl;
	List <ParticleController> ctrls = new List<ParticleController>();
	
	float timer;
	bool autostart = true;
	
	void Start () {
		for(int i = 0; i < particle.Length; i++)
		{
			GameObject obj = Instantiate(particle[i], this.transform.position, transform.rotation) as GameObject;
			obj.transform.parent = transform;
			ctrls.Add(new ParticleController(obj));
		}
		mainCtrl = new ParticleController(mainParticle);
		
		if(autostart)
		{
			StartEffect();
		}
	}
	
	void Update ()
	{
		switch(state)
		{
		case State.Ready:
			// Returning here skips the controller updates below, which is harmless because Ready
			// is reached only after every controller has stopped.
			return;
		case State.Start:
			num = 0;
			timer = 0;
			mainCtrl.StartEffect();
			state = State.Work;
			break;
		case State.Work:
			timer -= Time.deltaTime;
			if(timer <= 0)
			{
				ctrls[num].StartEffect();
				timer = 0.6f;
				num++;
			}
			if(num >= ctrls.Count){
				state = State.WaitFinish;
			}
			break;
		case State.WaitFinish:
			if(NowUse() == false)
			{
				state = State.Ready;
			}
			break;
		}
		
		// Controllers stop their emitters by themselves only when Update is called, so they must
		// be updated every frame while active.
		foreach(ParticleController c in ctrls)
		{
			c.Update ();
		}
		
		mainCtrl.Update();
	}
	
	public void SetAutoStart(bool auto)
	{
		autostart = auto;
	}
	
	public bool NowUse()
	{
		foreach(ParticleController c in ctrls)
		{
			if(c.NowUse() == true)
			{
				return true;
			}
		}
		
		if(mainCtrl.NowUse() == true)
		{
			return true;
		}
		
		return false;
	}
	
	public void StartEffect()
	{
		if(state != State.Ready)
		{
			return;
		}
		state = State.Start;
	}
	
	public void InstantiateParticle()
    {  
    }

    public void DestroyParticle()
    {      
    }
}
