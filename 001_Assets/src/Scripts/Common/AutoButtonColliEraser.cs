using UnityEngine;

public class AutoButtonColliEraser : MonoBehaviour
{
    bool colliderDisabled = false;   // 停止フラグ

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // 一度だけ呼ばれる
        if (colliderDisabled == false)
        {
            // Runs once, on the first Update rather than in Start. Buttons added as children after
            // that pass keep their colliders.
            UIButton[] buttons = gameObject.GetComponentsInChildren<UIButton>();
            foreach (UIButton button in buttons)
            {
                if (button.collider != null)
                {
                    button.collider.enabled = false;
                }
            }
            colliderDisabled = true;
        }
    }
}
