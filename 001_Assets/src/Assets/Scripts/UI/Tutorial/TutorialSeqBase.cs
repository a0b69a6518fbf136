/*
 * Base coroutine helpers for tutorial steps. Each helper pauses the shared SequentialControl,
 * passes its Resume to a scene close, a screen tap or a server response, and waits until that call
 * arrives. Derived sequences chain these helpers inside their own coroutines. IncrementAndClose
 * reports progress first, then fires the OnClose listeners once and destroys the sequence object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles sequence of Callback for the Tutorial. 
/// </summary>
public class TutorialSeqBase : TutorialMenuBase
{
    public SequentialControl mySequentialControl { get; private set; }

    public event Action OnClose;
    public event Action<int> OnPause;

    public void Awake()
    {
        // Created in Awake so it already exists when a derived sequence's Start coroutine begins
        // calling the helpers.
        mySequentialControl = new SequentialControl();
    }

    protected void CreateTapMarker()
    {
        GameObject marker = Tutorial.Maker;
        
        if (marker != null)
        {
            GameObject marker2 = Instantiate(marker) as GameObject;
            marker2.transform.localPosition = new Vector3(0.0f, 132.0f, -6.0f);
        }
    }

    protected void DestroyTapMaker()
    {
        // GameObject.Find returns a single active object, so each call removes at most one marker.
        GameObject marker = GameObject.Find("TutorialMarker(Clone)");
        
        if (marker != null)
        {
            Destroy(marker);
        }
    }

    // Close should always be called after IncrementTutorialProgress. So let's do that
    // automatically.
    protected IEnumerator IncrementAndClose()
    {
        yield return StartCoroutine(IncrementTutorialProgress());
        
        Close();
        
        Destroy(gameObject);
    }
    
    protected IEnumerator IncrementTutorialProgress()
    {
        mySequentialControl.Pause();
        
        TutorialNotifier notifier = CreateNotifier();
        // The wait ends only once the notifier reports a response; the bool it carries is ignored.
        notifier.OnReceiveResponse += (bool obj) =>
        {
            mySequentialControl.Resume();
        };
        
        yield return StartCoroutine(mySequentialControl.Wait());
    }
    
    protected IEnumerator WaitForTalking(Tutorial.Scene scene, string message)
    {
        yield return StartCoroutine(WaitForTalking(scene, new List<string> { message }));
    }
    
    protected IEnumerator WaitForTalking(Tutorial.Scene sceneType, List<string> messages)
    {
        Tutorial tutorial = Tutorial.Instance;
        tutorial.EnableButton();
        TutorialSceneBase scene = tutorial.WakeUp(sceneType);
        scene.SetMessage(messages);
        // Closing the balloon resumes the wait, and HideAll then clears the tutorial scenes.
        scene.OnClose = mySequentialControl.Resume;

        mySequentialControl.Pause();
        yield return StartCoroutine(mySequentialControl.Wait());

        tutorial.HideAll();
    }

    protected IEnumerator WaitForTap(Vector3 arrowPos, Quaternion rotation)
    {
        CreateArrow(arrowPos, rotation);
        
        Tutorial tutorial = Tutorial.Instance;
        tutorial.EnableButton();
        // OnTap is assigned rather than added to, so only this wait reacts to the next tap.
        tutorial.OnTap = mySequentialControl.Resume;

        // wait player tap
        mySequentialControl.Pause();
        yield return StartCoroutine(mySequentialControl.Wait());
        
        DestroyArrowAll();
    }
    
    public void Close()
    {
        // Pause listeners are dropped first, and the close callback is cleared before it runs, so
        // a nested Close cannot fire it twice.
        OnPause = null;
        
        if (OnClose != null)
        {
            Action callback = OnClose;
            OnClose = null;
            callback();
        }
    }

    public void Pause(int cut)
    {
        // Only forwards cut to listeners; mySequentialControl is not paused here.
        if (OnPause != null)
        {
            OnPause(cut);
        }
    }

    public void Resume()
    {
        mySequentialControl.Resume();
    }
}
