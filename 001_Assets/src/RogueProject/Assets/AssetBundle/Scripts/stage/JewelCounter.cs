/*
 * One jewel slot. ActiveRed or ActiveBlue shows that color and marks the slot used, without hiding
 * the other color. Reset, which Start also runs, clears both colors and the used flag.
 */
using UnityEngine;

public class JewelCounter : MonoBehaviour
{
	public SimSprite red;
	public SimSprite blue;
	public AnimationObject anim;

	private bool isUse;



	public void Reset()
	{
		red.gameObject.SetActive(false);
		blue.gameObject.SetActive(false);

		isUse = false;
	}


	public void ActiveBlue()
	{
		blue.gameObject.SetActive(true);
		isUse = true;
		anim.StartAnimation(AnimationObject.SimpleBig);
	}



	public void ActiveRed()
	{
		red.gameObject.SetActive(true);
		isUse = true;
		anim.StartAnimation(AnimationObject.SimpleBig);
	}



	public bool IsUseCounter()
	{
		return isUse;
	}



	private void Start()
	{
		Reset();
	}
}
