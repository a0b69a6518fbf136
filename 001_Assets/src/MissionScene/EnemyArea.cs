/*
 * Sends every drop object to the controller's enemy-area handler except red and blue spheres,
 * chance boxes and skill boxes.
 */
using UnityEngine;

public class EnemyArea : DropArea {
	
	override protected bool IsTargetType( DropObjectType drop )
	{
		switch(drop) {
			case DropObjectType.SphereRed:
			case DropObjectType.SphereBlue:
			case DropObjectType.ChanceBox:
			case DropObjectType.SkillBox:
				return false;
		}
		return true;
	}
	
	override protected void DispatchEvent(AbstractDropObject drop)
	{
		MissionGlobal.Controller.OnEnemyArea(drop);
	}
}
