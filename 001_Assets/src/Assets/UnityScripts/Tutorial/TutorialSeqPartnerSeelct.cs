using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs partner selection in four stages on mySequentialControl: a two-message talk, the partner
/// select scene until it closes, a notifier response, and a final talk message. Each stage calls
/// Pause, gives the scene or notifier a Resume and yields on Wait, so the stages run strictly in
/// order. scene is reassigned for the final talk, so that OnClose sleeps the newly woken scene.
/// </summary>
public class TutorialSeqPartnerSelect : TutorialSeqBase
{
    public TutorialSeqPartnerSelect()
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

        // シーンを表示
        mySequentialControl.Pause();
        var tutorial = Tutorial.Instance;
        var scene = tutorial.WakeUp(Tutorial.Scene.Talk);
        scene.SetMessage(new List<string>() { "$_TUTORIAL_SELECTLEADER_0", "$_TUTORIAL_SELECTLEADER_1" });
        scene.OnClose = delegate() {
            tutorial.DisableButton();
            scene.Sleep();
            mySequentialControl.Resume();
        };
        tutorial.EnableButton();
        yield return StartCoroutine(mySequentialControl.Wait());



        // ヘルパー編成が終わるまで待機
        mySequentialControl.Pause();
        var partnerSelectScene = tutorial.WakeUp(Tutorial.Scene.PartnerSelect);
        // The cast gives access to Activate, which is called before OnClose is assigned.
        var partnerSelect = partnerSelectScene as TutorialScenePartnerSelect;
        partnerSelect.Activate();
        partnerSelectScene.OnClose = delegate()
        {
            tutorial.DisableButton();
            partnerSelectScene.Sleep();
            mySequentialControl.Resume();
        };
        tutorial.EnableButton();
        yield return StartCoroutine(mySequentialControl.Wait());

        // イベント待機
        mySequentialControl.Pause();
        var notifier = CreateNotifier();
        // The response's success value is ignored.
        notifier.OnReceiveResponse += delegate(bool obj)
        {
            mySequentialControl.Resume();
        };
        yield return StartCoroutine(mySequentialControl.Wait());

        // シーンを表示
        mySequentialControl.Pause();
        scene = tutorial.WakeUp(Tutorial.Scene.Talk);
        scene.SetMessage(new List<string>() { "$_TUTORIAL_SELECTLEADER_2" });
        scene.OnClose = delegate()
        {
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
