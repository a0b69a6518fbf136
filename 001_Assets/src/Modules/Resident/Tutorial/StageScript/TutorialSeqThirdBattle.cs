/*
 * Runs the third-battle tutorial. It shows a three-message InMission panel with a state list and
 * places an arrow at a fixed position. It then pauses at Cut1 until resumed, removes all arrows,
 * and shows three more messages before closing and destroying itself. Two StartScene overloads
 * share one pause-then-resume-on-close pattern. One works on any scene through the base type; the
 * other needs an InMission scene so it can pass per-message states.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialSeqThirdBattle : TutorialSeqBase
{
    /// <summary>
    /// The only cut this sequence raises.
    /// </summary>
    public static readonly int Cut1 = 0;

    private void Start()
    {
        StartCoroutine(Setup());
    }

    private void Update()
    {
    }

    private IEnumerator Setup()
    {
        // States passed to SetMessage with the first three messages.
        Tutorial.Scene scene = Tutorial.Scene.InMission;
        List<string> message = new List<string>()
        {
            "$_TUTORIAL_INMISSION_4_0",
            "$_TUTORIAL_INMISSION_4_1",
            "$_TUTORIAL_INMISSION_4_2",
        };
        List<int> states = new List<int>()
        {
            -1,
            -1,
            -1,
            -1,
            8,
        };
        StartScene(scene, message, states);

        // Holds until the first panel's OnClose resumes control.
        yield return StartCoroutine(mySequentialControl.Wait());

        //! 3戦目でもヘルパー選択チュートリアルを使い回し
        CreateArrow(new Vector3(117.0f, -305f, -6.0f), Quaternion.identity);
        PauseScene(Cut1);

        // Holds until Cut1 is resumed by whatever handles it.
        yield return StartCoroutine(mySequentialControl.Wait());

        // Removes the arrow once the player has finished the Cut1 step.
        DestroyArrowAll();

        message = new List<string>() {
            "$_TUTORIAL_INMISSION_4_8",
            "$_TUTORIAL_INMISSION_4_9",
            "$_TUTORIAL_INMISSION_4_10",
        };
        // Uses the overload without states for the closing messages.
        StartScene(Tutorial.Scene.InMission, message);

        yield return StartCoroutine(mySequentialControl.Wait());

        Close();

        Destroy(gameObject);
    }

    /// <summary>
    /// 指定したシーンを表示します。ボタンを押したら消えるタイプ。
    /// </summary>
    private void StartScene(Tutorial.Scene s, List<string> message)
    {
        mySequentialControl.Pause();
        Tutorial tutorial = Tutorial.Instance;
        // Works with the base scene type, so any Scene value can be shown.
        TutorialSceneBase scene = tutorial.WakeUp(s);
        scene.SetMessage(message);
        // Replaces any earlier close handler; closing hides the button, sleeps the scene and
        // resumes the sequence.
        scene.OnClose = () =>
        {
            tutorial.DisableButton();
            scene.Sleep();
            mySequentialControl.Resume();
        };
        tutorial.EnableButton();
    }

    /// <summary>
    /// TutorialSceneInMissionを表示します。ボタンを押したら消えるタイプ。
    /// </summary>
    private void StartScene(Tutorial.Scene s, List<string> message, List<int> states)
    {
        mySequentialControl.Pause();

        Tutorial tutorial = Tutorial.Instance;
        // Requires s to wake a TutorialSceneInMission, because the as-cast yields null for any
        // other scene type.
        TutorialSceneInMission scene = tutorial.WakeUp(s) as TutorialSceneInMission;
        scene.SetMessage(message, states);
        scene.OnClose = () =>
        {
            tutorial.DisableButton();
            scene.Sleep();
            mySequentialControl.Resume();
        };
        tutorial.EnableButton();
    }

    /// <summary>
    /// Pauses, then raises cut c; the caller's next Wait blocks until it is resumed.
    /// </summary>
    private void PauseScene(int c)
    {
        mySequentialControl.Pause();
        Pause(c);
    }
}
