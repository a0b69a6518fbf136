/*
 * EZ GUI button that sets UIManager's ray-active mode before running the normal UIButton input
 * handling. A repeating button keeps the ray constant while the control is ACTIVE and inactive
 * otherwise. A non-repeating button sets it to momentary when the event matches whenToInvoke. The
 * Create helpers make a new GameObject at a position and attach this component.
 */
using UnityEngine;

[AddComponentMenu("EZ GUI/Controls/Action Button")]
public class UIActionBtn : UIButton
{
	public override void OnInput(ref POINTER_INFO ptr)
	{
		// A deleted button drops the input entirely, without calling the base handler.
		if (deleted)
			return;
		// A disabled or hidden button still reaches base handling but never changes the ray state.
		if (!m_controlIsEnabled || IsHidden())
		{
			base.OnInput(ref ptr);
			return;
		}

		if (repeat == true)
		{
			if (controlState == CONTROL_STATE.ACTIVE)
				UIManager.instance.RayActive = UIManager.RAY_ACTIVE_STATE.Constant;
			else
				UIManager.instance.RayActive = UIManager.RAY_ACTIVE_STATE.Inactive;
		}
		else if (ptr.evt == whenToInvoke)
		{
			UIManager.instance.RayActive = UIManager.RAY_ACTIVE_STATE.Momentary;
		}

		base.OnInput(ref ptr);
	}

	public static UIActionBtn Create(string name, Vector3 pos)
	{
		GameObject obj = new GameObject(name);
		obj.transform.position = pos;

		// AddComponent with a Type returns Component, hence the cast.
		return (UIActionBtn)obj.AddComponent(typeof(UIActionBtn));
	}

	public static UIActionBtn Create(string name, Vector3 pos, Quaternion rotation)
	{
		GameObject obj = new GameObject(name);
		obj.transform.position = pos;
		obj.transform.rotation = rotation;

		return (UIActionBtn)obj.AddComponent(typeof(UIActionBtn));
	}
}
