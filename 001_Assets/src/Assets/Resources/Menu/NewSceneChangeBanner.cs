using UnityEngine;

/// <summary>
/// All behaviour comes from BannerBase; Start and Update here are empty.
/// </summary>
public class SceneChangeBanner : BannerBase
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
