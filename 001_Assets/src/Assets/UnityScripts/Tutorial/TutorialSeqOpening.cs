using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Waits until level loading and any fade transition have ended, then shows the opening talk
/// message with the scene background turned off and the present panel off. It closes and destroys
/// itself once that scene is dismissed.
/// </summary>
public class TutorialSeqOpening : TutorialSeqBase
{
    public TutorialSeqOpening()
    {
    }

    private void Start()
    {
        StartCoroutine(Setup());
    }
	
	private void Update()
    {
    }

    // 処理を家庭ごとに実行する
    private IEnumerator Setup()
    {
        // At least one frame is always skipped, because the condition is checked after the yield.
        do
        {
            yield return null;
        } while (Application.isLoadingLevel || FadeManager.Instance.IsTransitioning);

        var tutorial = Tutorial.Instance;

        mySequentialControl.Pause();

        var scene = tutorial.WakeUp(Tutorial.Scene.Talk) as TutorialSceneTalk;

        scene.Background.SetActive(false);

        scene.SetMessage(new List<string>() { "$_TUTORIAL_OPENING_0" }, new List<int>() { TutorialSceneTalk.PresentOff });
        scene.OnClose = delegate() {
            tutorial.DisableButton();
            scene.Sleep();
            mySequentialControl.Resume();
        };

        tutorial.EnableButton();

        yield return StartCoroutine(mySequentialControl.Wait());

        Close();
        Destroy(this.gameObject);
    }
}
