/*
 * Base for modal dialogs that open and close themselves. Start parks the panel at the standby
 * position and lets the subclass set up in OnStart. One frame later it moves the panel into place,
 * darkens the fader and brings the panel in. Close restores the fader and dismisses the panel, and
 * the end of the dismiss destroys the whole object.
 */
using UnityEngine;
using System.Collections;

public class BetterDialog : MonoBehaviour
{
    public GameObject fader;
    public UIPanel panel;


    private void Start()
    {
        gameObject.transform.localPosition = MenuVector.standbyPos;

        panel.GetTransition("Bring In Forward").AddTransitionEndDelegate(new EZTransition.OnTransitionEndDelegate(OnAfterBringIn));

        OnStart();

        StartCoroutine(DoOpen());
    }

    protected void Close()
    {
        fader.SendMessage("FadeIn");

        // ダイアログ消滅
        panel.GetTransition("Dismiss Forward").AddTransitionEndDelegate(new EZTransition.OnTransitionEndDelegate(OnAfterDismiss));
        panel.Dismiss();
    }

    protected virtual void OnStart()
    {
    }

    private IEnumerator DoOpen()
    {
        // Inspectorで配置しているパネルだと、1frame表示の恐れがあるので、生まれてすぐの場合に限り1frameだけ待つ
        yield return null;
        gameObject.transform.localPosition = MenuVector.modalDialogPos;

        // ダイアログ出現
        fader.SendMessage("FadeOut");
        panel.BringIn();
        // Runs after BringIn has been started, not before it.
        OnBeforeBringIn();
        yield break;
    }

    protected virtual void OnBeforeBringIn()
    {
    }

    protected virtual void OnAfterBringIn(EZTransition transition)
    { 

    }

    private void OnAfterDismiss(EZTransition transition)
    {
        Destroy(gameObject);
    }
}
