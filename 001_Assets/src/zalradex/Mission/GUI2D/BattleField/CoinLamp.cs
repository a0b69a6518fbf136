/*
 * Drives a coin lamp through the On, Off and Disable states by toggling its on and off sprites.
 * Awake starts the lamp in Off. SetEnableLamp lights it with a flash effect and an animation, but
 * a lamp in Disable ignores that call.
 */
using UnityEngine;

public class CoinLamp : MonoBehaviour
{

	public SimSprite on;
	public SimSprite off;

	public enum State
	{
		On = 0,		// 点灯
		Off,		// 点灯していない
		Disable,
	}
	State state = State.Disable;
	public AnimationObject anim;	// 点灯エフェクト

	public bool IsEnableLamp
	{
		get;
		private set;
	}
	private void Awake()
	{
		ChangeState(State.Off);
	}


	public void SetEnableLamp(bool enable)
	{
		// A call with the current value does nothing, so the flash and animation play once per
		// lighting.
		if (enable == IsEnableLamp) { return; }
		if (state == State.Disable) { return; }

		if (enable)
		{
			ChangeState(State.On);
			MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(this.gameObject.transform.position, EffectObjectType.Flush);
			anim.StartAnimation(AnimationObject.SimpleBig);
		}
		else
		{
			ChangeState(State.Off);
		}
	}
	public void SetActive(bool a)
	{
		if (a)
		{
			ChangeState(State.Off);
		}
		else
		{
			ChangeState(State.Disable);
		}
	}
	void ChangeState(State s)
	{
		switch (s)
		{
			case State.On:
				on.gameObject.SetActive(true);
				off.gameObject.SetActive(false);
				IsEnableLamp = true;
				break;
			case State.Off:
				on.gameObject.SetActive(false);
				off.gameObject.SetActive(true);
				IsEnableLamp = false;
				break;
			// Any unlisted value is treated as Disable, which hides both sprites.
			default:
			case State.Disable:
				on.gameObject.SetActive(false);
				off.gameObject.SetActive(false);
				IsEnableLamp = false;
				break;
		}
		state = s;
	}
}
