using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows one talk message and, when it closes, disables input and resumes without putting the scene
/// to sleep. It then closes and destroys itself.
/// </summary>
public class TutorialSeqPvpTeam : TutorialSeqBase
{
    public TutorialSeqPvpTeam()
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
        var scene = tutorial.WakeUp(Tutorial.Scene.Talk);
        scene.SetMessage(new List<string>() { "$_TUTORIAL_PVP_1" });
        scene.OnClose = delegate() {
            tutorial.DisableButton();
            mySequentialControl.Resume();
        };

        tutorial.EnableButton();

        yield return StartCoroutine(mySequentialControl.Wait());

        Close();
        Destroy(this.gameObject);
    }
}
