using UnityEngine;

public class TextLoader : MonoBehaviour
{

    public string loadFile;

    [HideInInspector]
    public TextAsset textAsset;

    // Use this for initialization
    void Start()
    {
        // Copies the Resources asset named by loadFile. InnerText works only after Start.
        textAsset = (TextAsset)Instantiate(Resources.Load(loadFile));
    }

    // Update is called once per frame
    void Update()
    {

    }

    public string InnerText
    {
        get { return textAsset.text; }
    }

}
