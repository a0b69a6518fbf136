using UnityEngine;

public class ButtonArraw : MonoBehaviour {

    // Use this for initialization
    void Start () {
        UIButton button = GetComponent<UIButton>();
        if (button != null)
        {
            // Turns off the collider at start so this button never takes touches.
            button.collider.enabled = false;
        }
    }

    // Update is called once per frame
    void Update () {
    }
}
