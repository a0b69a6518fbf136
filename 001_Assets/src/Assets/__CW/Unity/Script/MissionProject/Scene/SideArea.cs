/*
 * Accepts every drop object type and hands each one to the controller's OnSideArea.
 */
using UnityEngine;

public class SideArea : DropArea
{

	protected override bool IsTargetType(DropObjectType drop)
	{
		return true;
	}

	protected override void DispatchEvent(AbstractDropObject drop)
	{
		MissionGlobal.Controller.OnSideArea(drop);
	}
}
