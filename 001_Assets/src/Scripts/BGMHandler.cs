/*
 * Gives static access to the scene's UnityBgmHandler, searching for it on first use and caching
 * the result.
 */
using UnityEngine;

public class BGMHandler : MonoBehaviour
{
    static private UnityBgmHandler instance = null;
    static public UnityBgmHandler Instance
    {
        get
        {
            if(instance == null)
            {
                instance = UnityBgmHandler.FindObjectOfType(typeof(UnityBgmHandler)) as UnityBgmHandler;
            }
            return instance;
        }
    }
}
