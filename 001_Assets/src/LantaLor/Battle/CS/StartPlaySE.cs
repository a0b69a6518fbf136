/*
 * Plays every sound effect ID in SEList through SeHandler, in array order.
 */
using UnityEngine;

public class StartPlaySE : MonoBehaviour {

    public int[] SEList;

    public void PlaySE()
    {
        foreach (int element in SEList)
        {
            SeHandler.Instance.Play(element);
        }
    }
}
