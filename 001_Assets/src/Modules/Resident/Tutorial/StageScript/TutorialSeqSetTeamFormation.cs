/*
 * Drives the team-formation tutorial as one coroutine that alternates InMission message panels
 * with numbered pauses (cuts). Every step follows the same handshake: mySequentialControl is
 * paused, the next Wait coroutine blocks, and something else resumes it. That may be the panel's
 * OnClose, whatever handles the cut, or a notifier response. Between cuts the coroutine enables
 * dragging of reserve monsters and locks input colliders under the "Tutorial" key. It finishes by
 * calling Close and destroying its own GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialSeqSetTeamFormation : TutorialSeqBase
{
    /// <summary>
    /// Cut indices passed to Pause in the order Setup reaches them (0 to 3), so a pause listener
    /// can tell which step is waiting.
    /// </summary>
    public static readonly int Cut1 = 0;
    public static readonly int Cut2 = 1;
    public static readonly int Cut3 = 2;
    public static readonly int Cut4 = 3;

    private void Start()
    {
        StartCoroutine(Setup());
    }

    private void Update()
    {
    }

    private IEnumerator Setup()
    {
        // チュートリアル画面
        List<string> message = new List<string>() { "$_TUTORIAL_TEAM_1" };
        // One state entry per message here; StartInMission pauses control before the panel
        // appears.
        StartInMission(message, new List<int>() { -1 });
        // Returns only after the panel's OnClose resumes control, that is, once the player has
        // dismissed the message.
        yield return StartCoroutine(mySequentialControl.Wait());
        PauseScene(Cut1);

        // Blocks until whatever handled Cut1 resumes the sequence.
        yield return StartCoroutine(mySequentialControl.Wait());

        // チュートリアル画面を閉じた後じゃないとドラッグ可能にする関数がなぜか動かないから、ここで有効化(´；ω；｀)ウッ
        TutorialMissionMenu.Instance.monsterTeamMenu.SetDraggableForReserveMonster(true);

        yield return StartCoroutine(mySequentialControl.Wait());
        PauseScene(Cut2);

        yield return StartCoroutine(mySequentialControl.Wait());
        // Locks input colliders under the "Tutorial" key before the two-page message; this method
        // never unlocks it.
        InputBlocker.Instance.ColliderLock("Tutorial");

        // チュートリアル画面
        message = new List<string>() { "$_TUTORIAL_TEAM_2", "$_TUTORIAL_TEAM_3" };
        StartInMission(message, new List<int>() { -1, -1 });
        yield return StartCoroutine(mySequentialControl.Wait());
        PauseScene(Cut3);

        yield return StartCoroutine(mySequentialControl.Wait());

        PauseScene(Cut4);

        // Leaves 0.8 seconds after Cut4 before waiting on the notifier.
        yield return new WaitForSeconds(0.8f);

        // Pauses before the notifier exists, so the Wait below cannot finish until the notifier
        // reports a YES or NO response.
        mySequentialControl.Pause();
        TutorialNotifier notifier = CreateNotifier();
        notifier.OnReceiveResponse += (obj) => mySequentialControl.Resume();
        yield return StartCoroutine(mySequentialControl.Wait());

        // Close runs before Destroy so the sequence's close handling happens while the object
        // still exists.
        Close();

        Destroy(gameObject);
    }

    /// <summary>
    /// シーン　InMission　を表示します。待機終了はYESボタンが押されたときに行います。
    /// </summary>
    private void StartInMission(List<string> message, List<int> states)
    {
        // Pausing first makes the caller's next Wait block until OnClose resumes it.
        mySequentialControl.Pause();

        Tutorial tutorial = Tutorial.Instance;
        TutorialSceneInMission scene = tutorial.WakeUp(Tutorial.Scene.InMission) as TutorialSceneInMission;
        scene.SetMessage(message, states);
        // Assigning OnClose replaces any handler left on the shared scene from an earlier message.
        scene.OnClose = () =>
        {
            tutorial.DisableButton();
            scene.Sleep();
            mySequentialControl.Resume();
        };
        tutorial.EnableButton();
    }

    /// <summary>
    /// Pauses control, then raises cut c, so the caller's next Wait holds until the cut is handled.
    /// </summary>
    private void PauseScene(int c)
    {
        mySequentialControl.Pause();
        Pause(c);
    }
}
