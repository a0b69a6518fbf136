using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the second-battle tutorial as paused cuts alternating with message scenes, each gated by
/// Pause, Resume and Wait on mySequentialControl. The order is Cut1, a talk message, Cut2, an
/// in-mission message, Cut3, then a last in-mission message, after which the sequence closes and
/// destroys itself. Message helpers assign an OnClose that disables input, sleeps the scene and
/// resumes. PauseScene holds at a cut until something outside resumes the control.
/// </summary>
public class TutorialSeqSecondBattle : TutorialSeqBase
{
    /// <summary>
    /// Cut indices passed to the base Pause, used in order.
    /// </summary>
    public static readonly int Cut1 = 0;
    public static readonly int Cut2 = 1;
    public static readonly int Cut3 = 2;

    public TutorialSeqSecondBattle()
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
        PauseScene(Cut1);

        yield return StartCoroutine(mySequentialControl.Wait());

        {
			var s = Tutorial.Scene.Talk;
            var message = new List<string>() { "$_TUTORIAL_INMISSION_3_1" };
			var states = new List<int>() { 4 };
			// The three-argument StartScene casts the woken scene to TutorialSceneInMission so it
			// can pass the states list.
			StartScene(s, message, states);
		}
        yield return StartCoroutine(mySequentialControl.Wait());


        PauseScene(Cut2);
        yield return StartCoroutine(mySequentialControl.Wait());


        var messages = new List<string>() { "$_TUTORIAL_INMISSION_3_3" };
        var states2 = new List<int>() { 6 };
        StartInMission(messages, states2);
        yield return StartCoroutine(mySequentialControl.Wait());

        PauseScene(Cut3);
        yield return StartCoroutine(mySequentialControl.Wait());


        var messages2 = new List<string>() { "$_TUTORIAL_INMISSION_3_6" };
        var states3 = new List<int>() { -1 };
        StartInMission(messages2, states3);
        yield return StartCoroutine(mySequentialControl.Wait());

        Close();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Sets messages alone, with no states list, on whatever scene s wakes.
    /// </summary>
    private void StartScene(Tutorial.Scene s, List<string> message)
    {
        mySequentialControl.Pause();

        var tutorial = Tutorial.Instance;
        var scene = tutorial.WakeUp(s);
        scene.SetMessage(message);
        scene.OnClose = delegate()
        {
            tutorial.DisableButton();
            scene.Sleep();
            mySequentialControl.Resume();
        };

        tutorial.EnableButton();
    }

    /// <summary>
    /// Same flow with a per-message states list. The woken scene must be a TutorialSceneInMission
    /// for the as-cast to return a usable reference.
    /// </summary>
    private void StartScene(Tutorial.Scene s, List<string> message, List<int> states)
    {
        mySequentialControl.Pause();

        var tutorial = Tutorial.Instance;
        var scene = tutorial.WakeUp(s) as TutorialSceneInMission;
        scene.SetMessage(message, states);
        scene.OnClose = delegate()
        {
            tutorial.DisableButton();
            scene.Sleep();
            mySequentialControl.Resume();
        };

        tutorial.EnableButton();
    }


    /// <summary>
    /// Always wakes the InMission scene, passes the messages and their parallel states, and leaves
    /// the caller to yield on Wait.
    /// </summary>
    private void StartInMission(List<string> message, List<int> states)
    {
        mySequentialControl.Pause();

        var tutorial = Tutorial.Instance;
        var scene = tutorial.WakeUp(Tutorial.Scene.InMission) as TutorialSceneInMission;
        scene.SetMessage(message, states);
        scene.OnClose = delegate()
        {
            tutorial.DisableButton();
            scene.Sleep();
            mySequentialControl.Resume();
        };

        tutorial.EnableButton();
    }

    /// <summary>
    /// Pauses the control before the cut, so the next Wait holds until the cut is released.
    /// </summary>
    private void PauseScene(int c)
    {
        mySequentialControl.Pause();
        Pause(c);
    }
}
