/*
 * Base class for a battle panel that turns raw pointer events into tap, long-press and release
 * callbacks, and can pause or stop its two icon animations. DispatchInputDelegate sends a press to
 * _press, which arms a timer. FixedUpdate advances that timer while MissionGlobal.IsEnable holds
 * and fires OnPress once it passes 0.2 seconds. Any later release event calls OnRelease after a
 * long press, or OnTap otherwise.
 */
using UnityEngine;

public abstract class AbstractMonsterPanel2D : MonoBehaviour
{
    /// <summary>
    /// Full-opacity and 40 percent alpha tints; EnemyPanel2D switches between them as bullets are
    /// stacked or cleared.
    /// </summary>
    public static Color colorWhite = new Color(1,1,1,1);
    public static Color colorAlpha = new Color(1, 1, 1, 0.4f);


    public int ConfusionRatio = 0;		// 混乱率

	private bool checkPress = false;
	private bool isPress = false;
	private float timePress = 0;

	
	public abstract AnimationObject GetAnimationIconMove();
	public abstract AnimationObject GetAnimationIconState();
	public abstract Vector3 GetCenterPosition();
	public abstract bool IsOutGame();


	public void StopAnimation()
	{
		if (GetAnimationIconMove() != null)
		{
			GetAnimationIconMove().StopAnimation();
		}
		if (GetAnimationIconState() != null)
		{
			GetAnimationIconState().StopAnimation();
		}
	}
	public void PauseAnimation(bool pause)
	{
		if (GetAnimationIconMove() != null)
		{
            GetAnimationIconMove().SetPause(pause);
		}
		if (GetAnimationIconState() != null)
		{
            GetAnimationIconState().SetPause(pause);
		}
	}

	/// <summary>
	/// RELEASE, RELEASE_OFF and TAP all end the gesture the same way, and any other event type is
	/// ignored.
	/// </summary>
	public void DispatchInputDelegate(ref POINTER_INFO ptr)
	{
		switch (ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.PRESS:
				_press();
				break;
			case POINTER_INFO.INPUT_EVENT.RELEASE:
				_release();
				break;
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
				_release();
				break;
			case POINTER_INFO.INPUT_EVENT.TAP:
				_release();
				break;
		}
	}
	private void _press()
	{
		checkPress = true;
		isPress = false;
		timePress = 0f;
	}
	private void _release()
	{
		checkPress = false;
		if (isPress)
		{
			this.OnRelease();
		}
		else
		{
			this.OnTap();
		}
		isPress = false;
	}
	private void FixedUpdate()
	{
        if (!MissionGlobal.IsEnable) { return; }

		if (checkPress)
		{
			// Example: holding for 0.3 s fires OnPress on the first step past 0.2 s and clears
			// checkPress, so the later release calls OnRelease; a 0.1 s hold ends as OnTap.
			timePress += Time.deltaTime;
			if (timePress > 0.2f)
			{
				checkPress = false;
				OnPress();
				isPress = true;
			}
		}
	}
    protected abstract void OnTap();
	protected abstract void OnPress();
	protected abstract void OnRelease();

}
