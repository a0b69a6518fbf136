/*
 * Plays a pickup effect for each queued jewel in turn, then records the jewel in the counter
 * panel. Update runs a state machine. Wait moves on once the queue has entries. AnimationStart
 * dequeues one, shows its icon and logo, and starts two one-shot animations. AnimationWait waits
 * for the icon animation to end, or for a 5 second fallback, then adds the count and hides.
 * Destroy pauses 0.5 seconds before returning to Wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class JewelGetController : MonoBehaviour
{
	private enum State
	{
		Wait,
		AnimationStart,
		AnimationWait,
		Destroy
	}


	public const float TIME_DESTROY = 0.5f;

	public JewelCounterPanel counterPanel;
	public AnimationObject animIcon;
	public AnimationObject animLogo;

	public SimSprite blueIcon;
	public SimSprite redIcon;
	public SimSprite logo;

	private State state;
	private State before;

	private DropObjectType currentType;
	private GameObject currentLogo;
	private float timer;

	private Queue<DropObjectType> queue = new Queue<DropObjectType>();



	public void AddCountUpProc(DropObjectType jewelType)
	{
		lock(queue)
		{
			queue.Enqueue(jewelType);
		}
	}


	/// <summary>
	/// True only when idle with nothing queued. A jewel still animating, or in the 0.5 s gap after
	/// one, counts as busy.
	/// </summary>
	public bool IsEmptyAnimation()
	{
		if (state == State.Wait && queue.Count == 0)
		{
			return true;
		}
		return false;
	}





	private void Start()
	{
		Hide();
	}



	private void Update()
	{
		switch(state)
		{
		case State.Wait:
			if (queue.Count > 0)
			{
				state = State.AnimationStart;
			}
			break;

		case State.AnimationStart:
			if(queue.Count == 0)
			{
				state = State.Wait;
				break;
			}

			lock(queue)
			{
				currentType = queue.Dequeue();
			}
			Show(currentType);

			animIcon.StartAnimation("jewel_get", false);
			animLogo.StartAnimation("get_logo", false);

			state = State.AnimationWait;
			timer = 5.0f;
			break;

		case State.AnimationWait:
			timer -= Time.deltaTime;

			if(animIcon.IsEndOneShotAnimation() || timer < 0.0f)
			{
				counterPanel.AddCount(currentType);

				timer = JewelGetController.TIME_DESTROY;
				state = State.Destroy;
				Hide();
			}
			break;

		case State.Destroy:
			timer -= Time.deltaTime;

			if(timer < 0.0f)
			{
				state = State.Wait;
			}

			break;
		}
	}




	/// <summary>
	/// Any type other than SphereBlue shows the red icon.
	/// </summary>
	private void Show(DropObjectType type)
	{
		if(type == DropObjectType.SphereBlue)
		{
			blueIcon.gameObject.SetActive(true);
			redIcon.gameObject.SetActive(false);
		}
		else
		{
			blueIcon.gameObject.SetActive(false);
			redIcon.gameObject.SetActive(true);
		}
		logo.gameObject.SetActive(true);
	}



	private void Hide()
	{
		blueIcon.gameObject.SetActive(false);
		redIcon.gameObject.SetActive(false);
		logo.gameObject.SetActive(false);
	}

}
