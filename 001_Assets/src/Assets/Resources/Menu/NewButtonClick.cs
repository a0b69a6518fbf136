/*
 * Generic animated button. A tap plays the click animation and sound and can block input, then a
 * coroutine waits for the animation to end before sending methodToInvoke to the target object.
 * isBusy covers the whole sequence plus animWaitSecond, so repeated taps in that window are
 * ignored.
 */
using UnityEngine;
using System.Collections;

public class ButtonClick : MonoBehaviour
{

	public string playAnim = "ButtonClick";
	public string methodToInvoke = string.Empty;
	public GameObject scriptWithMethodToInvoke;
	public float inputBlockSecond = 0.5f;
	public float animWaitSecond = 1f;

	private bool isBusy = false;

	// Use this for initialization
	private void Start()
	{
		// ボタンにイベントリスナ登録
		UIButton button = gameObject.GetComponent<UIButton>();
		if (button != null) {
			button.AddInputDelegate(new EZInputDelegate(InputCallback));
		}
		UIButton3D button3d = gameObject.GetComponent<UIButton3D>();
		if (button3d != null) {
			button3d.AddInputDelegate(new EZInputDelegate(InputCallback));
		}
	}

	// Update is called once per frame
	private void Update()
	{

	}

	private void InputCallback(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			OnButtonTapped();
		}
	}


	private IEnumerator PlayAnimAndInvoke(Animation anim, GameObject obj, string method) {
		// This runs synchronously inside StartCoroutine, so the busy flag is set before
		// OnButtonTapped returns.
		isBusy = true;
		// アニメ再生中は待機
		do {
			yield return null;
		} while (anim.isPlaying);

		// 処理呼び出し
		obj.SendMessage(method);

		if (animWaitSecond > 0f) {
			yield return new WaitForSeconds(animWaitSecond);
		}

		isBusy = false;
	}

    //
    // Event Action
    //

    public void OnButtonTapped(){
        if (!this.isBusy && IsInvoke()){
            var thisAnim = gameObject.GetComponent<Animation>();
            // Without an Animation component the tap is ignored and nothing is sent.
            if (thisAnim != null){

                thisAnim.Play(this.playAnim);
                SeHandler.Instance.Play(SeID.Decide);

                // Zero or a negative value skips the input lock.
                if (this.inputBlockSecond > 0) {
                    InputBlocker.Instance.TimerLock(this.inputBlockSecond);
                }
                StartCoroutine(PlayAnimAndInvoke(thisAnim, scriptWithMethodToInvoke, this.methodToInvoke));
            }
        }
    }

	private void OnDisable() {
		StopCoroutine ("PlayAnimAndInvoke");
		// Clears the flag so a button disabled mid-sequence can be tapped again once it is
		// re-enabled.
		isBusy = false;
	}

    protected virtual bool IsInvoke()
    {
        // A missing target or method name, an inactive object, a server retry or a menu transition
        // each block the tap; subclasses may add conditions.
        if (this.scriptWithMethodToInvoke == null || string.IsNullOrEmpty(this.methodToInvoke))
        {
            return false;
        }

        if (!gameObject.activeSelf || ServerConnection.IsRetrying || InputBlocker.Instance.isMenuTransitioning)
        {
            return false;
        }

        return true;
    }
}
