/*
 * Shows or hides a barrier by starting or stopping its particle effect, which stays off until
 * SetVisible(true) is called.
 */
using UnityEngine;

public class Barrier : MonoBehaviour
{
	public ParticleParentManual particles;
	
	public void SetVisible(bool visible)
	{
		if(visible)
		{
			particles.StartEffect();
		}
		else
		{
			particles.StopEffect();
		}
		
	}
	
	void Awake()
	{
		particles.SetAutoStart(false);
	}
	
	void Start ()
	{
		SetVisible(false);
	}
}
