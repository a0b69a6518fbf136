/*
 * Marks a locked-on enemy by moving to its position and playing a wave animation. Hide moves it
 * back to the spot recorded in Awake rather than deactivating it. ChangeRed swaps which of two
 * particle effects runs, and Awake turns off auto start for the second one.
 */
using UnityEngine;

public class LockOnCursor : MonoBehaviour
{
	public AnimationObject anim;
	public ParticleParentManual particles;
	public ParticleParentManual particles2;

	private bool visible;
	private Vector3 startPos;



	public void ShowOnEnemy(Vector3 pos)
	{
		transform.position = pos;

		anim.StartAnimation(AnimationObject.DigitWave);

		visible = true;
	}



	public void Hide()
	{
		visible = false;
		transform.position = startPos;
	}



	public bool IsVisible()
	{
		return visible;
	}



	public void ChangeRed(bool red)
	{
		if(red)
		{
			particles.StopEffect();
			particles2.StartEffect();
		}
		else
		{
			particles2.StopEffect();
			particles.StartEffect();
		}
	}



	private void Awake()
	{
		startPos = transform.position;
		particles2.SetAutoStart(false);
	}



	private void Start()
	{
		Hide();
	}
}
