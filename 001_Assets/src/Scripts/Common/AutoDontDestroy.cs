using UnityEngine;

public class AutoDontDestroy : MonoBehaviour {

	// Use this for initialization
	private void Awake () {
        // Given a component, Unity keeps its whole GameObject alive across scene loads.
        DontDestroyOnLoad(this);
	}
}
