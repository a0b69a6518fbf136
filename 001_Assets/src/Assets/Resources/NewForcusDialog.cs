/*
 * Disables every BoxCollider on this object and its active children. It retries each frame until
 * it finds at least one, then stops, so colliders added later stay enabled.
 */
using UnityEngine;

public class ForcusDialog : MonoBehaviour
{
    private bool colli_disabled;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (colli_disabled)
        {
            return;
        }

        BoxCollider[] colliders = gameObject.GetComponentsInChildren<BoxCollider>();
        if (colliders.Length > 0)
        {
            foreach (BoxCollider c in colliders)
            {
                c.enabled = false;
            }

            colli_disabled = true;
        }
    }
}
