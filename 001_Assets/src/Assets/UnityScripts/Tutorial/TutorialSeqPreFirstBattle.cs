using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows three talk messages, waits for a notifier response, then closes and destroys itself.
/// </summary>
public class TutorialSeqPreFirstBattle : TutorialSeqBase
{
    public TutorialSeqPreFirstBattle()
    {
    }

    private void Start()
    {
        StartCoroutine(Setup());
    }

    // 処理を家庭ごとに実行する
    private IEnumerator Setup()
    {
        mySequentialControl.Pause();

        var tutorial = Tutorial.Instance;
        var scene =  tutorial.WakeUp(Tutorial.Scene.Talk) as TutorialSceneTalk;
        var messages = new List<string>() { "$_TUTORIAL_NEWENTRY_1", "$_TUTORIAL_GAME_0", "$_TUTORIAL_OPENING_1" };
        // Runs parallel to messages, so the present panel appears only when NextMessage reaches
        // index 2, the third message.
        var present = new List<int> () { TutorialSceneTalk.PresentOff, TutorialSceneTalk.PresentOff, TutorialSceneTalk.PresentOn };
        scene.SetMessage(messages, present);

        scene.OnClose = delegate() {
            tutorial.DisableButton();
            scene.Sleep();
            mySequentialControl.Resume();
        };

        tutorial.EnableButton();

        yield return StartCoroutine(mySequentialControl.Wait());

        mySequentialControl.Pause();
        // Any response resumes the sequence, because its success value is not checked.
        var notifier = CreateNotifier();
        notifier.OnReceiveResponse += delegate(bool obj)
        {
            mySequentialControl.Resume();
        };
        yield return StartCoroutine(mySequentialControl.Wait());

        Close();
        Destroy(this.gameObject);
    }
}
