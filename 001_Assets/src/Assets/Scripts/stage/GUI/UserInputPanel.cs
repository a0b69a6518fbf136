/*
 * Forwards presses on the coin tap area, with their start position, to the mission controller
 * while the mission is enabled.
 */
using UnityEngine;


public class UserInputPanel : MonoBehaviour 
{
	public UIButton3D coinTapArea;

	void Start()
	{
		coinTapArea.AddInputDelegate (DispatchCoinTapArea);
	}

	public void DispatchCoinTapArea(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && MissionGlobal.IsEnable)
		{
			MissionGlobal.Controller.OnTapCoinArea(ptr.origPos);
		}
	}
}
