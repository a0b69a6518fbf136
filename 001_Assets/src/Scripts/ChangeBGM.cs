/*
 * Switches background music to bgmId once, when this component starts.
 */
using UnityEngine;

public class ChangeBGM : MonoBehaviour
{

    public int bgmId;

    private void Start()
    {
        BGMHandler.Instance.ChangeBGM(bgmId);
    }
}
