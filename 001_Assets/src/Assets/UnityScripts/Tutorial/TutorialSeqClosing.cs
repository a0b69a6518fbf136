/*
 * Plays the closing part of the tutorial as three steps, each gated by mySequentialControl: a
 * two-message talk scene, a present scene, then a tutorial-finish notifier. Every step calls
 * Pause, arranges for something to call Resume and then yields on Wait, so the coroutine continues
 * only when a scene closes or a response arrives. After a successful response the tutorial step is
 * raised by one and the analytics end event fires. The sequence then closes and destroys its
 * object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialSeqClosing : TutorialSeqBase
{
    public TutorialSeqClosing()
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
        // Pausing before the scene opens means the Resume in OnClose is what releases the Wait
        // that follows.
        mySequentialControl.Pause();

        { // ようこそ、チュートリアル終了後
            var tutorial = Tutorial.Instance;
            var scene = tutorial.WakeUp(Tutorial.Scene.Talk);
            scene.SetMessage(new List<string>() { 
                "$_TUTORIAL_FINISH_0", 
				"$_TUTORIAL_FINISH_1" 
            });
            // On close, tutorial input is disabled and the scene is put to sleep before the
            // sequence continues.
            scene.OnClose = delegate() {
                tutorial.DisableButton();
                scene.Sleep();
                mySequentialControl.Resume();
            };

            tutorial.EnableButton();
        }

        yield return StartCoroutine(mySequentialControl.Wait());

        mySequentialControl.Pause();

        { // プレゼントフェイズ
            var tutorial = Tutorial.Instance;
            var scene = tutorial.WakeUp(Tutorial.Scene.Present);
            scene.SetMessage(new List<string>() { StaticMessage.GetMessage("$_TUTORIAL_PRESENT") });
            scene.OnClose = delegate() {
                tutorial.DisableButton();
                scene.Sleep();
                mySequentialControl.Resume();
            };

            tutorial.EnableButton();
        }

        yield return StartCoroutine(mySequentialControl.Wait());


        mySequentialControl.Pause();

        { // 第一ステップ終了通知
            GameObject obj = new GameObject("NetworkTutorialFinish");
            // The notifier object is a child of this sequence's object, so destroying this object
            // at the end removes it as well.
            obj.transform.parent = gameObject.transform;
            NetworkTutorialFinish notifier = obj.AddComponent("NetworkTutorialFinish") as NetworkTutorialFinish;

            notifier.OnReceiveResponse += delegate(bool success)
            {
                // Only a successful response advances the sequence. Otherwise Resume is not called
                // and the Wait below does not return.
                if (success)
                {
                    //ステップの更新が成功したらシーケンスを終了する
                    Observer.TutorialStatus.Step += 1;
                    AnalyticsManager.TutorialEnded();
                    mySequentialControl.Resume();
                }
            };

        }

        yield return StartCoroutine(mySequentialControl.Wait());

        Close();
        Destroy(this.gameObject);
    }
}
