/*
 * Defines two sequences that each show a single talk message, wait for that scene to close, then
 * close and destroy themselves. The two classes differ only in the message key they pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialSeqMissionSelectPrev : TutorialSeqBase
{
	public TutorialSeqMissionSelectPrev()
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
		// below.
		mySequentialControl.Pause();
		
		var tutorial = Tutorial.Instance;
		var scene = tutorial.WakeUp(Tutorial.Scene.Talk);
		scene.SetMessage(new List<string>() { "$_TUTORIAL_SELECT_PREV" });
		scene.OnClose = delegate() {
			tutorial.DisableButton();
			scene.Sleep();
			mySequentialControl.Resume();
		};
		
		// Tutorial input is enabled only after OnClose is assigned, and it is disabled again when
		// the scene closes.
		tutorial.EnableButton();
		
		// 閲覧が終了
		yield return StartCoroutine(mySequentialControl.Wait());
		Close();
		Destroy(this.gameObject);
	}
}

public class TutorialSeqMissionSelect : TutorialSeqBase
{
    public TutorialSeqMissionSelect()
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

        var tutorial = Tutorial.Instance;
        var scene = tutorial.WakeUp(Tutorial.Scene.Talk);
        scene.SetMessage(new List<string>() { "$_TUTORIAL_SELECT_0" });
        scene.OnClose = delegate() {
            tutorial.DisableButton();
            scene.Sleep();
            mySequentialControl.Resume();
        };

        tutorial.EnableButton();

        // 閲覧が終了
        yield return StartCoroutine(mySequentialControl.Wait());
		Close();
		Destroy(this.gameObject);
    }
}
