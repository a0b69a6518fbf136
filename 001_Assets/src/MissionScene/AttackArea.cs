/*
 * Accepts every drop object entering this trigger and reports it, with the assigned
 * MonsterPanel2D, to the mission controller's attack handler.
 */
using UnityEngine;

public class AttackArea : DropArea {
	
	private MonsterPanel2D panel;
	
	public void SetMonsterPanel(MonsterPanel2D panel) {
		this.panel = panel;
	}
	
	public MonsterPanel2D GetMonsterPanel() {
		return this.panel;
	}
	
	override protected bool IsTargetType( DropObjectType drop )
	{
		return true;
	}

	override protected void DispatchEvent( AbstractDropObject drop )
	{
		// The base class has already claimed the drop object for this area before calling here, so
		// a drop arriving while no panel is set is claimed but never reported.
		if(this.panel == null) {
			return;
		}
		MissionGlobal.Controller.OnAttackArea(this.panel, drop);
	}

}
