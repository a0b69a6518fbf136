/*
 * Releases coins entering this trigger while both the mission and IsEnable are on, but only those
 * marked CullingableObject.
 */
using UnityEngine;

/**
 * スクレイパーで掻き出されないコインを予防
 */
public class InnerCoinChecker : MonoBehaviour {
	public bool IsEnable;
	
	// Use this for initialization
	void Awake () {
		// Awake sets this to true, replacing any inspector value.
		this.IsEnable = true;
	}
	
	private void OnTriggerEnter(Collider other) {
		if(!MissionGlobal.IsEnable) {
			return;
		}
		if(!this.IsEnable) {
			return;
		}
		if(other.gameObject.tag == "Coin") {
            AbstractDropObject drop = other.gameObject.GetComponent<AbstractDropObject>();
			if(drop.CullingableObject) {
				drop.ReleaseInstance();
			}
		}
	}
}
