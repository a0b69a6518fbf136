using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Waits for a notifier response first, then shows the result talk message, and closes and destroys
/// itself once that scene closes. The response's bool is ignored, so any response moves on.
/// </summary>
public class TutorialSeqPostFirstBattle : TutorialSeqBase
{
    public TutorialSeqPostFirstBattle()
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
        mySequentialControl.Pause();
        var notifier = CreateNotifier();
        notifier.OnReceiveResponse += delegate(bool obj)
        {
            mySequentialControl.Resume();
        };
        yield return StartCoroutine(mySequentialControl.Wait());

        mySequentialControl.Pause();
        var tutorial = Tutorial.Instance;
        var scene = tutorial.WakeUp(Tutorial.Scene.Talk);
        scene.SetMessage(new List<string>() { "$_TUTORIAL_RESULT" });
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
