/*
 * Shows a one-time tutorial panel after level loading ends. It types out a message and dismisses
 * the panel on a button press. When the dismiss transition finishes, the object destroys itself.
 * isBusy stays true until the typing has started, so early presses are ignored.
 */
using UnityEngine;
using System.Collections;

public class TutorialInMenu : MonoBehaviour
{
    public UIPanel panel;
    public SpriteText message;

    private bool isBusy;

    private IEnumerator Start()
    {
        isBusy = true;


        // Hooks OnClose to the end of the dismiss transition; if the panel has no such transition,
        // dismissing never destroys this object.
        EZTransition transition = panel.GetTransition( "Dismiss Forward" );
        
		if (transition != null)
            transition.AddTransitionEndDelegate( OnClose );

        do
        {
            yield return null;
        }
        while (Application.isLoadingLevel);

        // AssetCacheManagerが無いし、2枚目だから、ロード待ちなしで即座にだそうと試みる。(´；ω；｀)ウッ
        panel.BringIn();

        // Waits for the bring-in transition to finish before starting the message.
        do
        {
            yield return null;
        }
        while (panel.IsTransitioning);

        yield return new WaitForSeconds(0.3f);

        message.StartDialogue(StaticMessage.GetMessage("$_TUTORIAL_DESC_ATTR3"), 0.022222223f);

        isBusy = false;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Ignores presses while starting up, while the panel is moving, or while the message is still
    /// typing.
    /// </summary>
    private void OnButton()
    {
        if (isBusy)
        {
            return;
        }

        if (panel.IsTransitioning)
        {
            return;
        }

        if (message.IsDialogueUpdating)
        {
            return;
        }

        // Starts the dismiss transition, whose end delegate destroys this object.
        panel.Dismiss();
    }

    private void OnClose(EZTransition transition)
    {
        Destroy(gameObject);
    }
}
