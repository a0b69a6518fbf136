using UnityEngine;

public class TestContentReq : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("TestContentReq Start");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
