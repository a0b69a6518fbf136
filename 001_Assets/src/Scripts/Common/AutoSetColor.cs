using UnityEngine;

public class AutoSetColor : MonoBehaviour
{
    public SimSprite image;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
    void Update()
    {
        if (image != null)
        {
            // Writes the sprite's own colour back to it every frame. It is skipped while image is
            // unset.
            image.SetColor(image.Color);
        }
    }
}
