/*
 * Play calls DestroyParticle on every listed particle first, then starts every listed Animation.
 */
using UnityEngine;

public class Fusion : MonoBehaviour {
	public Animation[] animations;
	public StartParticle[] particles;

	void  Start (){
	}
	
	void  Update (){
	}

	public void Play ()
	{
		foreach (var particle in particles)
		{
			particle.DestroyParticle();
		}

		foreach (var animation in animations)
		{
			animation.Play();
		}
	}
}
