/*
 * Base trigger area for drop objects. On entry it finds the AbstractDropObject either on the
 * collider itself or through a DropObjectTrigger's parent, claims it for this area and lets the
 * subclass filter and handle it.
 */
using UnityEngine;

public abstract class DropArea : MonoBehaviour {
	
	public enum Position {
		Front,
		Side,
		EnemyArea,
	}
	
	private void OnTriggerEnter(Collider other)  {
		if(!MissionGlobal.IsEnable) {
			return;
		}
		AbstractDropObject drop = null;
		if(other.gameObject.tag == "DropObject") {
			drop = other.gameObject.GetComponent<AbstractDropObject>();
		}
		if(other.gameObject.tag == "DropObjectTrigger") {
			DropObjectTrigger trigger = other.gameObject.GetComponent<DropObjectTrigger>();
			drop = trigger.GetParent();
		}
		// Setting DropArea before dispatch claims the object. Any other area it touches afterwards
		// skips it, so only the first accepting area reports it while the field stays set.
		if(drop != null && drop.DropArea == null && IsTargetType(drop.GetDropObjectType())) {
			drop.DropArea = this;
			this.DispatchEvent(drop);
		}
	}
	
	abstract protected bool IsTargetType(DropObjectType dropObject);
	
	abstract protected void DispatchEvent(AbstractDropObject drop);
}
