/*
 * Destroys its own GameObject on the first frame its AudioSource is found not playing; with no
 * AudioSource it is destroyed on the first Update.
 */
using UnityEngine;

public class AudioAutoDestroy : MonoBehaviour
{
    private AudioSource audioSource;

    private void Start()
    {
        audioSource = this.GetComponent<AudioSource>();
        if(audioSource == null)
        {
            Debug.Log("null!");
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if(audioSource != null)
        {
            if (!audioSource.isPlaying)
            {
                GameObject.Destroy(this.gameObject);
            }
        }
        else
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
