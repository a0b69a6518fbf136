/*
 * Shows one explanatory talk message, holds at cut Cut1 until something resumes the sequence, then
 * shows a second talk message, closes and destroys itself. OnClose here disables input and resumes
 * but does not call Sleep on the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialSeqDescribeAttribute : TutorialSeqBase
{
    /// <summary>
    /// Cut index passed to the base Pause. The sequence waits there until it is resumed elsewhere.
    /// </summary>
    public static readonly int Cut1 = 0;

    public TutorialSeqDescribeAttribute()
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

        { // レアリティクラスについて解説
            var tutorial = Tutorial.Instance;
            var scene = tutorial.WakeUp(Tutorial.Scene.Talk);
			scene.SetMessage(new List<string>() { "$_TUTORIAL_DESC_ATTR1" });
            scene.OnClose = delegate() {
                tutorial.DisableButton();
                mySequentialControl.Resume();
            };

            tutorial.EnableButton();
        }

        yield return StartCoroutine(mySequentialControl.Wait());

        // The control is paused before the cut, so the Wait that follows blocks until the cut is
        // released.
        mySequentialControl.Pause();
        Pause(Cut1);

        yield return StartCoroutine(mySequentialControl.Wait());

        mySequentialControl.Pause();

        { // レアリティクラスについて解説
            var tutorial = Tutorial.Instance;
            var scene = tutorial.WakeUp(Tutorial.Scene.Talk);
            scene.SetMessage(new List<string>() { "$_TUTORIAL_DESC_ATTR2" });
            scene.OnClose = delegate() {
                tutorial.DisableButton();
                mySequentialControl.Resume();
            };

            tutorial.EnableButton();
        }

        yield return StartCoroutine(mySequentialControl.Wait());

        Close();
        Destroy(this.gameObject);
    }
}
