/*
 * Wraps a legacy ParticleEmitter. Both classes turn autodestruct and emission off when they are
 * built. ParticleController emits for the emitter's maxEnergy seconds and must be given Update
 * each frame to stop. ParticleControllerManual only switches emission on and off when asked.
 */
using UnityEngine;

/// <summary>
/// ParticleEmitterの放出を開始し、maxEnergy経過後に止めるクラス
/// </summary>
public class ParticleController{
	
	ParticleEmitter emitter;
	ParticleAnimator animator;
	
	float timer;
	
	bool start;
	
	public ParticleController(GameObject e)
	{
		emitter = e.gameObject.particleEmitter;
		animator = e.gameObject.GetComponent<ParticleAnimator>();
		animator.autodestruct = false;

		emitter.emit = false;
		start = false;
	}
	
	public void StartEffect()
	{
		// Calling StartEffect again while running is ignored and does not restart the timer.
		if(start == true)
		{
			return;
		}
		
		start =true;
		
		emitter.emit = true;
		
		timer = 0;
	}
	
	public void Update()
	{
		if(start == false)
		{
			
			return;
		}
		
		timer += Time.deltaTime;
		// For example, with maxEnergy 1.5, emission stops and NowUse turns false on the first
		// Update after 1.5 seconds of added deltaTime.
		if(timer >= emitter.maxEnergy)
		{
			emitter.emit = false;
			start = false;
		}
	}
	
	public bool NowUse(){
		return start;
	}
}

/// <summary>
/// ParticleEmitterの放出を手動で開始・停止するクラス
/// </summary>
public class ParticleControllerManual{
	
	ParticleEmitter emitter;
	ParticleAnimator animator;
	
	public ParticleControllerManual(GameObject e)
	{
		emitter = e.gameObject.particleEmitter;
		animator = e.gameObject.GetComponent<ParticleAnimator>();
		animator.autodestruct = false;

		emitter.emit = false;
	}
	
	public void StartEffect()
	{
		emitter.emit = true;
	}
	
	public void StopEffect()
	{
		emitter.emit = false;
	}
	
	
	public bool NowUse(){
		// Reports the emitter's own emit flag, so it turns false only after StopEffect.
		return emitter.emit;
	}
}
