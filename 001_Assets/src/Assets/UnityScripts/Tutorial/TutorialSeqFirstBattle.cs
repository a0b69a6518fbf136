using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the first-battle tutorial as a chain of talk scenes, in-mission scenes and paused cuts, all
/// put in order through mySequentialControl. Start picks the entry point from
/// Observer.TutorialStatus.Step: step 1 plays both rounds, step 2 starts at the second round, and
/// any other value starts nothing. Each helper (StartScene, StartTalk, StartInMission, PauseScene)
/// calls Pause and arranges a Resume, and the caller then yields on Wait, so each step ends before
/// the next begins.
/// </summary>
public class TutorialSeqFirstBattle : TutorialSeqBase
{
    /// <summary>
    /// Cut indices for the base Pause. Cut1 is used in the first round, and Cut2 to Cut8 are used
    /// in order in the second.
    /// </summary>
    public static readonly int Cut1 = 0;
    public static readonly int Cut2 = 1;
    public static readonly int Cut3 = 2;
    public static readonly int Cut4 = 3;
    public static readonly int Cut5 = 4;
    public static readonly int Cut6 = 5;
    public static readonly int Cut7 = 6;
    public static readonly int Cut8 = 7;

    public TutorialSeqFirstBattle()
    {
    }

    private void Start()
    {
        // Any other step value matches no case, so no coroutine starts and the object is not
        // destroyed here.
        switch (Observer.TutorialStatus.Step)
        {
            case 1: StartCoroutine(SetupStart()); break;
            case 2: StartCoroutine(SetupContinue()); break;
        }
    }
	
	private void Update()
    {
    }

    // はじめからチュートリアル途中までチュートリアルをやっている場合
    private IEnumerator SetupStart()
    {
        yield return StartCoroutine(SetupFirstRound());
        yield return StartCoroutine(SetupSecondRound());

        Close();
        Destroy(this.gameObject);
    }

    // 途中からチュートリアルをやる場合
    private IEnumerator SetupContinue()
    {
        yield return StartCoroutine(SetupSecondRound());

        Close();
        Destroy(this.gameObject);
    }

    // バトル１戦目のセットアップ
    private IEnumerator SetupFirstRound()
    {
        // StartScene pauses the control itself, so the Wait right after it blocks until the talk
        // scene closes.
        StartScene(Tutorial.Scene.Talk, new List<string>() { "$_TUTORIAL_INMISSION_1_0" });
        yield return StartCoroutine(mySequentialControl.Wait());

        // The tap marker stays up during Cut1 and is removed once that cut is released.
        CreateTapMarker();
        PauseScene(Cut1);

        yield return StartCoroutine(mySequentialControl.Wait());

        DestroyTapMaker();
        var messages = new List<string>() { "$_TUTORIAL_INMISSION_1_2" };
        // An explicit PresentOff keeps the present panel hidden for this single message.
        StartTalk(messages, new List<int>() {TutorialSceneTalk.PresentOff});
        yield return StartCoroutine(mySequentialControl.Wait());

        // ここでバトルが始まる
        // 初撃終了通知を受け取る準備
        mySequentialControl.Pause();
        // Any response, whatever its bool value, resumes the sequence and ends the first round.
        var notifier = CreateNotifier();
        notifier.OnReceiveResponse += delegate(bool obj)
        {
            mySequentialControl.Resume();
        };
        yield return StartCoroutine(mySequentialControl.Wait());
    }

    private IEnumerator SetupSecondRound()
    {
        PauseScene(Cut2);
        yield return StartCoroutine(mySequentialControl.Wait());

        PauseScene(Cut3);
        yield return StartCoroutine(mySequentialControl.Wait());

        // Removes the tap marker before the second-round messages.
        DestroyTapMaker();

        var messages = new List<string>() { "$_TUTORIAL_INMISSION_2_1" };
        // Each states list has one entry per message and is passed to the in-mission scene as it
        // stands.
        StartInMission(messages, new List<int>() { 1 });
        yield return StartCoroutine(mySequentialControl.Wait());

        PauseScene(Cut4);
        yield return StartCoroutine(mySequentialControl.Wait());

        PauseScene(Cut5);
        yield return StartCoroutine(mySequentialControl.Wait());

        var messages2 = new List<string>() { "$_TUTORIAL_INMISSION_2_3" };
        StartInMission(messages2, new List<int>(){5});
        yield return StartCoroutine(mySequentialControl.Wait());

        PauseScene(Cut6);
        yield return StartCoroutine(mySequentialControl.Wait());

        PauseScene(Cut7); // これによって二番目のメッセージに移行する
        yield return StartCoroutine(mySequentialControl.Wait());

        var messages3 = new List<string>() { "$_TUTORIAL_INMISSION_2_7", "$_TUTORIAL_INMISSION_2_10" };
        StartInMission(messages3, new List<int>() { -1, 0 }); // 次のシナリオ連携タイミングで一度シーンを落とす
        yield return StartCoroutine(mySequentialControl.Wait());

        // An arrow at a fixed position, turned 180 degrees about Z, is shown during Cut8, and all
        // arrows are removed after that cut.
        CreateArrow(new Vector3(-3.5f, 192.4f, -0.2f), Quaternion.Euler(0, 0, 180));

        PauseScene(Cut8);
        yield return StartCoroutine(mySequentialControl.Wait());

        DestroyArrowAll();

        // ゲームが始まるのでもう一回表示する
        var messages4 = new List<string>() { "$_TUTORIAL_INMISSION_2_11" };
        StartInMission(messages4, new List<int>() { 1 } );
        yield return StartCoroutine(mySequentialControl.Wait());
    }

    /// <summary>
    /// Each Start helper pauses the control, wakes the scene, sets its messages and assigns an
    /// OnClose that disables input, sleeps the scene and resumes. The caller must then yield on
    /// Wait.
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

    private void StartTalk(List<string> message, List<int> present)
    {
        mySequentialControl.Pause();

        var tutorial = Tutorial.Instance;
        // The cast gives access to the SetMessage overload of TutorialSceneTalk that takes a
        // present list.
        var scene = tutorial.WakeUp(Tutorial.Scene.Talk) as TutorialSceneTalk;
        scene.SetMessage(message, present);
        scene.OnClose = delegate()
        {
            tutorial.DisableButton();
            scene.Sleep();
            mySequentialControl.Resume();
        };

        tutorial.EnableButton();
    }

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
