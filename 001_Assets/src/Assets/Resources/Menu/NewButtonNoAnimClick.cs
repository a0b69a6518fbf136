/*
 * Button that sends methodToInvoke to the target on tap, with no animation, and then stays busy
 * for one second. Taps are ignored while it is busy or while the server connection is retrying or
 * busy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class ButtonNoAnimClick : MonoBehaviour
{

    public string methodToInvoke = string.Empty;
    public GameObject scriptWithMethodToInvoke;

    private bool isBusy;

    private void Start()
    {
        // ボタンにイベントリスナ登録
        var button = gameObject.GetComponent<UIButton>();
        if (button != null)
        {
            // Only a UIButton on the same object is hooked, not a UIButton3D.
            button.AddInputDelegate(InputCallback);
        }
    }

    protected virtual bool IsInvoke()
    {
        if (isBusy)
        {
            return false;
        }
        if (ServerConnection.IsRetrying)
        {
            return false;
        }
        if (ServerConnection.IsBusy)
        {
            return false;
        }
        return true;
    }

    private IEnumerator InvokeAndWait()
    {
        isBusy = true;
        // With no target or an empty method name, nothing is sent or played, but the one-second
        // busy window still applies.
        if (scriptWithMethodToInvoke != null && !methodToInvoke.Equals(string.Empty))
        {
            SeHandler.Instance.Play(SeID.Decide);
            scriptWithMethodToInvoke.SendMessage(methodToInvoke);
        }

        yield return new WaitForSeconds(1);
        isBusy = false;
    }

    void InputCallback(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (IsInvoke())
            {
                StartCoroutine(InvokeAndWait());
            }
        }
    }
}
